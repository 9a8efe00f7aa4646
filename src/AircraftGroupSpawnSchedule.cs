using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of aircraft spawned together, by time (SpawnCond.Time) or once the previous wave is gone
/// (SpawnCond.TimeAndWave).
/// </summary>
public class AircraftGroupSpawnSchedule
{
	public List<AircraftSpawnSchedule> mAircrafts = new List<AircraftSpawnSchedule>();
	public int mWaveIndex;
	public int mCrewId;
	public GameScene.SpawnCond mSpawnCondition;
	public GameScene.SpawnPoint mSpawnPoint;
	public float mTimeTrigger;
	public float mSpawnDelay;
	public float mSpeedMultiplier = 1;
	public float mScrollMultiplier = 1;
	public bool mIgnoreOffset;
	public bool mTowards2Target;
	public bool mIsBoss;
	public Quaternion mGroupRot;
}
