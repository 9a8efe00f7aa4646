using System;
using System.Collections.Generic;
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
	private List<string[]> mEnemyRows;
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
		foreach (string[] r in ReadTable("Endless-Round"))
		{
			EndlessCF cf = new EndlessCF();
			cf.DiffLevel = int.Parse(r[1]);
			cf.SuggestCF = float.Parse(r[2]);
			mRoundDiffs.Add(cf);
		}
		mCrews = new Dictionary<int, List<NewCrewSchedule>>();
		foreach (string[] r in ReadTable("Endless-Crew"))
		{
			int round = int.Parse(r[0]);
			int key = round * 100 + int.Parse(r[1]);
			NewCrewSchedule ncs = new NewCrewSchedule();
			ncs.Tier = (Aircraft.Tiers)Enum.Parse(typeof(Aircraft.Tiers), r[3]);
			ncs.PathName = r[4];
			ncs.SpawnPoint = int.Parse(r[5]);
			ncs.Speed = float.Parse(r[6]);
			ncs.CrewQty = int.Parse(r[7]);
			ncs.OffsetZ = float.Parse(r[8]);
			ncs.Formation = int.Parse(r[9]);
			if (!mCrews.ContainsKey(key))
			{
				mCrews[key] = new List<NewCrewSchedule>();
			}
			mCrews[key].Add(ncs);
			mRoundCount = Mathf.Max(mRoundCount, round);
		}
		mEnemyRows = ReadTable("Endless-Enemy");
	}

	public void PreloadLoadBonusGemSetup()
	{
		if (mFormations != null)
		{
			return;
		}
		mFormations = new Dictionary<int, BonusGemSchedule>();
		foreach (string[] r in ReadTable("Endless-Formation"))
		{
			int id = int.Parse(r[0]);
			if (!mFormations.ContainsKey(id))
			{
				mFormations[id] = new BonusGemSchedule();
			}
			BonusGemCell cell = new BonusGemCell();
			cell.mPos = new Vector3(float.Parse(r[1]), float.Parse(r[2]), 0);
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
		foreach (string[] r in mEnemyRows)
		{
			if (r[0] == tier.ToString() && (res == null || int.Parse(r[1]) <= round))
			{
				res = new EnemyIdSchedule();
				res.Id = int.Parse(r[2]);
				res.DiffParam = int.Parse(r[3]);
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

	private static List<string[]> ReadTable(string name)
	{
		List<string[]> rows = new List<string[]>();
		TextAsset t = Resources.Load("Data/" + name) as TextAsset;
		string[] lines = t.text.Split('\n');
		for (int i = 1; i < lines.Length; i++)
		{
			string line = lines[i].Trim();
			if (line.Length > 0)
			{
				rows.Add(line.Split(','));
			}
		}
		return rows;
	}
}
