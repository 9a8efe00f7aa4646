/*
 * Boss whose cabin skeleton turns to face the player's ship once the state machine reaches the
 * move state or beyond. The turn rate rises with the attack stage reported through
 * mAttackStateArgs.
 */
using UnityEngine;
using Spine;

public class Boss_90019 : Boss
{
	SkeletonAnimation mSkeletonAnimation;
	float mTurnSpeed = 1.0f;
	
    public override void OnGameInitialize()
    {
        mAnimator = new BossAnimator();
        mAnimator.Initialize(gameObject);
        mBehaviorFSM = new ActorBehaviorFSM(this);
        mBehaviorProvider = new BossBehaviors_90019();
        mBehaviorProvider.InitializeFSM(mBehaviorFSM);
        mBehaviorFSM.Start((int)States.FSM_IDLE);
    }
    public override void OnGameStart()
    {
		base.OnGameStart();
		
        BossAnimator ba = mAnimator as BossAnimator;
        for (int i = 0; i < ba.SpineAnims.Count; i++)
        {
			// The cabin is found by the name of its skeleton data asset, and only the first match
			// is kept.
			if(ba.SpineAnims[i].skeletonDataAsset.name == "Boss_TANKCabin SkeletonData")
			{
				mSkeletonAnimation = ba.SpineAnims[i];
				break;
			}				
        }
		if(mSkeletonAnimation == null)
		{
			KXDebug.LogError("找不到Boss_TANKCabin body!");
		}
		// Stage changes then update the turn speed used in OnGameUpdate.
		mAttackStateArgs += AttackStateChange;
    }
	
	
	
	public override void OnGameUpdate(float dt)
	{
		base.OnGameUpdate(dt);
		
		// Depends on the numeric order of Boss.States: every state numbered at or above FSM_MOVE
		// turns the cabin.
		if(BehaviorFSM.CurrentBehavior>=(int)Boss.States.FSM_MOVE
		   &&GameScene.Singleton.mSuperMan!=null)
		{
			Vector3 relPos = mSkeletonAnimation.transform.position - GameScene.Singleton.mSuperMan.transform.position;
			Quaternion rotation = Quaternion.LookRotation(relPos.normalized, Vector3.up);
            // Pitch is fixed at 90, so only the yaw follows the player.
            Quaternion target = Quaternion.Euler(new Vector3(90, rotation.eulerAngles.y, 0));
            // Example: at speed 1 and dt 0.016, the cabin covers about 1.6% of the remaining angle
            // this frame. Lerp clamps any factor above 1.
            mSkeletonAnimation.transform.rotation = Quaternion.Lerp(mSkeletonAnimation.transform.rotation, target, mTurnSpeed * dt);	
		}
		
	}
	
	void AttackStateChange(Boss boss, int index)
	{
		// Index 0 gives 1, index 1 gives 3 and index 2 gives 5.
		mTurnSpeed = 1+index*2;//三个阶段的转速
	}
}
