using UnityEngine;

/// <summary>
/// Waypoint path view: its children, in order, are the points, each with a Pt. The spawner places an
/// instance at the aircraft's spawn position and moves the aircraft along the points every frame.
/// </summary>
public class NPPath : MonoBehaviour
{
	public class Pt : MonoBehaviour
	{
		public float BehaviorDuration;
	}

	public float Speed = 3f;
	private Actor mActor;
	private float mSpeed;
	private int mNext;

	public void Attach(Actor actor, float speedMultiplier)
	{
		mActor = actor;
		mSpeed = Speed * speedMultiplier;
		mNext = 0;
	}

	/// <summary>
	/// Moves the aircraft dt further, calling OnNodeNotify at each point reached and OnPathEnd at the
	/// last one. False once the path is done.
	/// </summary>
	public bool Follow(float dt)
	{
		float step = mSpeed * dt;
		while (mNext < transform.childCount)
		{
			Transform pt = transform.GetChild(mNext);
			Vector3 pos = mActor.transform.position;
			float d = Vector3.Distance(pos, pt.position);
			if (d > step)
			{
				mActor.transform.position = Vector3.MoveTowards(pos, pt.position, step);
				return true;
			}
			mActor.transform.position = pt.position;
			step -= d;
			mNext++;
			mActor.OnNodeNotify(pt.GetComponent<Pt>());
		}
		mActor.OnPathEnd(gameObject);
		return false;
	}
}
