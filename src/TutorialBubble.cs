/*
 * Base tutorial bubble that keeps the event passed to SetParam and hands each frame's Update to an
 * overridable DoUpdate.
 */
using UnityEngine;

public class TutorialBubble : MonoBehaviour
{
    protected TutorialEvent mCurrentEvent = null;

    void Start()
    {
        
    }

    void Update()
    {
        DoUpdate();
    }

    protected virtual void DoUpdate() { }

    public virtual void SetParam(TutorialEvent e)
    {
        mCurrentEvent = e;
    }

    public virtual void Hide()
    {
        // Deactivating the GameObject also stops Unity calling Update, so DoUpdate stops running
        // while the bubble is hidden.
        this.gameObject.SetActive(false);
    }
}
