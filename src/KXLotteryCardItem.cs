/*
 * Shows one lottery card that starts face down, with a member mark on cards that only members may
 * take. Touch reports to OnStateCallback with the card's index as set by SetVip. Touch itself
 * changes no card state, so opening cards, showing rewards and taken marks, and blocking touches
 * through IsCanTouch are left to the receiver. Reset turns the card face down again for the next
 * round.
 */
using System;
using UnityEngine;

/// <summary>
/// One lottery card. Touching a face-down card reports it picked (state 0) and then asks to reveal all
/// (state 1); the member card touched by a non-member reports state 2 instead.
/// </summary>
public class KXLotteryCardItem : KXUI
{
    public GameObject Back;
    public GameObject Front;
    public UILabel RewardLabel;
    public GameObject Light;
    public GameObject TakenMark;
    public GameObject VipMark;

    public Action<int, int> OnStateCallback;

    private bool mIsVip;
    private int mIndex;
    private bool mIsCanTouch = true;

    public bool IsCanTouch
    {
        get { return mIsCanTouch; }
        set { mIsCanTouch = value; }
    }

    public bool LightEffectEnable
    {
        get { return Light.activeSelf; }
        set { Light.SetActive(value); }
    }

    public void SetVip(bool isVip, int index)
    {
        mIsVip = isVip;
        mIndex = index;
        VipMark.SetActive(isVip);
    }

    public void Reset()
    {
        IsCanTouch = true;
        LightEffectEnable = false;
        Back.SetActive(true);
        Front.SetActive(false);
        TakenMark.SetActive(false);
    }

    public void OpenCard()
    {
        Back.SetActive(false);
        Front.SetActive(true);
    }

    public void SetCardState(bool taken)
    {
        TakenMark.SetActive(taken);
    }

    public void SetReward(RewardModel reward)
    {
        RewardLabel.text = reward.Name + " x" + reward.Qty;
    }

    public void Touch()
    {
        // Touches are ignored while IsCanTouch is false or while no callback is set.
        if (!IsCanTouch || OnStateCallback == null)
        {
            return;
        }
        if (mIsVip && !PlayerInfo.Singleton.IsVip())
        {
            OnStateCallback(mIndex, 2);
            return;
        }
        // Each accepted touch makes these two calls in this order: picked, then reveal all.
        OnStateCallback(mIndex, 0);
        OnStateCallback(mIndex, 1);
    }
}
