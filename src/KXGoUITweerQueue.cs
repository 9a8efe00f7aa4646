/*
 * Plays NGUI tweens one after another and then invokes a callback. Each instance is built through
 * Build with either a GameObject queue for GoPlay or a UITweener queue for UtPlay; the other
 * method finds no queue and fires the callback at once. Each step dequeues an item, registers the
 * same play method as that tween's finish handler and starts the tween. The queue is consumed, and
 * the end of one tween starts the next.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class KXGoUITweerQueue
{

	/// <summary>
	/// Constructors are private, so instances come only from the Build factories.
	/// </summary>
	private KXGoUITweerQueue (Queue<GameObject> GoQueue , Action Callback)
    {
        this.GoQueue = GoQueue;
        this.Callback = Callback;
    }

    private KXGoUITweerQueue(Queue<UITweener> UtQueue, Action Callback)
    {
        this.UtQueue = UtQueue;
        this.Callback = Callback;
    }

    public static KXGoUITweerQueue Build(Queue<GameObject> GoQueue , Action Callback)
    {
        return new KXGoUITweerQueue(GoQueue, Callback);
    }

    public static KXGoUITweerQueue Build(Queue<UITweener> UtQueue, Action Callback)
    {
        return new KXGoUITweerQueue(UtQueue, Callback);
    }

    private Queue<UITweener> UtQueue { get; set; }

    private Queue<GameObject> GoQueue { get; set; }

    private Action Callback { get; set; }


    public void GoPlay()
    {
        if(GoQueue != null && GoQueue.Count>0)
        {
            GameObject go = GoQueue.Dequeue();

            if(go!=null)
            {
                KXDebug.Log(go.name);

                bool isAnimation = false;
                TweenAlpha ta = go.GetComponent<TweenAlpha>();
                TweenScale ts = go.GetComponent<TweenScale>();
                TweenPosition tp = go.GetComponent<TweenPosition>();
                TweenRotation tr = go.GetComponent<TweenRotation>();

                // Only the first tween found, in alpha, scale, position, rotation order, gets the
                // finish handler; for example, with alpha and position both present, the next
                // object starts when the alpha tween ends.
                if (ta != null)
                {
                    isAnimation = true;
                    ta.SetOnFinished(GoPlay);
                }
                else if (ts != null)
                {
                    isAnimation = true;
                    ts.SetOnFinished(GoPlay);
                }
                else if (tp != null)
                {
                    isAnimation = true;
                    tp.SetOnFinished(GoPlay);
                }
                else if (tr != null)
                {
                    isAnimation = true;
                    tr.SetOnFinished(GoPlay);
                }

                // All tweens on the object are reset and played together, not only the one that
                // drives the chain.
                if (isAnimation)
                {
                    ResetTweenAnimAndPlay(ta);
                    ResetTweenAnimAndPlay(ts);
                    ResetTweenAnimAndPlay(tp);
                    ResetTweenAnimAndPlay(tr);
                }
                else
                {
                    // An object without tweens, like a null entry, is skipped for the next one.
                    GoPlay();
                }
            }
            else
            {
                // Null entries are skipped by recursing, so a run of many of them adds one call
                // frame each.
                GoPlay();
            }
        }
        else
        {
            EventCallback();
        }
    }

    private void EventCallback()
    {
        if(Callback != null)
        {
            Callback.Invoke();
        }
    }

    /// <summary>
    /// Null-tolerant helpers; ResetTweenAnimAndPlay rewinds before playing, so a finished tween
    /// runs again from its start.
    /// </summary>
    protected void ResetTweenAnim(UITweener ut)
    {
        if(ut != null)
        {
            ut.ResetToBeginning();
        }
    }

    protected void PlayTweenAnim(UITweener ut)
    {
        if (ut != null)
        {
            ut.PlayForward();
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
    /// Starts the next tween of UtQueue; its finish plays the one after.
    /// </summary>
    public void UtPlay()
    {
        if(UtQueue != null && UtQueue.Count > 0)
        {
            UITweener ut = UtQueue.Dequeue();

            if(ut != null)
            {
                ut.SetOnFinished(UtPlay);
                ResetTweenAnimAndPlay(ut);
            }
            else
            {
                UtPlay();
            }
        }
        else
        {
            EventCallback();
        }
    }
}
