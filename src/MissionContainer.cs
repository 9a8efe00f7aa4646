using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The missions by tab type: "1" main, "2" achievement, "3" daily, "4" event. A new day (real date) clears the daily
/// counter and the claimed daily missions.
/// </summary>
public class MissionContainer
{
	private ArrayList mMissions;

	public MissionContainer(ArrayList missions)
	{
		mMissions = missions;
		for (int i = 0; i < missions.Count; i++)
		{
			MissionModel m = missions[i] as MissionModel;
			for (int j = 0; j < i; j++)
			{
				MissionModel before = missions[j] as MissionModel;
				if (before.Type == m.Type && before.ActionID == m.ActionID)
				{
					m.Prev = before;
				}
			}
		}
		string today = DateTime.Now.ToString("yyyyMMdd");
		if (PlayerPrefs.GetString("DailyDay") != today)
		{
			PlayerPrefs.SetString("DailyDay", today);
			PlayerInfo.Singleton.DailyUpgradeArmor = 0;
			foreach (MissionModel m in getAllMissionList("3", true))
			{
				PlayerPrefs.SetInt("Mission_" + m.MissionId, 0);
			}
		}
	}

	/// <summary>
	/// Server time when known, else the real date.
	/// </summary>
	public static DateTime Now()
	{
		ServerTime st = GameData.Singleton.STime;
		return st != null ? st.DateTime : DateTime.Now;
	}

	/// <summary>
	/// The open, unclaimed missions of a tab, in table order (one per chain).
	/// </summary>
	public ArrayList getMissionList(string missionType)
	{
		ArrayList list = new ArrayList();
		foreach (MissionModel m in getAllMissionList(missionType))
		{
			if (m.IsOpen)
			{
				list.Add(m);
			}
		}
		return list;
	}

	/// <summary>
	/// The unclaimed missions of a tab (with claimed ones too when withClaimed).
	/// </summary>
	public ArrayList getAllMissionList(string missionType, bool withClaimed = false)
	{
		ArrayList list = new ArrayList();
		foreach (MissionModel m in mMissions)
		{
			if (m.Type == missionType && (withClaimed || !m.IsGetReward))
			{
				list.Add(m);
			}
		}
		return list;
	}

	private bool HasReward(string missionType)
	{
		foreach (MissionModel m in getMissionList(missionType))
		{
			if (m.IsFinished)
			{
				return true;
			}
		}
		return false;
	}

	public bool MainNotification
	{
		get { return HasReward("1"); }
	}

	public bool AchieveNotification
	{
		get { return HasReward("2"); }
	}

	public bool DailyNotification
	{
		get { return HasReward("3"); }
	}

	public bool EventNotification
	{
		get { return HasReward("4"); }
	}

	/// <summary>
	/// A reward to claim on any tab; daily and event tabs count only with server time.
	/// </summary>
	public bool CheckNotication()
	{
		return MainNotification || AchieveNotification || (GameData.Singleton.STime != null && (DailyNotification || EventNotification));
	}

	public bool CheckEventMissionTime()
	{
		foreach (MissionModel m in getAllMissionList("4", true))
		{
			if (m.InEventTime())
			{
				return true;
			}
		}
		return false;
	}

	public void CheckUpgradeArmor()
	{
		PlayerInfo.Singleton.DailyUpgradeArmor++;
	}

	public void EndlessModeOpenAction()
	{
		PlayerPrefs.SetInt("EndlessOpenMission", 1);
	}
}
