/// <summary>
/// A timed effect on an actor, ticked by its owner every frame.
/// </summary>
public class Buff
{
	public virtual void OnGameUpdate(float dt)
	{
	}
}
