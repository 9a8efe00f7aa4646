// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class AircraftSpawnSchedule
{
    public AircraftSpawnSchedule() { }
    public int mParameterId;
    public string mPathName;
    public string mPrefabName;
    public Vector3 mRelPos;
    public Quaternion mRot;
    public string mType;
    public int mWaveIndex;
}
