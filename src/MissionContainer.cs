// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class MissionContainer
{
    public bool AchieveNotification;
    public bool CheckEventMissionTime() { return default(bool); }
    public bool CheckNotication() { return default(bool); }
    public void CheckUpgradeArmor() { }
    public bool DailyNotification;
    public void EndlessModeOpenAction() { }
    public bool EventNotification;
    public ArrayList getAllMissionList(string missionType) { return default(ArrayList); }
    public ArrayList getMissionList(string missionType) { return default(ArrayList); }
    public bool MainNotification;
}
