/*
 * Builds gift bags from GiftBag.csv rows, turning the Goods cell into RewardModel entries, finds
 * one by product id in the loaded table, and grants its contents on Buy. The number still buyable
 * combines the table's CanBuyCount with a PlayerPrefs tally that Buy raises only for limited bags.
 */
using System;
using System.Collections;
using CsvHelper;
using UnityEngine;

/// <summary>
/// A gift bag (GiftBag.csv): Contents are goods id × qty ("10003*5000;30302*3"), CanBuyCount -1 = unlimited,
/// else what is left of the limit (PlayerPrefs BagBought_&lt;id&gt; counts the bought ones).
/// </summary>
public class BigGiftBag
{
	public int ProductId;
	public string ProductName;
	public float Price;
	public bool IsFree;
	public string BuySucString;
	public ArrayList Contents = new ArrayList();
	private int mLimit;

	public BigGiftBag(CsvRow r)
	{
		ProductId = r.Int("ProductId");
		ProductName = r.Str("ProductName");
		Price = r.Float("Price");
		IsFree = r.Bool("IsFree");
		mLimit = r.Int("CanBuyCount");
		BuySucString = r.Str("BuySucString");
		foreach (string goods in r.Str("Goods").Split(';'))
		{
			// An empty segment, such as the one after a trailing ';', is skipped, so "10003*5000;"
			// gives one reward.
			if (goods != string.Empty)
			{
				string[] g = goods.Split('*');
				Contents.Add(new RewardModel(int.Parse(g[0]), int.Parse(g[1])));
			}
		}
	}

	public int CanBuyCount
	{
		// With CanBuyCount 3 and 1 bought, 2 are left; Max keeps the result at 0 once the tally
		// passes the limit.
		get { return mLimit < 0 ? -1 : Math.Max(0, mLimit - PlayerPrefs.GetInt("BagBought_" + ProductId)); }
	}

	public static BigGiftBag GetGiftByProductId(int productId)
	{
		foreach (BigGiftBag b in CsvMgr.GetInstance().CsvParserCollection["GiftBag.csv"] as ArrayList)
		{
			if (b.ProductId == productId)
			{
				return b;
			}
		}
		return null;
	}

	public void Buy()
	{
		foreach (RewardModel m in Contents)
		{
			GameData.Singleton.MaterialPackage.CheckGoods(m.Id, m.Qty, "礼包 " + ProductName);
		}
		// A limit of 0 or -1 leaves the tally untouched.
		if (mLimit > 0)
		{
			PlayerPrefs.SetInt("BagBought_" + ProductId, PlayerPrefs.GetInt("BagBought_" + ProductId) + 1);
		}
	}
}
