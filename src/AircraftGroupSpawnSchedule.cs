// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class AircraftGroupSpawnSchedule
{
    public AircraftGroupSpawnSchedule() { }
    public List<AircraftSpawnSchedule> mAircrafts;
    public int mCrewId;
    public Quaternion mGroupRot;
    public bool mIgnoreOffset;
    public bool mIsBoss;
    public float mScrollMultiplier;
    public GameScene.SpawnCond mSpawnCondition;
    public float mSpawnDelay;
    public GameScene.SpawnPoint mSpawnPoint;
    public float mSpeedMultiplier;
    public float mTimeTrigger;
    public bool mTowards2Target;
    public int mWaveIndex;
}
