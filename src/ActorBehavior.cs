using System;

/// <summary>
/// One state of an actor's FSM: enter(actor, last), update(actor) returning the id to run next
/// (its own id stays), leave(actor, next).
/// </summary>
public class ActorBehavior
{
	public int Id;
	public string Name;
	public Action<Actor, ActorBehavior> Enter;
	public Func<Actor, int> Update;
	public Action<Actor, ActorBehavior> Leave;

	public ActorBehavior(int id, Action<Actor, ActorBehavior> enter, Func<Actor, int> update, Action<Actor, ActorBehavior> leave, object userData, string name)
	{
		Id = id;
		Enter = enter;
		Update = update;
		Leave = leave;
		Name = name;
	}
}
