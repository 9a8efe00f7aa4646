// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class ActorBehaviorFSM
{
    public ActorBehaviorFSM(Actor owner) { }
    public int CurrentBehavior { get; set; }
    public void InitialAddBehavior(ActorBehavior behavior) { }
    public void Start(int behaviorId) { }
    public void Switch2(int behaviorId, bool force = true) { }
    public void UpdateBehaviors() { }
}
