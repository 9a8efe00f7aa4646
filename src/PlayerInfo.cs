// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class PlayerInfo
{
    public bool BossModeIsOpen;
    public int DailyUpgradeArmor;
    public bool EndlessModeIsOpen;
    public bool IsVip() { return default(bool); }
    public bool LuckyDrawIsOpen;
    public bool PrayIsOpen;
    public void PurchaseVipSuc() { }
    public int QtyUpgradeArmor;
    public int QtyUpgradeBomb;
    public static PlayerInfo Singleton { get; set; }
    public bool Total_EventTime_JudgeIsAdd() { return default(bool); }
    public int TotalDiamond;
    public int TotalLuckyDrawCountEventTime;
    public int VipDueDate;
}
