/*
 * Reads one stage's id, difficulty and background from a CSV row; Enum.Parse throws unless
 * SDifficulty holds a member name such as HARD or a number.
 */
using System;
using CsvHelper;

public class StageInfo
{
	public int StageID;
	public StageDifficulty SDifficulty;
	public string StageBg;

	public StageInfo(CsvRow r)
	{
		StageID = r.Int("StageID");
		SDifficulty = (StageDifficulty)Enum.Parse(typeof(StageDifficulty), r.Str("SDifficulty"));
		StageBg = r.Str("StageBg");
	}
}
