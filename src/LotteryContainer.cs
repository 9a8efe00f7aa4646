// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class LotteryContainer
{
    public void CacheAll() { }
    public void CacheLow() { }
    public void CacheVipAndLow() { }
    public string GetString() { return default(string); }
    public RewardModel LowReward;
    public ArrayList MidlotteryRewardResut;
    public RewardModel VipReward;
}
