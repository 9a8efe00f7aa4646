/*
 * Holds a battle's base rules, taking difficulty, background and drop items from GameData's
 * current stage; with no stage set it gives EASY, a null background and no items. GameScene builds
 * this class or a subclass, calls LoadGame then ReconstructStage, and copies the two group lists
 * into its own spawn queues.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A battle's rules and spawn lists. Used as is for story battles: no enemies.
/// </summary>
public class GameMode
{
	public enum GameType
	{
		Story,
		Endless,
		BossMode
	}

	/// <summary>
	/// Groups here spawn by battle time; the wave list spawns one wave at a time, each once no
	/// enemy is left.
	/// </summary>
	public List<AircraftGroupSpawnSchedule> mAircraftGroup2Spawns = new List<AircraftGroupSpawnSchedule>();
	public List<AircraftGroupSpawnSchedule> mAircraftWave2Spawns = new List<AircraftGroupSpawnSchedule>();
	public List<AircraftSpawnSchedule> mAllAircraftSpawnSchedules = new List<AircraftSpawnSchedule>();

	public virtual GameType GetGameType()
	{
		return GameType.Story;
	}

	public virtual StageDifficulty GetSDifficulty()
	{
		StageInfo stage = GameData.Singleton.CurrentStage;
		return stage != null ? stage.SDifficulty : StageDifficulty.EASY;
	}

	public virtual int GetDiffLevel()
	{
		return (int)GetSDifficulty();
	}

	public virtual float GetRecommendCombatPower()
	{
		return 0;
	}

	public virtual string GetStageBg()
	{
		StageInfo stage = GameData.Singleton.CurrentStage;
		return stage != null ? stage.StageBg : null;
	}

	/// <summary>
	/// The items the current stage's enemies may drop.
	/// </summary>
	public virtual List<WaveItemInfo> GetStageItems()
	{
		List<WaveItemInfo> res = new List<WaveItemInfo>();
		StageInfo stage = GameData.Singleton.CurrentStage;
		ArrayList items = GameData.Singleton.WaveItems;
		if (stage != null && items != null)
		{
			foreach (WaveItemInfo witem in items)
			{
				if (witem.stageID == stage.StageID)
				{
					res.Add(witem);
				}
			}
		}
		return res;
	}

	public virtual void LoadGame()
	{
		mAircraftGroup2Spawns.Clear();
		mAircraftWave2Spawns.Clear();
		mAllAircraftSpawnSchedules.Clear();
	}

	/// <summary>
	/// GameScene calls this again at every new endless round.
	/// </summary>
	public virtual void ReconstructStage()
	{
		mAircraftGroup2Spawns.Clear();
		mAircraftWave2Spawns.Clear();
		mAllAircraftSpawnSchedules.Clear();
	}
}
