// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class SpecialEffect : MonoBehaviour
{
    public string AudioName;
    public void Initialize() { }
    public string PrefabName;
    public void SetTarget(GameObject target) { }
}
