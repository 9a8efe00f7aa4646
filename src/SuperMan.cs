using System;
using System.Collections.Generic;
using UnityEngine;
using Emitter;

/// <summary>
/// The hero, driven by BasicSuperManBehaviors (started in SPAWN). It attacks once the battle
/// runs (IDLE -> ATTACK), moves while the pointer is down (ATTACK <-> MOVE_ATTACK, in rage
/// RAGE_ATTACK <-> RAGE_MOVE_ATTACK), applies the switches others queue (SetBehavior2Switch) and
/// dies at 0 HP. Power-ups raise attackState.
/// </summary>
public class SuperMan : Actor
{
	public enum AttackState
	{
		attack1,
		attack2,
		attack3,
		attack4
	}

	public AttackState mAttackState;
	public List<Actor> Pet = new List<Actor>();
	public Vector3 PetPoint1;
	public Vector3 PetPoint2;
	public GameObject PowerMax_Effect;
	public float RageDurationTime = 8f;
	public float MoveSpeed = 1f;
	public int BombNum;
	public int ShieldNum;

	public AttackState attackState
	{
		get { return mAttackState; }
		set { mAttackState = value; }
	}

	public override ForceType Force
	{
		get { return ForceType.Player; }
	}

	public override void OnGameInitialize()
	{
		base.OnGameInitialize();
		mAnimator = new AircraftAnimator();
		mAnimator.Initialize(gameObject);
		mBehaviorFSM = new ActorBehaviorFSM(this);
		mBehaviorProvider = new BasicSuperManBehaviors();
		mBehaviorProvider.InitializeFSM(mBehaviorFSM);
		mBehaviorFSM.Start(BasicSuperManBehaviors.SPAWN);
	}

	public override void OnGameUpdate(float dt)
	{
		if (mBehavior2Switch >= 0)
		{
			mBehaviorFSM.Switch2(mBehavior2Switch);
			mBehavior2Switch = -1;
		}
		int current = mBehaviorFSM.CurrentBehavior;
		if (current == BasicSuperManBehaviors.IDLE && Game.Singleton.IsInCurrentState(GameState.States.Battle))
		{
			mBehaviorFSM.Switch2(BasicSuperManBehaviors.ATTACK);
		}
		else if (current == BasicSuperManBehaviors.ATTACK && RawInput.IsPressing())
		{
			mBehaviorFSM.Switch2(BasicSuperManBehaviors.MOVE_ATTACK);
		}
		else if (current == BasicSuperManBehaviors.MOVE_ATTACK && !RawInput.IsPressing())
		{
			mBehaviorFSM.Switch2(BasicSuperManBehaviors.ATTACK);
		}
		else if (current == BasicSuperManBehaviors.RAGE_ATTACK && RawInput.IsPressing())
		{
			mBehaviorFSM.Switch2(BasicSuperManBehaviors.RAGE_MOVE_ATTACK);
		}
		else if (current == BasicSuperManBehaviors.RAGE_MOVE_ATTACK && !RawInput.IsPressing())
		{
			mBehaviorFSM.Switch2(BasicSuperManBehaviors.RAGE_ATTACK);
		}
		mBehaviorFSM.UpdateBehaviors();
		mAnimator.SyncGameSceneTimeScale();
	}

	public void SetBehavior2Switch(int behavior)
	{
		mBehavior2Switch = behavior;
	}

	public void IteraterEmiters(Action<EmitterParent> act)
	{
		for (int i = 0; i < mEmitters.Count; i++)
		{
			act(mEmitters[i]);
		}
	}

	public void AddMultipleScore(float multiple)
	{
		KXDebug.Log("score multiple +" + multiple);
	}

	/// <summary>
	/// The hero stays on the field, dead, until the battle ends.
	/// </summary>
	public override void Die()
	{
		IsDead = true;
		mBehaviorFSM.Switch2(BasicSuperManBehaviors.DIE);
	}
}
