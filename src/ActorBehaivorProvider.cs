// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class ActorBehaivorProvider
{
    protected ActorBehaivorProvider() { }
    public virtual bool InitializeFSM(ActorBehaviorFSM fsm) { return default(bool); }
    public virtual void Reset() { }
}
