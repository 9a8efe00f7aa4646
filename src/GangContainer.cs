using System.Collections;
using UnityEngine;

/// <summary>
/// All fighters in Gang.csv order; the one in battle is PlayerPrefs CurGang (the first fighter by default).
/// </summary>
public class GangContainer
{
	public ArrayList GangList;

	public GangContainer(ArrayList gangs)
	{
		GangList = gangs;
	}

	public Gang CurrentGang
	{
		get
		{
			Gang g = GetGangById(PlayerPrefs.GetInt("CurGang"));
			return g != null ? g : GangList[0] as Gang;
		}
	}

	public Gang GetGangById(int id)
	{
		foreach (Gang g in GangList)
		{
			if (g.Id == id)
			{
				return g;
			}
		}
		return null;
	}

	public int GetCurrentGangIndexById()
	{
		return GangList.IndexOf(CurrentGang);
	}

	/// <summary>
	/// The strongest owned fighter: ids rise with strength.
	/// </summary>
	public int GetOwnMaxArmorId()
	{
		int id = 0;
		foreach (Gang g in GangList)
		{
			if (g.IsBuy && g.Id > id)
			{
				id = g.Id;
			}
		}
		return id;
	}

	public int OwnedCount()
	{
		int n = 0;
		foreach (Gang g in GangList)
		{
			if (g.IsBuy)
			{
				n++;
			}
		}
		return n;
	}

	public bool IsByGangById(int gangId)
	{
		Gang g = GetGangById(gangId);
		return g != null && g.IsBuy;
	}

	public void PurchaseGang(Gang gang)
	{
		gang.IsBuy = true;
		gang.Save();
	}

	public void SelectGang(Gang gang)
	{
		PlayerPrefs.SetInt("CurGang", gang.Id);
	}
}
