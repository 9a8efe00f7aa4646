using UnityEngine;

/// <summary>
/// Base of every KX UI script: caches the transform, forwards Awake/Start/Update to UIAwake/UIStart/UIUpdate
/// and gives the lobby a public way to show and hide.
/// </summary>
public class KXUI : MonoBehaviour
{
    public delegate void KXUIDelegate(object o);

    public KXUIDelegate KXUIdelegate;

    protected Transform thisTransform;
    // x of a shown panel and of a parked one (off screen).
    protected float ShowV3X = 0;
    protected float HideV3X = 2000;

    private bool mUpdateEnable = true;

    protected bool UpdateEnable
    {
        get { return mUpdateEnable; }
        set { mUpdateEnable = value; }
    }

    void Awake()
    {
        thisTransform = transform;
        UIAwake();
    }

    void Start()
    {
        UIStart();
    }

    void Update()
    {
        if (UpdateEnable)
        {
            UIUpdate();
        }
    }

    protected virtual void UIAwake()
    {
    }

    protected virtual void UIStart()
    {
    }

    protected virtual void UIUpdate()
    {
    }

    protected virtual void Show()
    {
        gameObject.SetActive(true);
    }

    protected virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public void DoShow()
    {
        Show();
    }

    public void DoHide()
    {
        Hide();
    }

    protected void SetGOActive(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    protected void ResetTweenAnimAndPlay(UITweener ut)
    {
        if (ut != null)
        {
            ut.ResetToBeginning();
            ut.PlayForward();
        }
    }

    /// <summary>
    /// Instantiates the view at prefabPath under parent, named by its index among the parent's children.
    /// </summary>
    public static GameObject BuildAndAddChild(GameObject parent, string prefabPath)
    {
        GameObject go = (GameObject)Object.Instantiate(Resources.Load(prefabPath));
        Transform t = go.transform;
        go.name = parent.transform.childCount.ToString();
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        return go;
    }
}
