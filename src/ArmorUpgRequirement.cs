using CsvHelper;

/// <summary>
/// Row n of Base-ArmorUp.csv: the experience needed to leave armor level n.
/// </summary>
public class ArmorUpgRequirement
{
	public float ExpRequired;

	public ArmorUpgRequirement(CsvRow r)
	{
		ExpRequired = r.Float("ExpRequired");
	}
}
