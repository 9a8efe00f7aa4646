/*
 * Registers this boss's state-machine behaviours and supplies its two movement states. While
 * moving, the boss drifts along world z toward a target and orders an attack each time a
 * scaled-time timer passes its threshold. The move-and-attack state reruns that movement update
 * each frame, then aims every emitter at the player's ship, pins it to its skeleton bone and ticks
 * it. The timer, threshold and target are static, so all instances share them.
 */
using System;
using UnityEngine;

public class BossBehaviors_90019 : BasicBossBehaviors
{
	/// <summary>
	/// Evaluated once, when the class is first used. Each attack order overwrites it with a new
	/// target, which is applied to the z position.
	/// </summary>
	private static float mTargetManeuverX = GameScene.Singleton.MaxViewX-1;
	public override bool InitializeFSM(ActorBehaviorFSM fsm)
	{
		fsm.InitialAddBehavior(new ActorBehavior((int)Boss.States.FSM_IDLE, IdleEnter, IdleUpdate, IdleLeave, null, "Idle"));
		fsm.InitialAddBehavior(new ActorBehavior((int)Boss.States.FSM_SPAWN, SpawnEnter, SpawnUpdate, SpawnLeave, null, "Spawn"));
		// FSM_MOVE and FSM_MOVE2 use the same line-move handlers.
		fsm.InitialAddBehavior(new ActorBehavior((int)Boss.States.FSM_MOVE, LineMoveEnter, LineMoveUpdate, LineMoveLeave, null, "Move"));
		fsm.InitialAddBehavior(new ActorBehavior((int)Boss.States.FSM_MOVE2, LineMoveEnter, LineMoveUpdate, LineMoveLeave, null, "Move2"));
		fsm.InitialAddBehavior(new ActorBehavior((int)Boss.States.FSM_ATTACK, AttackEnter, AttackUpdate, AttackLeave, null, "Attack"));
		fsm.InitialAddBehavior(new ActorBehavior((int)Boss.States.FSM_MOVE_ATTACK, LineMoveNAttackEnter, LineMoveNAttackUpdate, LineMoveNAttackLeave, null, "MoveNAttack"));
		
		fsm.InitialAddBehavior(new ActorBehavior((int)Boss.States.FSM_TRANSFORM, TransFormEnter, TransFormUpdate, TransFormLeave, null, "Transform"));
		fsm.InitialAddBehavior(new ActorBehavior((int)Boss.States.FSM_DIE, DieEnter, DieUpdate, DieLeave, null, "DIE"));
		return true;
	}
	public static void LineMoveEnter(Actor ac, ActorBehavior last)
	{
	}
	/// <summary>
	/// dt is game time scaled by the actor's own time scale. When the timer passes its threshold,
	/// the boss attacks and the threshold becomes AttackInterval. The new target is 1.5 to 4 units
	/// away, on the opposite side of z = 2.5. Example: at z = 3, Sign(0.5) = 1, so the target lies
	/// in [-4, -1.5], and the clamp below stops the boss at 0.
	/// </summary>
	public static int LineMoveUpdate(Actor ac)
	{		
		float dt = ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
		mRandomTime += dt;
		Boss boss = ac as Boss;
		
		if(mRandomTime>mRandomTime2)
		{
			boss.OrderAttack();
			mRandomTime = 0;
			mRandomTime2 = AttackInterval;
			mTargetManeuverX = UnityEngine.Random.Range(1.5f, 4.0f)*-Mathf.Sign(boss.transform.position.z-2.5f);
		}		
		
		// Outside battle the timer still runs and attacks can still be ordered, but the position
		// is left unchanged.
		if(!Game.Singleton.IsInCurrentState(GameState.States.Battle))
		{
			return (int)Boss.States.FSM_MOVE;
		}
			
		Vector3 topRightPoint = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		// Moves at most 1 world unit per second of scaled time.
		float wz = Mathf.MoveTowards(boss.transform.position.z, mTargetManeuverX, 1.0f*dt);
		// Z stays within 0 and 1.5 short of the screen-top point's z. X and y are kept.
		boss.transform.position = new Vector3(boss.transform.position.x, boss.transform.position.y, Mathf.Clamp(wz, 0, topRightPoint.z - 1.5f));
		return (int)Boss.States.FSM_MOVE;
	}
	public static void LineMoveLeave(Actor ac, ActorBehavior next)
	{
	}
	public static void LineMoveNAttackEnter(Actor ac, ActorBehavior last)
	{
	}
	/// <summary>
	/// The return value of LineMoveUpdate is ignored, so this state stays in move-attack.
	/// </summary>
	public static int LineMoveNAttackUpdate(Actor ac)
	{
		Boss boss = ac as Boss;
		float dt = ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
		LineMoveUpdate(ac);
		boss.IteraterEmiters(delegate(Emitter.EmitterParent be, Spine.Bone bone) 
		{
			// Needs mSuperMan to be set. Only the yaw of the boss-to-player direction is passed to
			// the emitter.
			Vector3 relPos = GameScene.Singleton.mSuperMan.transform.position - boss.transform.position;
			Quaternion rotation = Quaternion.LookRotation(relPos.normalized, Game.Up);
		    be.SetOrientation(rotation.eulerAngles.y);
			// The emitter's local position follows the bone's world coordinates, with z set to 0.
			be.transform.localPosition = new Vector3(bone.WorldX, bone.worldY, 0);
			// Emitters are ticked here with the same scaled dt as the movement.
			be.OnGameUpdate(dt);
		});
		
		
		return (int)Boss.States.FSM_MOVE_ATTACK;
	}
	public static void LineMoveNAttackLeave(Actor ac, ActorBehavior next)
	{
	}
}
