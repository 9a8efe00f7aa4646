/*
 * Passes a CSV row unchanged to the GangPart constructor and adds no members of its own.
 */
using CsvHelper;

public class ArmorModel : GangPart
{
	public ArmorModel(CsvRow r) : base(r)
	{
	}
}
