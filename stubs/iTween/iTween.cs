// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class iTween : MonoBehaviour
{
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { }
}
