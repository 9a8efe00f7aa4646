using System.Collections;

/// <summary>
/// The popups of Popup.csv. Fixed ids: 1 first entry, 3 monthly card (MonthlyVipType), 4 member card in the lottery,
/// 5 VIP button, 6 armor, 7 extreme gift, 8 battle offer, 10 locked modes, 19 lottery take-all.
/// </summary>
public class PopupContainer
{
	public const int MonthlyVipType = 3;

	public bool IsFirstInMain = true;
	private ArrayList mConfigs;

	public PopupContainer(ArrayList configs)
	{
		mConfigs = configs;
	}

	public PopupConfig GetPCById(int id)
	{
		foreach (PopupConfig p in mConfigs)
		{
			if (p.Id == id)
			{
				return p;
			}
		}
		return null;
	}

	public PopupConfig VipConfig
	{
		get { return GetPCById(4); }
	}

	public PopupConfig MainVipConfig
	{
		get { return GetPCById(5); }
	}

	public PopupConfig ExtremeConfigMain
	{
		get { return GetPCById(7); }
	}

	public PopupConfig BattleConfig
	{
		get { return GetPCById(8); }
	}

	public bool CheckPopup1()
	{
		return IsFirstInMain && IsEnabled(1);
	}

	public bool CheckPopup3()
	{
		return !PlayerInfo.Singleton.IsVip() && IsEnabled(MonthlyVipType);
	}

	public bool CheckPopup6()
	{
		return IsEnabled(6);
	}

	private bool IsEnabled(int id)
	{
		PopupConfig p = GetPCById(id);
		return p != null && p.Enabled;
	}
}
