// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class BasicBossBehaviors : ActorBehaivorProvider
{
    public BasicBossBehaviors() { }
    public static void AttackEnter(Actor ac, ActorBehavior last) { }
    public static void AttackLeave(Actor ac, ActorBehavior next) { }
    public static int AttackUpdate(Actor ac) { return default(int); }
    public static void DieEnter(Actor ac, ActorBehavior last) { }
    public static void DieLeave(Actor ac, ActorBehavior next) { }
    public static int DieUpdate(Actor ac) { return default(int); }
    public static void IdleEnter(Actor ac, ActorBehavior last) { }
    public static void IdleLeave(Actor ac, ActorBehavior next) { }
    public static int IdleUpdate(Actor ac) { return default(int); }
    public virtual bool InitializeFSM(ActorBehaviorFSM fsm) { return default(bool); }
    protected static float mRandomTime;
    protected static float mRandomTime2;
    public static void SpawnEnter(Actor ac, ActorBehavior last) { }
    public static void SpawnLeave(Actor ac, ActorBehavior next) { }
    public static int SpawnUpdate(Actor ac) { return default(int); }
    public static void TransFormEnter(Actor ac, ActorBehavior last) { }
    public static void TransFormLeave(Actor ac, ActorBehavior next) { }
    public static int TransFormUpdate(Actor ac) { return default(int); }
    public enum BasicBossBehaviorSwitchs { AndExhibition, AndHide, AsDieFirstStationaryAndAttack, AsStationaryAndAttack, Die, Walking }
}
