/// <summary>
/// Endless round row: difficulty level and suggested combat power.
/// </summary>
public class EndlessCF
{
	public int DiffLevel;
	public float SuggestCF;
}
