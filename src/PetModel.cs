/*
 * A pet built from one CSV row, which is passed unchanged to GangPart's constructor.
 */
using CsvHelper;

public class PetModel : GangPart
{
	public PetModel(CsvRow r) : base(r)
	{
	}
}
