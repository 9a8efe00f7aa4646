// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
using Spine;
public class EnemyAbility : Ability
{
    public EnemyAbility(Boss owner, string bulletName) { }
    public void ReconstructCrews(int bossId) { }
    public void SetBone(Bone bone) { }
    public void SetCastingTime(float t) { }
}
