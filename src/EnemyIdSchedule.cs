/// <summary>
/// Enemy of a tier from a round on: prefab id and parameter id.
/// </summary>
public class EnemyIdSchedule
{
	public int Id;
	public int DiffParam;
}
