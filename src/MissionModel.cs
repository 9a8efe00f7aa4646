using System;
using CsvHelper;
using UnityEngine;

/// <summary>
/// A mission (Mission.csv). Missions of one Type and ActionID form a chain in table order: each opens once the one
/// before it (Prev) is claimed; event missions (type "4") also only between StartDate and EndDate (yyyyMMdd).
/// Progress comes from the player's state by ActionID.
/// </summary>
public class MissionModel
{
	public int MissionId;
	public string Type;
	public int ActionID;
	public string Name;
	public int Target;
	public int BonusId;
	public string BonusItem;
	public int Qty;
	public int SwitchId;
	public MissionModel Prev;
	private int mStartDate;
	private int mEndDate;

	public MissionModel(CsvRow r)
	{
		MissionId = r.Int("MissionId");
		Type = r.Str("Type");
		ActionID = r.Int("ActionID");
		Name = r.Str("Name");
		Target = r.Int("Target");
		BonusId = r.Int("BonusId");
		BonusItem = KXMaterial.GetName(BonusId);
		Qty = r.Int("Qty");
		SwitchId = r.Int("SwitchId");
		mStartDate = r.Int("StartDate");
		mEndDate = r.Int("EndDate");
	}

	public bool IsGetReward
	{
		get { return PlayerPrefs.GetInt("Mission_" + MissionId) == 1; }
	}

	public bool IsOpen
	{
		get { return (Prev == null || Prev.IsGetReward) && (Type != "4" || InEventTime()); }
	}

	public bool InEventTime()
	{
		int today = int.Parse(MissionContainer.Now().ToString("yyyyMMdd"));
		return today >= mStartDate && today <= mEndDate;
	}

	/// <summary>
	/// 1 fighters owned, 2 level of the fighter in battle, 3 endless opened, 4 armor upgrades, 5 skill upgrades,
	/// 6 story chapter 1 cleared, 7 armor upgrades today, 8 logged in today, 9 lucky draws in the event.
	/// </summary>
	public int Progress
	{
		get
		{
			PlayerInfo p = PlayerInfo.Singleton;
			switch (ActionID)
			{
			case 1:
				return GameData.Singleton.GangContainer.OwnedCount();
			case 2:
				return GameData.Singleton.CurrentGang.ArmorM.Level;
			case 3:
				return PlayerPrefs.GetInt("EndlessOpenMission");
			case 4:
				return p.QtyUpgradeArmor;
			case 5:
				return p.QtyUpgradeBomb;
			case 6:
				return p.BossModeIsOpen ? 1 : 0;
			case 7:
				return p.DailyUpgradeArmor;
			case 8:
				return 1;
			case 9:
				return p.TotalLuckyDrawCountEventTime;
			}
			return 0;
		}
	}

	public bool IsFinished
	{
		get { return Progress >= Target; }
	}

	/// <summary>
	/// Claims a finished mission: grants BonusItem × Qty and marks it claimed. False when not finished or claimed.
	/// </summary>
	public bool Take()
	{
		if (!IsFinished || IsGetReward)
		{
			return false;
		}
		GameData.Singleton.MaterialPackage.CheckGoods(BonusId, Qty, "任务 " + Name);
		PlayerPrefs.SetInt("Mission_" + MissionId, 1);
		return true;
	}
}
