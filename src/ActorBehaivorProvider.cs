/// <summary>
/// Registers a kind of actor's behaviours in its FSM.
/// </summary>
public class ActorBehaivorProvider
{
	protected ActorBehaivorProvider()
	{
	}

	public virtual bool InitializeFSM(ActorBehaviorFSM fsm)
	{
		return false;
	}

	public virtual void Reset()
	{
	}
}
