// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class KXMissionItem : KXUI
{
    public Action<KXMissionItem> GoListener;
    public MissionModel MissionModel { get; set; }
    public void SetMission(MissionModel model) { }
    public Action<KXMissionItem> TakenListener;
}
