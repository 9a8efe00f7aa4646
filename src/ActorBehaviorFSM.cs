using System.Collections.Generic;

/// <summary>
/// An actor's state machine over int ids.
/// </summary>
public class ActorBehaviorFSM
{
	private Actor mOwner;
	private Dictionary<int, ActorBehavior> mBehaviors = new Dictionary<int, ActorBehavior>();
	private ActorBehavior mCurrent;

	public ActorBehaviorFSM(Actor owner)
	{
		mOwner = owner;
	}

	public int CurrentBehavior
	{
		get { return mCurrent != null ? mCurrent.Id : -1; }
	}

	public void InitialAddBehavior(ActorBehavior behavior)
	{
		mBehaviors[behavior.Id] = behavior;
	}

	public void Start(int behaviorId)
	{
		mCurrent = null;
		Switch2(behaviorId);
	}

	/// <summary>
	/// Leaves the current behaviour and enters the new one. Without force, a switch to the current
	/// behaviour does nothing; with force it is left and entered again.
	/// </summary>
	public void Switch2(int behaviorId, bool force = true)
	{
		ActorBehavior next;
		if (!mBehaviors.TryGetValue(behaviorId, out next))
		{
			KXDebug.LogError(mOwner.name + ": no behaviour " + behaviorId);
			return;
		}
		if (!force && next == mCurrent)
		{
			return;
		}
		ActorBehavior last = mCurrent;
		if (last != null)
		{
			last.Leave(mOwner, next);
		}
		mCurrent = next;
		KXDebug.Log(mOwner.name + ": " + (last != null ? last.Name : "-") + " -> " + next.Name);
		next.Enter(mOwner, last);
	}

	public void UpdateBehaviors()
	{
		if (mCurrent == null)
		{
			return;
		}
		int id = mCurrent.Update(mOwner);
		if (id != mCurrent.Id)
		{
			Switch2(id);
		}
	}
}
