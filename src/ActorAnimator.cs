using UnityEngine;

/// <summary>
/// Plays an actor's Spine clips by state id. The hero's ids: 0 Idle, 2 Transform, 6 Attack, 7 Rage.
/// </summary>
public class ActorAnimator
{
	protected SkeletonAnimation mSpineAnim;
	protected int mCurrentState = -1;
	protected float mPlaybackSpeed = 1f;

	public SkeletonAnimation SpineAnim
	{
		get { return mSpineAnim; }
	}

	public virtual bool loop
	{
		get { return mSpineAnim.loop; }
		set { mSpineAnim.loop = value; }
	}

	/// <summary>
	/// Finds the skeleton on the object or below it. No state is playing yet, so the first switch
	/// to any state plays.
	/// </summary>
	public virtual void Initialize(GameObject chrObj)
	{
		mSpineAnim = chrObj.GetComponentInChildren<SkeletonAnimation>();
		mCurrentState = -1;
	}

	public virtual string GetAnimNameByState(int st)
	{
		switch (st)
		{
			case 2:
				return "Transform";
			case 6:
				return "Attack";
			case 7:
				return "Rage";
		}
		return "Idle";
	}

	/// <summary>
	/// Every clip loops but the one-shot transform.
	/// </summary>
	public virtual void SwitchAnimation(int st, float playbackSpeed = 1)
	{
		mCurrentState = st;
		mPlaybackSpeed = playbackSpeed;
		if (mSpineAnim == null)
		{
			return;
		}
		mSpineAnim.loop = st != 2;
		mSpineAnim.state.SetAnimation(0, GetAnimNameByState(st), mSpineAnim.loop);
		SyncGameSceneTimeScale();
	}

	public void SetPlaybackSpeed(float playbackSpeed)
	{
		mPlaybackSpeed = playbackSpeed;
		if (mSpineAnim != null)
		{
			mSpineAnim.timeScale = playbackSpeed;
		}
	}

	public virtual void SyncGameSceneTimeScale()
	{
		if (mSpineAnim != null)
		{
			mSpineAnim.timeScale = mPlaybackSpeed * GameScene.Singleton.GameTimeScale;
		}
	}
}
