/*
 * Game mode for a boss battle. Difficulty, suggested combat power and background are read from the
 * current boss configuration in GameData. The stage is rebuilt as exactly two boss-flagged spawn
 * groups: a warning prefab first, then the boss prefab chosen by the configuration's boss id.
 */
using UnityEngine;
using System;
public class BossMode : GameMode
{
	public override GameMode.GameType GetGameType()
	{
		return GameMode.GameType.BossMode;
	}
	public override int GetDiffLevel()
	{
		return GameData.Singleton.CurrentBC.StageDiffLv;
	}
    public override StageDifficulty GetSDifficulty()
    {
        return (StageDifficulty)GameData.Singleton.CurrentBC.Diff;
    }
	public override float GetRecommendCombatPower()
	{
		return GameData.Singleton.CurrentBC.SuggestCF;
	}
	public override string GetStageBg()
	{
		return GameData.Singleton.CurrentBC.Background;
	}
	public override void LoadGame()
	{
		base.LoadGame();
	}

	/// <summary>
	/// The three schedule lists are cleared first, so rebuilding does not add duplicates.
	/// </summary>
	public override void ReconstructStage()
	{
		mAircraftGroup2Spawns.Clear();
		mAircraftWave2Spawns.Clear();
		mAllAircraftSpawnSchedules.Clear();

		int curWave = 0;
		int curCrew = 0;
		string[] tespref = {"Warning_Prefab_86010","Boss_Prefab_" + GameData.Singleton.CurrentBC.BossId };
		Vector3[] pos = { Vector3.zero, Vector3.forward * 2.0f};
		// Pass 0 gets wave 0, and curWave is already 1 at the check, so it spawns on time. Pass 1
		// gets wave 1 and waits on time and wave.
		for (int i = 0; i < 2; i++)
		{
			AircraftGroupSpawnSchedule agss = new AircraftGroupSpawnSchedule();		
			agss.mWaveIndex = curWave++;
			agss.mCrewId = curCrew++;
			agss.mTimeTrigger = 0;
			agss.mSpawnPoint = GameScene.SpawnPoint.TopCenter;
			if (curWave == 1)
			{
				agss.mSpawnCondition = GameScene.SpawnCond.Time;			
			}
			else
			{
				agss.mSpawnCondition = GameScene.SpawnCond.TimeAndWave;				
			}
			agss.mSpawnDelay = 0.5f;
			agss.mSpeedMultiplier = 1;
			agss.mScrollMultiplier = 1;
			agss.mIgnoreOffset = Misc.FlagAnd(0, 1);
			agss.mTowards2Target = Misc.FlagAnd(0, 2);
			agss.mIsBoss = true;
			float agroupRotation = 0.0f;
			agss.mGroupRot = Quaternion.Euler(0, agroupRotation, 0);
			if (agss.mSpawnCondition == GameScene.SpawnCond.Time)
			{
				mAircraftGroup2Spawns.Add(agss);
			}
			else
			{
				mAircraftWave2Spawns.Add(agss);
				// Re-sorted by ascending wave index after each insert.
				mAircraftWave2Spawns.Sort(delegate(AircraftGroupSpawnSchedule lhs, AircraftGroupSpawnSchedule rhs)
				{
					return lhs.mWaveIndex - rhs.mWaveIndex;
				});
			}
			AircraftSpawnSchedule ass = new AircraftSpawnSchedule();
            ass.mPrefabName = tespref[i];
            ass.mPathName = "Enemy_Waypoint_95101";
            ass.mParameterId = 11;
            ass.mWaveIndex = agss.mWaveIndex;
            // The boss sits 2 units forward of the warning's zero offset.
            ass.mRelPos = pos[i];
            ass.mRot = Quaternion.identity;
            agss.mAircrafts.Add(ass);
            mAllAircraftSpawnSchedules.Add(ass);
            // Both prefabs, including the warning, are queued for preload as Boss resources.
            GameScene.Singleton.PreloadStuff.AddLoadTask(ass.mPrefabName, AssetsManager.ResType.Boss);
		}
	}
}
