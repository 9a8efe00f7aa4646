// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class KXArmorListItem : KXUI
{
    public bool IsAttack { get; set; }
    public bool IsSelect { get; set; }
    public void SetData(SuperManModel model) { }
}
