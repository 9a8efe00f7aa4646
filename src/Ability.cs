// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Ability : BasicAbility
{
    public virtual void Cast() { }
    public int Level { get; set; }
    public void SetLevel(int level) { }
    public virtual void Stop() { }
}
