/*
 * Runs a looping carousel over the children of a UIWrapContent. Left and right clicks, the
 * centre-on-child callback and an auto-advance timer all update the wrapped index and report it
 * through mOnIndexChangeCallback. Pressing the drag area stops auto-advance, and releasing
 * restarts it with a full four-second countdown. The countdown sits in UIUpdate, and UIAwake sets
 * UpdateEnable false through SetUpdateEnable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KXScrollViewUtil : KXUI
{
    private const float ChangeTimeValue = 4f;

    private const int LEFT = 0;
    private const int RIGHT = 1;

    public UIScrollView ScrollView;
    public UICenterOnChild mUICenterOnChild;
    public UIWrapContent mUIWrapContent;
    
    private UIDragScrollView mUIDragScrollView;
    private bool autoSwitch = false;

    private int ItemCount;
    public int IndexOffset=0;

    public delegate void OnIndexChangeCallback(int index);
    public OnIndexChangeCallback mOnIndexChangeCallback;
    public delegate void OnIndexClickCallback(int index);
    public OnIndexClickCallback mOnIndexClickCallback;
    
    private float ChangeTime = ChangeTimeValue;
    
    [HideInInspector]
    private int index;

    [HideInInspector]
    public List<EventDelegate> onLeftClick = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> onRightClick = new List<EventDelegate>();

    /// <summary>
    /// Not read anywhere.
    /// </summary>
    private int offset = 530;  
    
    public bool AutoSwitch
    {
        get
        {
            return autoSwitch;
        }

        set
        {
            autoSwitch = value;
        }
    }

    [HideInInspector]
    public int Index
    {
        get
        {
            return index;
        }

        set
        {
            index = value;
        }
    }

    protected override void UIAwake()
    {
        mUIDragScrollView = thisTransform.GetComponent<UIDragScrollView>();
        // ItemCount is the child count at awake; call Reset after adding or removing children so
        // wrapping and the modulo use the new count.
        ItemCount = mUIWrapContent.transform.childCount;
        
        mUICenterOnChild.onCenter1 = OnCenterCallback;
        mUIDragScrollView.mOnClickListener = OnIndexClick;
        mUIDragScrollView.mOnPressListener = OnPressCallback;
        
        //禁止更新 等到需要使用的时候在打开
        SetUpdateEnable(false);
    }

    /// <summary>
    /// 拖动回调
    /// </summary>
    private void OnPressCallback(bool p)
    {
        if(p)
        {
            autoSwitch = false;
        }
        else
        {
            // Release restarts a full countdown, so the carousel does not advance right after a
            // drag.
            autoSwitch = true;
            ChangeTime = ChangeTimeValue;
        }
    }
    /// <summary>
    /// 点击回调
    /// </summary>
    private void OnIndexClick()
    {
        if(mOnIndexClickCallback != null)
        {
            mOnIndexClickCallback(index);
        }
    }

    /// <summary>
    /// 向左
    /// </summary>
    public void OnLeftClick()
    {
        OnMoveLeft();
        EventDelegate.Execute(onLeftClick);

        int i = Index - 1;

        if (i < 0)
        {
            // Wraps left from the first item: with 5 items, index 0 becomes 4.
            index = ItemCount - 1;
        }
        else
        {
            index = i;
        }

        MoveCallback();
    }

    /// <summary>
    /// 按钮切换时候回调
    /// </summary>
    private void OnCenterCallback(GameObject o,int i)
    {
        // Example: with 5 items and IndexOffset 3, a centred child index 4 maps to (4 + 3) % 5 =
        // 2.
        Index = (i + IndexOffset) % ItemCount;
        
        MoveCallback();
    }
    /// <summary>
    /// 向右
    /// </summary>
    public void OnRightClick()
    {
        OnMoveRight();
        EventDelegate.Execute(onRightClick);

        int i = Index + 1;

        if (i > ItemCount - 1)
        {
            // Wraps right from the last item back to 0.
            index = 0;
        }
        else
        {
            index = i;
        } 
        MoveCallback();
    }
  
    /// <summary>
    /// Move回调
    /// </summary>
    private void MoveCallback()
    {
        if(mOnIndexChangeCallback != null)
        {
            mOnIndexChangeCallback(index);
        }
    }

    public void OnMove(int move)
    {
        if(ScrollView != null)
        {
            // The move constants are passed as the horizontal drag amount, 0 for LEFT and 1 for
            // RIGHT, with 0 vertical.
            ScrollView.SetDragAmount(move, 0);
        }
    }

    public void OnMoveLeft()
    {
        OnMove(LEFT);
    }

    public void OnMoveRight()
    {
        OnMove(RIGHT);
    }
    public void Reset(int position)
    {
        IndexOffset = position;
        ItemCount = mUIWrapContent.transform.childCount;  
    }

    public void Remove(int position)
    {
        // DestroyImmediate removes the child at once, so Reset can recount; Reset(0) also clears
        // IndexOffset, while index is left as it was.
        GameObject.DestroyImmediate(mUIWrapContent.transform.GetChild(position).gameObject);
        Reset(0);
    }

    public void Remove(int[] ps)
    {

    }

    public void SetTouchEnabled(bool t)
    {
        mUIDragScrollView.mTouchEnabled = t;
        // Touch and auto-advance are switched together, so disabling touch also stops the timer.
        AutoSwitch = t;
    }

    protected override void UIUpdate()
    {
        if(autoSwitch)
        {
            ChangeTime -= Time.deltaTime;

            // Auto-advance goes through OnRightClick, so onRightClick listeners fire as they do
            // for a button click, and then the countdown restarts at four seconds.
            if (ChangeTime <= 0)
            {
                OnRightClick();
                ChangeTime = ChangeTimeValue;
            }
        }
    }

    public void SetUpdateEnable(bool enable)
    {
        UpdateEnable = enable;
    }
}
