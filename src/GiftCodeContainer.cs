// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class GiftCodeContainer
{
    public bool IsExist(int giftId) { return default(bool); }
    public string RewardTips;
}
