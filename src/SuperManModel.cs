/*
 * Adds nothing to GangPart; the CSV row goes straight to its constructor.
 */
using CsvHelper;

public class SuperManModel : GangPart
{
	public SuperManModel(CsvRow r) : base(r)
	{
	}
}
