using UnityEngine;

/// <summary>
/// A dropped item: it flies to the hero and is picked up when it reaches it (falling off the
/// screen when there is no hero). The power-up 20007 raises the hero's attack state by one, up to
/// attack4 (rage).
/// </summary>
public class Item : MonoBehaviour
{
	public int ItemId = 20007;
	public float Speed = 5f;
	private bool mStarted;

	public void Initialize()
	{
		mStarted = true;
	}

	void Update()
	{
		if (!mStarted)
		{
			return;
		}
		float dt = GameScene.Singleton.TimeDelta;
		SuperMan sm = GameScene.Singleton.mSuperMan;
		if (sm == null || sm.IsDead)
		{
			transform.position += Vector3.back * Speed * dt;
			if (GameScene.Singleton.invisible(transform.position))
			{
				Destroy(gameObject);
			}
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, sm.transform.position, Speed * dt);
		if (Vector3.Distance(transform.position, sm.transform.position) < 0.5f)
		{
			if (ItemId == 20007)
			{
				sm.attackState = (SuperMan.AttackState)Mathf.Min((int)sm.attackState + 1, (int)SuperMan.AttackState.attack4);
			}
			KXDebug.Log("item " + ItemId + " picked up, hero " + sm.attackState);
			mStarted = false;
			Destroy(gameObject);
		}
	}
}
