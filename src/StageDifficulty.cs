/// <summary>
/// Stage difficulty; the numbers are those of the config tables (BossConfig.Diff is cast to it).
/// </summary>
public enum StageDifficulty
{
	EASY = 0,
	NORMAL = 1,
	HARD = 2
}
