using System.Collections;
using CsvHelper;

/// <summary>
/// Goods id × Qty with its display name; Weight and Type (low/mid/vip) for the draw tables.
/// </summary>
public class RewardModel
{
	public int Id;
	public string Name;
	public int Qty;
	public int Weight;
	public string Type;

	public RewardModel(int id, int qty)
	{
		Id = id;
		Qty = qty;
		Name = KXMaterial.GetName(id);
	}

	public RewardModel(CsvRow r) : this(r.Int("GoodsId"), r.Int("Qty"))
	{
		Weight = r.Int("Weight");
		Type = r.Str("Type");
	}

	/// <summary>
	/// One of pool, chosen with chance Weight / total weight.
	/// </summary>
	public static RewardModel Pick(ArrayList pool)
	{
		int total = 0;
		foreach (RewardModel m in pool)
		{
			total += m.Weight;
		}
		int n = UnityEngine.Random.Range(0, total);
		foreach (RewardModel m in pool)
		{
			n -= m.Weight;
			if (n < 0)
			{
				return m;
			}
		}
		return pool[pool.Count - 1] as RewardModel;
	}
}
