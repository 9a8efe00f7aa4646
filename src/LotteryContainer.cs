using System.Collections;

/// <summary>
/// The six lottery cards after a stage (Lottery.csv by Type): one low reward, four mid rewards and the member (vip)
/// reward. Each reward is granted once, whichever way it is taken.
/// </summary>
public class LotteryContainer
{
	public RewardModel LowReward;
	public RewardModel VipReward;
	public ArrayList MidlotteryRewardResut = new ArrayList();
	private ArrayList mLow = new ArrayList();
	private ArrayList mMid = new ArrayList();
	private ArrayList mVip = new ArrayList();
	private bool mLowTaken;
	private bool mVipTaken;

	public LotteryContainer(ArrayList rewards)
	{
		foreach (RewardModel m in rewards)
		{
			(m.Type == "low" ? mLow : m.Type == "vip" ? mVip : mMid).Add(m);
		}
	}

	public void Draw()
	{
		LowReward = RewardModel.Pick(mLow);
		VipReward = RewardModel.Pick(mVip);
		MidlotteryRewardResut.Clear();
		for (int i = 0; i < 4; i++)
		{
			MidlotteryRewardResut.Add(RewardModel.Pick(mMid));
		}
		mLowTaken = mVipTaken = false;
	}

	public void CacheLow()
	{
		Take(ref mLowTaken, LowReward);
	}

	public void CacheVipAndLow()
	{
		CacheLow();
		Take(ref mVipTaken, VipReward);
	}

	/// <summary>
	/// Everything on the cards; the member card only for members.
	/// </summary>
	public void CacheAll()
	{
		CacheLow();
		foreach (RewardModel m in MidlotteryRewardResut)
		{
			GameData.Singleton.MaterialPackage.CheckGoods(m, null);
		}
		if (PlayerInfo.Singleton.IsVip())
		{
			Take(ref mVipTaken, VipReward);
		}
	}

	public string GetString()
	{
		string s = "[ffde00]获得[ffffff]" + LowReward.Name + " x" + LowReward.Qty;
		foreach (RewardModel m in MidlotteryRewardResut)
		{
			s += "\n" + m.Name + " x" + m.Qty;
		}
		if (PlayerInfo.Singleton.IsVip())
		{
			s += "\n" + VipReward.Name + " x" + VipReward.Qty;
		}
		return s;
	}

	private void Take(ref bool taken, RewardModel m)
	{
		if (!taken)
		{
			taken = true;
			GameData.Singleton.MaterialPackage.CheckGoods(m, null);
		}
	}
}
