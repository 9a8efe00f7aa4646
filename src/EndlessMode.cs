/*
 * Endless game mode. Each round's difficulty, combat power, items and spawn layout come from
 * EndlessManager, keyed by the current round. LoadGame records the camera's resting position,
 * which ReconstructStage needs, so LoadGame must run first. ReconstructStage asks PumpCrew for one
 * crew schedule at a time and turns each aircraft in it into its own spawn group via
 * ReconstructEndlessCrews. It moves to the next wave once that wave's crew count is reached,
 * stopping after MaxWaveCount waves.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EndlessMode : GameMode
{
    /// <summary>
    /// Compared against the integer wave counter, so 5 means waves 1 through 5.
    /// </summary>
    public float MaxWaveCount = 5.0f;
    // The battle camera's size in endless (the hero's spawn zooms to it) and its place at rest.
    public const float BattleViewSize = 10f;
    private Vector3 mCameraRest;

	public override GameMode.GameType GetGameType()
	{
		return GameMode.GameType.Endless;
	}
	public override int GetDiffLevel()//level
	{
		EndlessCF ecf = EndlessManager.Singleton.GetRoundDiff(GameScene.Singleton.CurrentRound);
		return ecf.DiffLevel;
	}
    public override StageDifficulty GetSDifficulty()
    {
        return GameData.Singleton.CurrentStage.SDifficulty;
    }
	public override float GetRecommendCombatPower()
	{
		EndlessCF ecf = EndlessManager.Singleton.GetRoundDiff(GameScene.Singleton.CurrentRound);
		return ecf.SuggestCF;
	}
	public override string GetStageBg()
	{
		return GameData.Singleton.CurrentStage.StageBg;
	}
    /// <summary>
    /// Returns the items whose stageID matches the round. If none match, the round wraps onto the
    /// range ending at the last entry's stageID. Example: last id 10, round 23: multi = 22 / 10 =
    /// 2, so finalid = 3. Round 20 gives multi 1 and finalid 10.
    /// </summary>
    public override List<WaveItemInfo> GetStageItems()
    {
        List<WaveItemInfo> res = new List<WaveItemInfo>();
        foreach (WaveItemInfo witem in GameData.Singleton.WaveItems)
        {
            if (witem.stageID == GameScene.Singleton.CurrentRound)
            {
                res.Add(witem);
            }
        }
        if (res.Count == 0)
        {
            ArrayList aList = GameData.Singleton.WaveItems;
            WaveItemInfo lastItem = aList[aList.Count - 1] as WaveItemInfo;
            int lastID = lastItem.stageID;
            int multi = (GameScene.Singleton.CurrentRound - 1) / lastID;
            int finalid = GameScene.Singleton.CurrentRound - lastID * multi;
            foreach (WaveItemInfo witem in GameData.Singleton.WaveItems)
            {
                if (witem.stageID == finalid)
                {
                    res.Add(witem);
                }
            }
        }
        return res;
    }
	public override void LoadGame()
	{
		base.LoadGame();
        mCameraRest = Camera.main.transform.position;
        
		EndlessManager.Singleton.OnGameInitialized();
        EndlessManager.Singleton.PreloadLoadBonusGemSetup();
	}

	public override void ReconstructStage()
	{
        EndlessManager.Singleton.Shuffle(GameScene.Singleton.CurrentRound);//shuffle
        GameScene.Singleton.PreloadStuff.Reset();
        // A round is laid out against the camera at its battle size and at rest, not mid-zoom or
        // mid-shake; the camera is put back afterwards.
        Camera cam = Camera.main;
        // The camera's current size and position are saved and restored at the end of the method.
        float size = cam.orthographicSize;
        Vector3 pos = cam.transform.position;
        cam.orthographicSize = BattleViewSize;
        cam.transform.position = mCameraRest;
		// View dimensions are recomputed under the battle camera settings, before
		// ScreenToWorldPoint and spawn layout use them.
		Game.Singleton.CalcViewSize();		
		mAircraftGroup2Spawns.Clear();
		mAircraftWave2Spawns.Clear();
		mAllAircraftSpawnSchedules.Clear();

		int curWave = 1;
		int curCrew = 1;
		int wCount = 1;
        // wCount counts crews within a wave and also sets the time trigger in seconds. curCrew
        // counts crews across all waves. Example: CrewQty 3 gives crews 1, 2 and 3 in wave 1.
        // wCount then resets to 1 for wave 2.
        while (curWave <= MaxWaveCount)
        {
			EndlessSpawnSchedule ess = PumpCrew(GameScene.Singleton.CurrentRound, curWave, wCount);
			ess.TimeTrigger = wCount * 1.0f;
			ess.WaveIndex = curWave;
			ess.CrewId = curCrew;
			Vector3 off = Vector3.zero;
			for (int i = 0; i < ess.AircraftQty; i++)
			{
				// With a formation, each aircraft is offset from its cell position shifted 8 to
				// the right. Without one, AircraftQty stays 1, so the offset is just OffsetZ along
				// z.
				if (ess.EnemySetup != null)
				{	                    
					off = ScreenToWorldPoint(ess.EnemySetup.mGemCells[i].mPos + Vector3.right*8.0f);
				}
				off += Vector3.forward * ess.OffsetZ;
				ReconstructEndlessCrews(ess,off);
			}
			
			if (wCount >= ess.CrewQty)
            {
                wCount = 0;
                curWave++;
            }
			wCount++;
			curCrew++;
		}
        cam.orthographicSize = size;
        cam.transform.position = pos;
	}

    /// <summary>
    /// Pumps the crew.
    /// </summary>
    /// <param name="curRound">Current round.</param>
    /// <param name="curWave">Current wave.</param>
    /// <param name="curCrew">Current crew.</param>
    EndlessSpawnSchedule PumpCrew(int curRound, int curWave, int curCrew)
    {
		// A crew schedule is looked up for the round, wave and crew, and an enemy entry for the
		// crew's tier. Non-boss crews use an enemy prefab and, if a formation is given, spawn one
		// aircraft per formation cell. Boss crews spawn a single boss prefab.
		EndlessSpawnSchedule ess = new EndlessSpawnSchedule();
		NewCrewSchedule ncs = EndlessManager.Singleton.GetRoundSchedule(curRound, curWave, curCrew);
		EnemyIdSchedule eis = EndlessManager.Singleton.GetEnemyID(ncs.Tier,GameScene.Singleton.CurrentRound);
        ess.PathName = ncs.PathName;
        ess.SpawnPoint = (GameScene.SpawnPoint)ncs.SpawnPoint;
        ess.Speed = ncs.Speed;
		ess.ParameterId = eis.DiffParam;
		ess.CrewQty = ncs.CrewQty;
		ess.OffsetZ = ncs.OffsetZ;
		if(ncs.Tier != Aircraft.Tiers.Boss)
		{
			ess.PrefabName = "Enemy_Prefab_" + eis.Id;
			if(ncs.Formation!=0)
			{
                BonusGemSchedule formationSchedule = EndlessManager.Singleton.GetEnemySetup((int)ncs.Formation);
                ess.EnemySetup = formationSchedule;
				ess.AircraftQty = formationSchedule.mGemCells.Count;
			}
		}
		else
		{
			ess.PrefabName = "Boss_Prefab_" + eis.Id;
			ess.IsBoss = true;
    		ess.AircraftQty = 1;
		}
        return ess;
    }
	
	/// <summary>
	/// Each call creates one spawn group holding exactly one aircraft. Wave 1 spawns on time alone.
	/// Later waves wait on time and wave, using the crew's time trigger.
	/// </summary>
	void ReconstructEndlessCrews(EndlessSpawnSchedule ess, Vector3 off)
    {
		AircraftSpawnSchedule ass = new AircraftSpawnSchedule();
        ass.mPrefabName = ess.PrefabName;

        AircraftGroupSpawnSchedule agss = null;
        if (agss == null)
        {
			agss = new AircraftGroupSpawnSchedule();
			agss.mWaveIndex = ess.WaveIndex;
			agss.mCrewId = ess.CrewId;
			if (ess.WaveIndex == 1)
			{
				agss.mSpawnCondition = GameScene.SpawnCond.Time;
				agss.mTimeTrigger = 0;
			}
			else
			{
				agss.mSpawnCondition = GameScene.SpawnCond.TimeAndWave;
				agss.mTimeTrigger = ess.TimeTrigger;
			}
			agss.mSpeedMultiplier = ess.Speed;
			agss.mScrollMultiplier = 1;
			int oCond = 0;
			// A zero offset ignores offsets and adds a 0.5 s delay. Any other offset is applied
			// with no delay.
			if (off == Vector3.zero)
			{
				agss.mIgnoreOffset = true;
				agss.mSpawnDelay = 0.5f; // wave start delay;s
			}
			else
			{
				agss.mIgnoreOffset = false;
				agss.mSpawnDelay = 0; // wave start delay;s
			}
			agss.mTowards2Target = Misc.FlagAnd(oCond, 2);
			agss.mSpawnPoint = ess.SpawnPoint;
			agss.mIsBoss = ess.IsBoss;
			float agroupRotation = 0;
			agss.mGroupRot = Quaternion.Euler(0, agroupRotation, 0);
			if (agss.mSpawnCondition == GameScene.SpawnCond.Time)
			{
				mAircraftGroup2Spawns.Add(agss);
			}
			else
			{
				mAircraftWave2Spawns.Add(agss);
				mAircraftWave2Spawns.Sort(delegate(AircraftGroupSpawnSchedule lhs, AircraftGroupSpawnSchedule rhs)
				{
					return lhs.mWaveIndex - rhs.mWaveIndex;
				});
			}
			
        }

        // The prefab is preloaded as a Boss or Aircraft resource, according to the group's boss
        // flag.
        GameScene.Singleton.PreloadStuff.AddLoadTask(ass.mPrefabName, agss.mIsBoss ? AssetsManager.ResType.Boss : AssetsManager.ResType.Aircraft);
        ass.mPathName = ess.PathName;
        ass.mType = "Aircraft";
        ass.mParameterId = ess.ParameterId;
        ass.mWaveIndex = agss.mWaveIndex;
        ass.mRelPos = off;
        float rotation = 0;
        ass.mRot = Quaternion.Euler(0, rotation, 0);
        agss.mAircrafts.Add(ass);
        mAllAircraftSpawnSchedules.Add(ass);
    }
    /// <summary>
    /// Scales a point from a 640x960 reference to the real screen and projects it at the near clip
    /// plane. It then removes the camera's x, flattens y and shifts z by half of |SceneHeight| +
    /// |SceneZero.y|. Example: (320, 480) maps to the screen centre.
    /// </summary>
    Vector3 ScreenToWorldPoint(Vector3 position)
    {
        Vector3 v3 = position;
        v3.x = v3.x * Screen.width / 640.0f;
        v3.y = v3.y * Screen.height / 960.0f;
        v3.z = Camera.main.nearClipPlane;
        Vector3 v4 = Camera.main.ScreenToWorldPoint(v3);
        v4.x -= Camera.main.transform.position.x;
        v4.y = 0;
        Vector3 toffest = Vector3.forward * (Mathf.Abs(Game.SceneHeight) + Mathf.Abs(Game.SceneZero.y));
        return v4 + toffest / 2;
    }
}
/// <summary>
/// Per-crew spawn data built by PumpCrew and read by ReconstructStage and ReconstructEndlessCrews.
/// </summary>
public class EndlessSpawnSchedule
{
	public string PrefabName;	
	public string PathName;
    public BonusGemSchedule EnemySetup;
    public GameScene.SpawnPoint SpawnPoint;
    public int ParameterId;
    public float Speed;
	public bool IsBoss;
    public float TimeTrigger;
    public float OffsetZ;
    public int WaveIndex;
    public int CrewId;
    /// <summary>默认为1
    /// </summary>
    public int CrewQty = 1;
    /// <summary>
    /// Stays 1 unless a formation sets it to the number of cells.
    /// </summary>
    public int AircraftQty = 1;
}
