/// <summary>
/// An item a stage's enemies may drop: item id and drop chance (0..1).
/// </summary>
public class WaveItemInfo
{
	public int stageID;
	public int ItemId;
	public float Rate;
}
