/*
 * Adds a press-scale animation, an optional breathing pulse and a click throttle to an NGUI
 * button. UIStart connects the UIEventListener press and click events to the handlers and creates
 * the single TweenScale that both animations reuse. Pressing scales the button to 1.2 and plays a
 * sound. Releasing scales it back to one and then restarts the pulse. Clicks run onSpineClick only
 * after a gap from the last accepted click of any KXButton, because that time and name are static.
 */
using System.Collections.Generic;
using UnityEngine;

public class KXButton : KXUI
{
    public bool IsOpenScaleAnim;

    //获得组件
    private UIEventListener mUIEventListener;
    private TweenScale mTweenScale;

    public int depth = 1;

    //与UI挂接事件一起定义按钮名称
    public string buttonName = string.Empty;
    
    //数据参数
    private float scale = 1.2f;
    private float duration = 0.2f;
  
    /// <summary>
    /// 记录上一次运行时间
    /// </summary>
    private static float mLastClickTime;
    /// <summary>
    /// 记录上一次点击的按钮
    /// </summary>
    private static string  mLastClickBtnGoName = string.Empty;

    /// <summary>
    /// 延迟响应时间 点击时间小于该设置值时候 不做点击回调处理
    /// </summary>
    private float ClickDelayTime = 0.5f;

    Vector3 vOne = new Vector3(1f, 1f, 1f);
    Vector3 vTo;

    [HideInInspector]
    public List<EventDelegate> onSpineClick = new List<EventDelegate>();

    /// <summary>
    /// Static, so setting it false stops press animations and click callbacks on every KXButton at
    /// once.
    /// </summary>
    public static bool buttonEnable = true;
    /// <summary>
    /// UIButtonProperty 初始化
    /// </summary>
    protected override void UIStart()
    {
        // The shared time is reset whenever any button starts, so clicks on any button within the
        // delay after that are dropped.
        mLastClickTime = Time.time;
        
        mUIEventListener = UIEventListener.Get(gameObject);
        mUIEventListener.onPress = onPress;
        mUIEventListener.onClick = onClick;

        mTweenScale = TweenScale.Begin(gameObject, duration, vOne);

        //按钮动画需要 放大/缩小
        //第一次添加UIWidget，给物品默认深度
        UIWidget mUIBase = gameObject.GetComponent<UIWidget>();
        // Depth is set only on a widget added here; an existing UIWidget keeps its own depth.
        if (mUIBase == null)
        {
            mUIBase = gameObject.AddComponent<UIWidget>();
            mUIBase.depth = depth;
        }

        vTo = new Vector3(scale, scale, scale);

        if(IsOpenScaleAnim)
        {
            playScaleAnim();
        }
    }

    private void onPress(GameObject gameObject, bool isPressed)
    {
        // While the current tutorial event has mClickWithoutUI set, presses skip the animation and
        // sound; clicks are not gated here.
        if(KXTutorial.Singleton.CurEvent != null && KXTutorial.Singleton.CurEvent.mClickWithoutUI)
        {
            return;
        }

        if (buttonEnable)
        {
            playClickAnim(isPressed);
        }
    }

    /// <summary>
    /// 点击响应
    /// </summary>
    private void onClick(GameObject gameObject)
    {
        //点击不同的按钮时延迟较短
        if(mLastClickBtnGoName == gameObject.name)
        {
            ClickDelayTime = 0.5f;
        }
        else
        {
            ClickDelayTime = 0.25f;
        }
  
        // Example: button A is accepted at 1.0s. Button B clicked at 1.2s needs 0.25s and is
        // ignored, while at 1.3s it runs. Clicking A again instead would need 1.5s.
        if (Time.time - mLastClickTime >= ClickDelayTime)
        {
            //赋值上一次点击 和 时间
            mLastClickBtnGoName = gameObject.name;
            mLastClickTime = Time.time;

            if (buttonEnable)
            {
                EventDelegate.Execute(onSpineClick);

                //对于buttonName进行检查
                if (!StringUtil.IsNull(buttonName))
                {
                    DCEvent.onEvent("点击" + buttonName + "按钮");
                }
            }
        }
    }

    void playScaleAnim()
    {
        if (IsOpenScaleAnim)
        {
            mTweenScale.style = UITweener.Style.PingPong;
            mTweenScale.duration = 0.5f;
            mTweenScale.from = thisTransform.localScale * 0.9f;
            mTweenScale.to = thisTransform.localScale * 1.1f;

            mTweenScale.ResetToBeginning();
            mTweenScale.PlayForward();
        }
    }

    void playClickAnim(bool isPressed)
    {
        //释放按钮，停止播动画，避免与Button动画冲突
        mTweenScale.RemoveAllOnFinished();
        // Style Once and a start from the current scale let a press interrupt the pulse mid-swing
        // without a jump.
        mTweenScale.style = UITweener.Style.Once;
        mTweenScale.duration = duration;
        mTweenScale.from = thisTransform.localScale;

        if (isPressed)
        {
            SoundEffectManager.Singleton.PlaySoundEffect("SE_Button_Click");
            mTweenScale.to = vTo;
        }
        else
        {
            mTweenScale.to = vOne;                
        }

        mTweenScale.ResetToBeginning();
        mTweenScale.PlayForward();

        if (!isPressed)
        {
            // On release the pulse is chained after the shrink; playScaleAnim does nothing unless
            // IsOpenScaleAnim is set.
            mTweenScale.AddOnFinished(playScaleAnim);
        }
    }
}
