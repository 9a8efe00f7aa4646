// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Aircraft : Actor
{
    public Aircraft() { }
    public Dictionary<string, object> value;
    public enum States { FSM_ATTACK, FSM_DIE, FSM_IDLE, FSM_MOVE, FSM_MOVE2, FSM_MOVE_ATTACK, FSM_SPAWN, FSM_TRANSFORM }
    public enum Tiers { Boss }
}
