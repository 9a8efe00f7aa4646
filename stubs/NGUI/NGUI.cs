// SKELETON (generated; replace with the real implementation)

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class EventDelegate
{
    public EventDelegate(MonoBehaviour target, string methodName) { }
    public static void Execute(List<EventDelegate> list) { }
    public EventDelegate.Parameter[] parameters { get; set; }
    public delegate void Callback();
    public class Parameter
    {
        public Parameter(Object obj, string field) { }
    }
}
public class TweenAlpha : UITweener
{
}
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
}
public class TweenRotation : UITweener
{
}
public class TweenScale : UITweener
{
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return default(TweenScale); }
    public Vector3 from;
    public Vector3 to;
}
public abstract class UIBasicSprite : UIWidget
{
}
public class UICenterOnChild : MonoBehaviour
{
    public UICenterOnChild.OnCenterCallback1 onCenter1;
    public delegate void OnCenterCallback1(GameObject go, int index);
}
public class UIDragScrollView : MonoBehaviour
{
    public UIDragScrollView.OnClickListener mOnClickListener;
    public UIDragScrollView.OnPressListener mOnPressListener;
    public bool mTouchEnabled;
    public UIScrollView scrollView;
    public delegate void OnClickListener();
    public delegate void OnPressListener(bool pressed);
}
public class UIEventListener : MonoBehaviour
{
    public static UIEventListener Get(GameObject go) { return default(UIEventListener); }
    public UIEventListener.VoidDelegate onClick;
    public UIEventListener.BoolDelegate onPress;
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VoidDelegate(GameObject go);
}
public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
}
public class UIInput : MonoBehaviour
{
    public string value { get; set; }
}
public class UILabel : UIWidget
{
    public int fontSize { get; set; }
    public string text { get; set; }
}
public class UIPanel : UIRect
{
    public Vector4 baseClipRegion { get; set; }
    public Vector2 clipOffset { get; set; }
    public int depth { get; set; }
}
public class UIProgressBar : MonoBehaviour
{
    public float value { get; set; }
}
public abstract class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; }
}
public class UIScrollView : MonoBehaviour
{
    public void SetDragAmount(float x, float y) { }
}
public class UISprite : UIBasicSprite
{
    public string spriteName { get; set; }
}
public class UIToggle : MonoBehaviour
{
}
public abstract class UITweener : MonoBehaviour
{
    public void AddOnFinished(EventDelegate.Callback del) { }
    public float delay;
    public float duration;
    public void PlayForward() { }
    public void RemoveAllOnFinished() { }
    public void ResetToBeginning() { }
    public void SetOnFinished(EventDelegate.Callback del) { }
    public UITweener.Style style;
    public enum Style { Once, PingPong }
}
public class UIWidget : UIRect
{
    public Color color { get; set; }
    public int depth { get; set; }
    public int height { get; set; }
    public virtual Vector2 localSize { get; set; }
    public virtual void MakePixelPerfect() { }
    public virtual Material material { get; set; }
    public int width { get; set; }
}
public class UIWrapContent : MonoBehaviour
{
}
