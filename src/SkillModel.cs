/*
 * A skill built from one CSV row, which is passed unchanged to GangPart's constructor.
 */
using CsvHelper;

public class SkillModel : GangPart
{
	public SkillModel(CsvRow r) : base(r)
	{
	}
}
