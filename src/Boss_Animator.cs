// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Boss_Animator
{
    public enum AniType { Attack, Boss_Die, Boss_Idle, Boss_Walk }
}
