// Player save, PlayerPrefs keys: Gold, Diamond (new player 5000, 120) · CurGang (fighter id in battle) ·
// Gang_<id> = "owned,armor level,exp left,skill level,hero level,left pet level,right pet level" (absent: Gang.csv start) ·
// Goods_<id> stock of other goods (exp cards 30301-30303: Exp.csv start stock) · TutorialEvents = finished ids "180,430" ·
// StoryChapter1Clear = 1: boss mode open · VipDue = last day of the monthly card, yyyyMMdd · counters QtyUpgradeArmor,
// QtyUpgradeBomb, DailyUpgradeArmor, TotalLuckyDrawCountEventTime · DailyDay = yyyyMMdd of the daily missions ·
// Mission_<id> = 1 claimed · EndlessOpenMission = 1 recorded · BagBought_<productId> · IS_BATTLE_ENDLESSOPEN = 1 once
// endless is open · lucky_draw_one / lucky_draw_one_freetime (free lucky draw).
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's profile; every value lives in PlayerPrefs. Lucky draw opens with tutorial event 180, pray with 430.
/// </summary>
public class PlayerInfo
{
	private static PlayerInfo mSingleton;

	public static PlayerInfo Singleton
	{
		get
		{
			if (mSingleton == null)
			{
				mSingleton = new PlayerInfo();
			}
			return mSingleton;
		}
	}

	public int TotalGold
	{
		get { return PlayerPrefs.GetInt("Gold", 5000); }
		set { PlayerPrefs.SetInt("Gold", value); }
	}

	public int TotalDiamond
	{
		get { return PlayerPrefs.GetInt("Diamond", 120); }
		set { PlayerPrefs.SetInt("Diamond", value); }
	}

	public int QtyUpgradeArmor
	{
		get { return PlayerPrefs.GetInt("QtyUpgradeArmor"); }
		set { PlayerPrefs.SetInt("QtyUpgradeArmor", value); }
	}

	public int QtyUpgradeBomb
	{
		get { return PlayerPrefs.GetInt("QtyUpgradeBomb"); }
		set { PlayerPrefs.SetInt("QtyUpgradeBomb", value); }
	}

	public int DailyUpgradeArmor
	{
		get { return PlayerPrefs.GetInt("DailyUpgradeArmor"); }
		set { PlayerPrefs.SetInt("DailyUpgradeArmor", value); }
	}

	public int TotalLuckyDrawCountEventTime
	{
		get { return PlayerPrefs.GetInt("TotalLuckyDrawCountEventTime"); }
		set { PlayerPrefs.SetInt("TotalLuckyDrawCountEventTime", value); }
	}

	public bool BossModeIsOpen
	{
		get { return PlayerPrefs.GetInt("StoryChapter1Clear") == 1; }
	}

	public bool EndlessModeIsOpen
	{
		get { return GameData.Singleton.CurrentGang.ArmorM.Level >= 4 || GameData.Singleton.GangContainer.OwnedCount() > 1; }
	}

	public bool LuckyDrawIsOpen
	{
		get { return KXTutorial.Singleton.IsEventFinished(180); }
	}

	public bool PrayIsOpen
	{
		get { return KXTutorial.Singleton.IsEventFinished(430); }
	}

	/// <summary>
	/// Days of the monthly card left, today included; 0 for non-members.
	/// </summary>
	public int VipDueDate
	{
		get
		{
			DateTime due;
			if (!DateTime.TryParseExact(PlayerPrefs.GetString("VipDue"), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out due))
			{
				return 0;
			}
			return Math.Max(0, (int)(due - DateTime.Today).TotalDays + 1);
		}
	}

	public bool IsVip()
	{
		return VipDueDate > 0;
	}

	/// <summary>
	/// A monthly card adds 30 days, from today or from the end of the running card.
	/// </summary>
	public void PurchaseVipSuc()
	{
		DateTime due = DateTime.Today.AddDays(VipDueDate + 29);
		PlayerPrefs.SetString("VipDue", due.ToString("yyyyMMdd"));
	}

	/// <summary>
	/// Lucky draws count for the event while its missions are open.
	/// </summary>
	public bool Total_EventTime_JudgeIsAdd()
	{
		return GameData.Singleton.MissionContainer.CheckEventMissionTime();
	}
}
