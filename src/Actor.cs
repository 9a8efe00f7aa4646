// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Actor : MonoBehaviour
{
    public ActorAnimator ActorAnimator_ { get; set; }
    public void AddAbility(BasicAbility ability) { }
    public ActorBehaviorFSM BehaviorFSM { get; set; }
    public virtual void Createlifebg() { }
    public virtual void Destroy() { }
    public virtual void Die() { }
    public string DieEffect;
    public Actor.ForceType Force { get; set; }
    public virtual Actor.ActorType GetActorType() { return default(Actor.ActorType); }
    public float HP { get; set; }
    public void InitialAddEmiter(EmitterParent emitter) { }
    public bool Invincible { get; set; }
    public bool IsAlive { get; set; }
    public bool IsDead { get; set; }
    public void ItemsDropped() { }
    protected Dictionary<Type, BasicAbility> mAbilityMap;
    protected ActorAnimator mAnimator;
    public float MaxHP { get; set; }
    protected int mBehavior2Switch;
    protected ActorBehaviorFSM mBehaviorFSM;
    protected ActorBehaivorProvider mBehaviorProvider;
    protected Dictionary<Type, Buff> mBuffMap;
    protected List<EmitterParent> mEmitters;
    protected SecureFloat mHP;
    protected Lifebar mLifebar;
    protected float mNextBehaviorTimedout;
    protected float mPathBehaviorTimedout;
    protected float mRegenHPDT;
    protected float mTwinkleTimer;
    public virtual void OnGameInitialize() { }
    public virtual void OnGameStart() { }
    public virtual void OnGameUpdate(float dt) { }
    public virtual void OnHit(double damage) { }
    public virtual void OnNodeNotify(NPPath.Pt pt) { }
    public virtual void OnPathEnd(GameObject g) { }
    public virtual void OrderAttack() { }
    public List<EventDelegate> PathEnd;
    public float RegenHP;
    public float SelfTimeScale { get; set; }
    public void SetActorTarget(Actor target) { }
    public virtual void SetHP(float hp) { }
    public void SetMaxHP(float maxHP) { }
    public bool Towards2Target;
    public void TowardsToTarget() { }
    public float TwinkleTime;
    public enum ActorType { Boss }
    public enum Behaviors { Idle, Survival, Translate, Walking }
    public enum ForceType {  }
}
