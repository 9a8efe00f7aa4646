/// <summary>
/// Something an actor does over time, ticked by its owner every frame.
/// </summary>
public class BasicAbility
{
	protected Actor.ForceType mForce;

	public void SetForce(Actor.ForceType force)
	{
		mForce = force;
	}

	public virtual void OnGameUpdate(float dt)
	{
	}
}
