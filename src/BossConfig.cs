using System;
using CsvHelper;

/// <summary>
/// A boss-mode stage (BossConfig.csv); Diff is a StageDifficulty, written by name in the table.
/// </summary>
public class BossConfig
{
	public int BossId;
	public int Diff;
	public int StageDiffLv;
	public float SuggestCF;
	public string Background;

	public BossConfig(CsvRow r)
	{
		BossId = r.Int("BossId");
		Diff = (int)(StageDifficulty)Enum.Parse(typeof(StageDifficulty), r.Str("Diff"));
		StageDiffLv = r.Int("StageDiffLv");
		SuggestCF = r.Float("SuggestCF");
		Background = r.Str("Background");
	}
}
