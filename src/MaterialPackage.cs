using UnityEngine;

/// <summary>
/// Adds goods to the player (a negative num spends): diamonds 10001, gold 10003, monthly card 10004, a fighter id
/// makes it owned, any other id goes to the stock Goods_&lt;id&gt; (exp cards 30301-30303, items).
/// </summary>
public class MaterialPackage
{
	public void CheckGoods(RewardModel reward, object unknown)
	{
		CheckGoods(reward.Id, reward.Qty, "奖励");
	}

	public void CheckGoods(int goodsId, int num, string reason)
	{
		PlayerInfo player = PlayerInfo.Singleton;
		Gang gang = GameData.Singleton.GangContainer.GetGangById(goodsId);
		if (goodsId == 10001)
		{
			player.TotalDiamond += num;
		}
		else if (goodsId == 10003)
		{
			player.TotalGold += num;
		}
		else if (goodsId == 10004)
		{
			for (int i = 0; i < num; i++)
			{
				player.PurchaseVipSuc();
			}
		}
		else if (gang != null)
		{
			GameData.Singleton.GangContainer.PurchaseGang(gang);
		}
		else
		{
			PlayerPrefs.SetInt("Goods_" + goodsId, PlayerPrefs.GetInt("Goods_" + goodsId) + num);
		}
		KXDebug.Log("goods " + goodsId + " " + num + " : " + reason);
	}
}
