// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class ActorBehavior
{
    public ActorBehavior(int id, Action<Actor, ActorBehavior> enter, Func<Actor, int> update, Action<Actor, ActorBehavior> leave, object unknown, string name) { }
}
