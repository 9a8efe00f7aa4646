/*
 * Combo counter widget. A positive count shows the number, resets the combo animation and restarts
 * a timer. After 10 seconds of game time, or when the count drops to zero or below, its child
 * labels fade out. The widget is then parked at a world point past the right edge of the screen,
 * rather than being deactivated.
 */
using UnityEngine;
using System;

public class ContinuousKill : MonoBehaviour
{
    public UILabel Count;
    public SkeletonAnimation Combo;
    Vector3 StartPosition;
    Vector3 InvalidPosition;
    protected Action<float> mCurAction;
    float mTime = 0;
    float mFadeOutTime = 10;
    void Awake()
    {
        // The parking point is 10 pixels past the screen's right edge, at depth 0.
        Vector3 end = Camera.main.ScreenToWorldPoint((Screen.width + 10) * Vector3.right);
        StartPosition = transform.localPosition;
        InvalidPosition = end;
        Hide();
    }
    void Update()
    {
        
        float deltatime = GameScene.Singleton.TimeDelta;
        // Nothing runs while game time is paused or while the widget is parked.
        if (deltatime == 0 || transform.position == InvalidPosition) return;
        if (mCurAction != null)
        {
            mCurAction(deltatime);

        }
        mTime += deltatime;
        // Once the time is up, FadeOut is reassigned every frame until Hide parks the widget.
        if (mTime >= mFadeOutTime)
        {
            mCurAction = FadeOut;
        }
    }
    public void UpdateCount(int num)
    {
        if (num > 0)
        {
            Count.text = string.Empty + num;
            Combo.Reset();
            Show();
        }
        else
        {
            mCurAction = FadeOut;
        }
    }
    void ShowSlider(float dt)
    {
    }
    void FadeOut(float dt)
    {
        float alpha = 1;
        foreach(Transform trans in transform)
        {
            UILabel lbl = trans.GetComponent<UILabel>();
            if (lbl != null)
            {
                Color cl = lbl.color;
                // Alpha falls by 1 per second of game time, so a fully opaque label fades in about
                // one second.
                alpha = Mathf.MoveTowards(cl.a, 0, dt);
                lbl.color = new Color(cl.r, cl.g, cl.b, alpha);
            }
        }
        // Alpha holds only the last child label's value. With no child labels it stays 1 and the
        // widget is not hidden.
        if (alpha == 0)
        {
            Hide();
            mCurAction = null;
        }
    }
    void NumSlider(float dt)
    { }
    void Show()
    {
        // Restores the position and full opacity that a fade or hide changed.
        if (transform.localPosition != StartPosition)
            transform.localPosition = StartPosition;
        foreach (Transform trans in transform)
        {
            UILabel lbl = trans.GetComponent<UILabel>();
            if (lbl != null)
            {
                Color cl = lbl.color;
                lbl.color = new Color(cl.r, cl.g, cl.b, 1);
            }
        }

        mTime = 0;
        mCurAction = ShowSlider;
    }
    void Hide()
    {
        if (transform.position != InvalidPosition)
            transform.position = InvalidPosition;
        mTime = 0;
    }
}
