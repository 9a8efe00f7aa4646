using System.Collections;
using CsvHelper;

/// <summary>
/// Gift-code gifts (GiftCode.csv: GiftId, GoodsId, Qty, one row per goods).
/// </summary>
public class GiftCodeContainer
{
	public string RewardTips;
	private ArrayList mRows;

	public GiftCodeContainer(ArrayList rows)
	{
		mRows = rows;
	}

	/// <summary>
	/// Grants the gift's goods and sets RewardTips; false for a gift id the table does not have.
	/// </summary>
	public bool IsExist(int giftId)
	{
		bool found = false;
		RewardTips = "[ffff00]兑换成功！[ffffff]";
		foreach (CsvRow r in mRows)
		{
			if (r.Int("GiftId") == giftId)
			{
				RewardModel m = new RewardModel(r.Int("GoodsId"), r.Int("Qty"));
				GameData.Singleton.MaterialPackage.CheckGoods(m, null);
				RewardTips += "\n" + m.Name + " x" + m.Qty;
				found = true;
			}
		}
		return found;
	}
}
