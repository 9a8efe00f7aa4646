using CsvHelper;

public class KXMaterial
{
	/// <summary>
	/// Display name of a goods id from Goods.csv (currencies, cards, items, fighters); the id itself when unknown.
	/// </summary>
	public static string GetName(int materialId)
	{
		CsvRow r = CsvMgr.GetInstance().Find("Goods.csv", materialId);
		return r != null ? r.Str("Name") : materialId.ToString();
	}
}
