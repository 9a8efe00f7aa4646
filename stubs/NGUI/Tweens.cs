// Stand-in for NGUI's tweeners (UITweener, TweenAlpha/Scale/Position/Rotation), written from their callers in this project.
using System.Collections.Generic;
using UnityEngine;

// Plays in Update while enabled (so a tweener enabled in a view starts at once). A Once run that
// reaches the end disables the tweener and then fires onFinished (a callback may play it again).
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    private float mFactor;
    private float mDirection = 1f;
    private float mDelayLeft;
    private bool mStarted;

    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp(value, 0f, 1f); } }

    protected void Update()
    {
        float dt = Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f)
            {
                return;
            }
            dt = -mDelayLeft;
        }
        mFactor += (duration > 0f ? dt / duration : 1f) * mDirection;
        bool done = false;
        if (style == Style.Once)
        {
            done = mFactor >= 1f;
        }
        else if (style == Style.Loop)
        {
            mFactor -= (int)mFactor;
        }
        else if (mFactor > 1f || mFactor < 0f)
        {
            mDirection = -mDirection;
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
        }
        mFactor = Mathf.Clamp(mFactor, 0f, 1f);
        Sample(mFactor);
        if (done)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void Sample(float factor)
    {
        OnUpdate(factor);
    }

    protected abstract void OnUpdate(float factor);

    public void PlayForward()
    {
        mDirection = 1f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mDirection = 1f;
        mFactor = 0f;
        Sample(0f);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        onFinished.Add(new EventDelegate(del));
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        AddOnFinished(del);
    }

    public void RemoveAllOnFinished()
    {
        onFinished.Clear();
    }
}

// Alpha of the UIRect (widget or panel) on the same object.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIRect r = GetComponent<UIRect>();
        if (r != null)
        {
            r.alpha = Mathf.Lerp(from, to, factor);
        }
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1f, 1f, 1f);
    public Vector3 to = new Vector3(1f, 1f, 1f);

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }

    // Gets or adds the TweenScale of go and plays it from the current scale to scale.
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = go.GetComponent<TweenScale>();
        if (t == null)
        {
            t = go.AddComponent<TweenScale>();
        }
        t.from = go.transform.localScale;
        t.to = scale;
        t.duration = duration;
        t.ResetToBeginning();
        t.PlayForward();
        return t;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

// Euler angles, interpolated per axis (so 0 to 360 is a full turn).
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, factor);
    }
}
