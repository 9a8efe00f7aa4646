// Stand-in for the NGUI UI library (widgets and controls), written from its callers in this project.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [SerializeField] private float mAlpha = 1f;
    public virtual float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp(value, 0f, 1f); } }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    [SerializeField] private Material mMaterial;
    public virtual Material material { get { return mMaterial; } set { mMaterial = value; } }
    public virtual Vector2 localSize { get { return new Vector2(width, height); } }
    // 0..1; callers writing 255 mean opaque.
    public override float alpha
    {
        get { return color.a; }
        set { color.a = Mathf.Clamp(value, 0f, 1f); }
    }
    /// <summary>
    /// Does nothing in this stub; NGUI's MakePixelPerfect rounds the widget's position to whole
    /// pixels and, for sprites and labels, resets their size.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public abstract class UIBasicSprite : UIWidget
{
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;
}

public class UIPanel : UIRect
{
    public int depth;
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] private float mValue;
    /// <summary>
    /// Only stores the clamped value here; NGUI's UIProgressBar also redraws its foreground and
    /// runs onChange.
    /// </summary>
    public float value { get { return mValue; } set { mValue = Mathf.Clamp(value, 0f, 1f); } }
}

// Setting value also shows it on label.
public class UIInput : MonoBehaviour
{
    public UILabel label;
    [SerializeField] private string mValue = "";
    public string value { get { return mValue; } set { mValue = value; if (label != null) label.text = value; } }
}

// Toggles of one group (not 0) turn each other off, and a click does not turn a group's chosen toggle off;
// Start sets startsActive; onChange runs on each change.
public class UIToggle : MonoBehaviour
{
    static List<UIToggle> sList = new List<UIToggle>();
    public bool value;
    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    void OnEnable() { sList.Add(this); }
    void OnDisable() { sList.Remove(this); }

    void Start()
    {
        value = !startsActive;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled && (group == 0 || !value))
        {
            Set(!value);
        }
    }

    void Set(bool state)
    {
        if (value == state)
        {
            return;
        }
        value = state;
        if (state && group != 0)
        {
            foreach (UIToggle t in sList.ToArray())
            {
                if (t != this && t.group == group)
                {
                    t.Set(false);
                }
            }
        }
        EventDelegate.Execute(onChange);
    }
}

// Keeps the activate objects active while the toggle on its object is on.
public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    UIToggle mToggle;

    void Awake()
    {
        mToggle = GetComponent<UIToggle>();
        mToggle.onChange.Add(new EventDelegate(Toggle));
    }

    public void Toggle()
    {
        foreach (GameObject go in activate)
        {
            go.SetActive(mToggle.value);
        }
    }
}

// Lays out the active children (vertical by default) two updates after repositionNow is set,
// so children destroyed in the meantime are already gone.
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Vertical;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;
    private bool mPending;

    void Update()
    {
        if (mPending)
        {
            mPending = false;
            Reposition();
        }
        if (repositionNow)
        {
            repositionNow = false;
            mPending = true;
        }
    }

    public void Reposition()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(n * cellWidth, 0f, z) : new Vector3(0f, -n * cellHeight, z);
            n++;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public Vector2 dragAmount;

    /// <summary>
    /// Only stores the amounts here; NGUI's SetDragAmount also moves the scroll view's content to
    /// that position.
    /// </summary>
    public void SetDragAmount(float x, float y)
    {
        dragAmount = new Vector2(x, y);
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback1(GameObject go, int index);
    public OnCenterCallback1 onCenter1;

    /// <summary>
    /// Only reports the child and its sibling index here; NGUI's CenterOn also springs the scroll
    /// view to bring the child to its center.
    /// </summary>
    public void CenterOn(Transform child)
    {
        int index = 0;
        Transform p = child.parent;
        while (p != null && index < p.childCount && p.GetChild(index) != child)
        {
            index++;
        }
        if (onCenter1 != null)
        {
            onCenter1(child.gameObject, index);
        }
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public delegate void OnClickListener();
    public delegate void OnPressListener(bool pressed);
    public UIScrollView scrollView;
    public bool mTouchEnabled = true;
    public OnClickListener mOnClickListener;
    public OnPressListener mOnPressListener;

    void OnClick()
    {
        if (mOnClickListener != null)
        {
            mOnClickListener();
        }
    }

    void OnPress(bool pressed)
    {
        if (mOnPressListener != null)
        {
            mOnPressListener(pressed);
        }
    }
}

/// <summary>
/// Empty in this stub, so children are never wrapped or reused; NGUI's UIWrapContent repositions
/// them as the scroll view moves.
/// </summary>
public class UIWrapContent : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        if (l == null)
        {
            l = go.AddComponent<UIEventListener>();
        }
        return l;
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }
}
