/// <summary>
/// Sprite and prefab names: (1001, SUPERMAN, FRONT) "SuperMan_1001_Front", (2001, PET, FRONT) "Pet_2001_Front",
/// (20007, ITEM, PREFAB) "Item_20007", skill icon (3001, ICON) "Skill_3001_Icon", currency icon "icon_10001".
/// </summary>
public class ResourceNameUtil
{
	private static string[] mCatelogs = { "Item", "Pet", "SuperMan", "Skill" };
	private static string[] mDetails = { "_Front", "_Icon", "" };

	public static string BuildResourceName(int id, ResourceCatelog catelog, ResourceDetail detail)
	{
		return mCatelogs[(int)catelog] + "_" + id + mDetails[(int)detail];
	}

	public static string BuildResourceName(int id, ResourceDetail detail)
	{
		return BuildResourceName(id, ResourceCatelog.SKILL, detail);
	}

	public static string BuildPurchaseID(int purchaseUnitId)
	{
		return "icon_" + purchaseUnitId;
	}
}
