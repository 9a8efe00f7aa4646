// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class SuperMan : Actor
{
    public void AddMultipleScore(float multiple) { }
    public SuperMan.AttackState attackState { get; set; }
    public int BombNum;
    public void IteraterEmiters(Action<EmitterParent> act) { }
    public SuperMan.AttackState mAttackState;
    public float MoveSpeed;
    public List<Actor> Pet;
    public Vector3 PetPoint1;
    public Vector3 PetPoint2;
    public GameObject PowerMax_Effect;
    public float RageDurationTime;
    public void SetBehavior2Switch(int behavior) { }
    public int ShieldNum;
    public enum AttackState { attack3, attack4 }
}
