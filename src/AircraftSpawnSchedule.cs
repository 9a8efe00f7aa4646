using UnityEngine;

/// <summary>
/// One aircraft of a spawn group: its prefab, waypoint path and offset from the group's spawn point.
/// </summary>
public class AircraftSpawnSchedule
{
	public string mPrefabName;
	public string mPathName;
	public string mType;
	public int mParameterId;
	public int mWaveIndex;
	public Vector3 mRelPos;
	public Quaternion mRot;
}
