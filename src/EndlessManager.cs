using System;
using System.Collections;
using System.Collections.Generic;
using CsvHelper;
using UnityEngine;

/// <summary>
/// The endless tables (Resources Data/Endless-*.csv): round difficulty, crews per round and wave,
/// enemy ids per tier from a round on, and formations.
/// </summary>
public class EndlessManager
{
	private static EndlessManager mSingleton = new EndlessManager();
	private List<EndlessCF> mRoundDiffs;
	private int mRoundCount;
	// Crews by round * 100 + wave, as in the table and as shuffled for the current round.
	private Dictionary<int, List<NewCrewSchedule>> mCrews;
	private Dictionary<int, List<NewCrewSchedule>> mShuffled = new Dictionary<int, List<NewCrewSchedule>>();
	private ArrayList mEnemyRows;
	private Dictionary<int, BonusGemSchedule> mFormations;

	public static EndlessManager Singleton
	{
		get { return mSingleton; }
	}

	public void OnGameInitialized()
	{
		if (mRoundDiffs != null)
		{
			return;
		}
		mRoundDiffs = new List<EndlessCF>();
		foreach (CsvRow r in CsvMgr.GetInstance().Load("Endless-Round.csv", r => r))
		{
			EndlessCF cf = new EndlessCF();
			cf.DiffLevel = r.Int("DiffLevel");
			cf.SuggestCF = r.Float("SuggestCF");
			mRoundDiffs.Add(cf);
		}
		mCrews = new Dictionary<int, List<NewCrewSchedule>>();
		foreach (CsvRow r in CsvMgr.GetInstance().Load("Endless-Crew.csv", r => r))
		{
			int round = r.Int("Round");
			int key = round * 100 + r.Int("Wave");
			NewCrewSchedule ncs = new NewCrewSchedule();
			ncs.Tier = (Aircraft.Tiers)Enum.Parse(typeof(Aircraft.Tiers), r.Str("Tier"));
			ncs.PathName = r.Str("PathName");
			ncs.SpawnPoint = r.Int("SpawnPoint");
			ncs.Speed = r.Float("Speed");
			ncs.CrewQty = r.Int("CrewQty");
			ncs.OffsetZ = r.Float("OffsetZ");
			ncs.Formation = r.Int("Formation");
			if (!mCrews.ContainsKey(key))
			{
				mCrews[key] = new List<NewCrewSchedule>();
			}
			mCrews[key].Add(ncs);
			mRoundCount = Mathf.Max(mRoundCount, round);
		}
		mEnemyRows = CsvMgr.GetInstance().Load("Endless-Enemy.csv", r => r);
	}

	public void PreloadLoadBonusGemSetup()
	{
		if (mFormations != null)
		{
			return;
		}
		mFormations = new Dictionary<int, BonusGemSchedule>();
		foreach (CsvRow r in CsvMgr.GetInstance().Load("Endless-Formation.csv", r => r))
		{
			int id = r.Int("Formation");
			if (!mFormations.ContainsKey(id))
			{
				mFormations[id] = new BonusGemSchedule();
			}
			BonusGemCell cell = new BonusGemCell();
			cell.mPos = new Vector3(r.Float("X"), r.Float("Y"), 0);
			mFormations[id].mGemCells.Add(cell);
		}
	}

	/// <summary>
	/// Rounds past the last row keep its difficulty.
	/// </summary>
	public EndlessCF GetRoundDiff(int round)
	{
		return mRoundDiffs[Mathf.Min(round, mRoundDiffs.Count) - 1];
	}

	/// <summary>
	/// Crew (1-based) of a wave; rounds past the last configured one wrap (3 rounds: round 4 plays round 1).
	/// </summary>
	public NewCrewSchedule GetRoundSchedule(int round, int wave, int crew)
	{
		int key = WrapRound(round) * 100 + wave;
		List<NewCrewSchedule> crews;
		if (!mShuffled.TryGetValue(key, out crews))
		{
			crews = mCrews[key];
		}
		return crews[crew - 1];
	}

	/// <summary>
	/// Reorders the crews of each wave of the round, seeded by the round number.
	/// </summary>
	public void Shuffle(int round)
	{
		System.Random rnd = new System.Random(round);
		mShuffled.Clear();
		foreach (KeyValuePair<int, List<NewCrewSchedule>> kv in mCrews)
		{
			if (kv.Key / 100 != WrapRound(round))
			{
				continue;
			}
			List<NewCrewSchedule> list = new List<NewCrewSchedule>(kv.Value);
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = rnd.Next(i + 1);
				NewCrewSchedule t = list[i];
				list[i] = list[j];
				list[j] = t;
			}
			mShuffled[kv.Key] = list;
		}
	}

	/// <summary>
	/// The enemy of the tier from the last row whose round is not past the given one.
	/// </summary>
	public EnemyIdSchedule GetEnemyID(Aircraft.Tiers tier, int round)
	{
		EnemyIdSchedule res = null;
		foreach (CsvRow r in mEnemyRows)
		{
			if (r.Str("Tier") == tier.ToString() && (res == null || r.Int("Round") <= round))
			{
				res = new EnemyIdSchedule();
				res.Id = r.Int("Id");
				res.DiffParam = r.Int("DiffParam");
			}
		}
		return res;
	}

	public BonusGemSchedule GetEnemySetup(int formation)
	{
		return mFormations[formation];
	}

	private int WrapRound(int round)
	{
		return (round - 1) % mRoundCount + 1;
	}

}
