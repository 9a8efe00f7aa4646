// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class KXLotteryCardItem : KXUI
{
    public bool IsCanTouch { get; set; }
    public bool LightEffectEnable { get; set; }
    public Action<int, int> OnStateCallback;
    public void OpenCard() { }
    public void Reset() { }
    public void SetCardState(bool taken) { }
    public void SetReward(RewardModel reward) { }
    public void SetVip(bool isVip, int index) { }
}
