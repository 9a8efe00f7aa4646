/// <summary>
/// Endless crew row of a round and wave. SpawnPoint holds GameScene.SpawnPoint numbers; Formation 0 = none.
/// </summary>
public class NewCrewSchedule
{
	public Aircraft.Tiers Tier;
	public string PathName;
	public int SpawnPoint;
	public float Speed;
	public int CrewQty;
	public float OffsetZ;
	public int Formation;
}
