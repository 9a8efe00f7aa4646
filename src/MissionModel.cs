// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class MissionModel
{
    public int ActionID;
    public string BonusItem;
    public bool IsGetReward;
    public bool IsOpen;
    public int MissionId;
    public int Qty;
    public int SwitchId;
}
