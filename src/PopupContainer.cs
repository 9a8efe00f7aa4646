// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class PopupContainer
{
    public bool CheckPopup1() { return default(bool); }
    public bool CheckPopup3() { return default(bool); }
    public bool CheckPopup6() { return default(bool); }
    public PopupConfig ExtremeConfigMain;
    public PopupConfig GetPCById(int id) { return default(PopupConfig); }
    public bool IsFirstInMain;
    public PopupConfig MainVipConfig;
    public const int MonthlyVipType = default;
    public PopupConfig VipConfig;
}
