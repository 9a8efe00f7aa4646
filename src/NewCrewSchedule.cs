// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class NewCrewSchedule
{
    public int CrewQty;
    public int Formation;
    public float OffsetZ;
    public string PathName;
    public int SpawnPoint;
    public float Speed;
    public Aircraft.Tiers Tier;
}
