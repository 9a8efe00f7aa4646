using UnityEngine;
using Emitter;

/// <summary>
/// The standard boss FSM. Entry along the path (invincible), then walking; an attack order is
/// played every mRandomTime2 seconds of walking; the order switches to a stationary or a moving
/// attack and back to walking (first phase) or hiding (later phases, invincible); a phase change
/// transforms; death queues the explosions and shakes until the big blast destroys the boss.
/// </summary>
public class BasicBossBehaviors : ActorBehaivorProvider
{
	// Ids shared with Actor.Behaviors and Aircraft.States.
	public enum BasicBossBehaviorSwitchs
	{
		Walking = 3,
		AndHide = 4,
		AsStationaryAndAttack = 5,
		AndExhibition = 6,
		AsDieFirstStationaryAndAttack = 7,
		Die = 7
	}

	private const float FirstAttackDelay = 2f;
	protected const float AttackInterval = 1.5f;

	protected static float mRandomTime;
	// Delay before the first attack order, then the pause between orders.
	protected static float mRandomTime2 = FirstAttackDelay;
	private static float mSwayX = 3f;

	public override bool InitializeFSM(ActorBehaviorFSM fsm)
	{
		fsm.InitialAddBehavior(new ActorBehavior((int)Actor.Behaviors.Survival, SpawnEnter, SpawnUpdate, SpawnLeave, null, "Spawn"));
		fsm.InitialAddBehavior(new ActorBehavior((int)Actor.Behaviors.Translate, TransFormEnter, TransFormUpdate, TransFormLeave, null, "Transform"));
		fsm.InitialAddBehavior(new ActorBehavior((int)BasicBossBehaviorSwitchs.Walking, IdleEnter, IdleUpdate, IdleLeave, null, "Walking"));
		fsm.InitialAddBehavior(new ActorBehavior((int)BasicBossBehaviorSwitchs.AndHide, HideEnter, IdleUpdate, HideLeave, null, "Hide"));
		fsm.InitialAddBehavior(new ActorBehavior((int)BasicBossBehaviorSwitchs.AsStationaryAndAttack, AttackEnter, AttackUpdate, AttackLeave, null, "Attack"));
		fsm.InitialAddBehavior(new ActorBehavior((int)BasicBossBehaviorSwitchs.AndExhibition, AttackEnter, ExhibitionUpdate, AttackLeave, null, "MoveNAttack"));
		fsm.InitialAddBehavior(new ActorBehavior((int)BasicBossBehaviorSwitchs.Die, DieEnter, DieUpdate, DieLeave, null, "Die"));
		return true;
	}

	private static float DeltaTime(Actor ac)
	{
		return ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
	}

	public static void SpawnEnter(Actor ac, ActorBehavior last)
	{
		mRandomTime = 0;
		mRandomTime2 = FirstAttackDelay;
		ac.Invincible = true;
		(ac as Boss).CreateArriveEffect();
		// The entry ends where the path does.
		ac.PathEnd.Add(new EventDelegate(delegate
		{
			if (ac.BehaviorFSM.CurrentBehavior == (int)Actor.Behaviors.Survival)
			{
				ac.BehaviorFSM.Switch2((int)BasicBossBehaviorSwitchs.Walking);
			}
		}));
	}

	public static int SpawnUpdate(Actor ac)
	{
		return ac.BehaviorFSM.CurrentBehavior;
	}

	public static void SpawnLeave(Actor ac, ActorBehavior next)
	{
		ac.Invincible = false;
	}

	public static void IdleEnter(Actor ac, ActorBehavior last)
	{
		ac.ActorAnimator_.SwitchAnimation((int)Boss_Animator.AniType.Boss_Idle);
	}

	public static int IdleUpdate(Actor ac)
	{
		mRandomTime += DeltaTime(ac);
		if (mRandomTime > mRandomTime2)
		{
			mRandomTime = 0;
			mRandomTime2 = AttackInterval;
			ac.OrderAttack();
		}
		return ac.BehaviorFSM.CurrentBehavior;
	}

	public static void IdleLeave(Actor ac, ActorBehavior next)
	{
	}

	public static void HideEnter(Actor ac, ActorBehavior last)
	{
		ac.Invincible = true;
		IdleEnter(ac, last);
	}

	public static void HideLeave(Actor ac, ActorBehavior next)
	{
		ac.Invincible = false;
	}

	public static void AttackEnter(Actor ac, ActorBehavior last)
	{
	}

	/// <summary>
	/// Fires the emitters of the running order.
	/// </summary>
	public static int AttackUpdate(Actor ac)
	{
		float dt = DeltaTime(ac);
		(ac as Boss).IteraterEmiters(delegate(EmitterParent be, Spine.Bone bone)
		{
			be.OnGameUpdate(dt);
		});
		return ac.BehaviorFSM.CurrentBehavior;
	}

	public static void AttackLeave(Actor ac, ActorBehavior next)
	{
	}

	/// <summary>
	/// Moving attack: sways between -3 and 3 on x at 1.5 units/s while firing.
	/// </summary>
	public static int ExhibitionUpdate(Actor ac)
	{
		Vector3 p = ac.transform.position;
		if (Mathf.Abs(p.x - mSwayX) < 0.01f)
		{
			mSwayX = -mSwayX;
		}
		ac.transform.position = new Vector3(Mathf.MoveTowards(p.x, mSwayX, 1.5f * DeltaTime(ac)), p.y, p.z);
		return AttackUpdate(ac);
	}

	public static void TransFormEnter(Actor ac, ActorBehavior last)
	{
		// The move state's order timer starts over with the new phase.
		mRandomTime = 0;
		ac.ActorAnimator_.SwitchAnimation((int)Boss_Animator.AniType.Boss_Idle);
	}

	/// <summary>
	/// Holds until Boss plays the new phase's first order.
	/// </summary>
	public static int TransFormUpdate(Actor ac)
	{
		return ac.BehaviorFSM.CurrentBehavior;
	}

	public static void TransFormLeave(Actor ac, ActorBehavior next)
	{
	}

	public static void DieEnter(Actor ac, ActorBehavior last)
	{
		Boss boss = ac as Boss;
		boss.IsDead = true;
		boss.Invincible = true;
		boss.value["PopLocking"] = true;
		boss.ActorAnimator_.SwitchAnimation((int)Boss_Animator.AniType.Boss_Die);
		for (int i = 0; i < 5; i++)
		{
			Vector3 offset = new Vector3(Random.Range(-2f, 2f), 0, Random.Range(-1.5f, 1.5f));
			boss.SetExplodeSchedule(boss.NormalDieEffect, boss.transform.position + offset, 0.3f * (i + 1), i == 0);
		}
	}

	public static int DieUpdate(Actor ac)
	{
		Boss boss = ac as Boss;
		float dt = DeltaTime(ac);
		boss.UpdateExplodeEffect(dt);
		boss.UpdateShake(dt);
		return ac.BehaviorFSM.CurrentBehavior;
	}

	public static void DieLeave(Actor ac, ActorBehavior next)
	{
	}
}
