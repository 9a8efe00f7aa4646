/// <summary>
/// A boss's escorts: the enemy id (0 = none) and the seconds between two escorts.
/// </summary>
public class TimingSpawnAircraftSchedule
{
	public int Enemy1SpawnId;
	public float SpawnInterval = 10f;
}
