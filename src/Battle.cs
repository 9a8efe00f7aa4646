// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Battle : MonoBehaviour
{
    public BattlePurchasePanel BattlePurchase;
    public static string LevelName;
    public static void SetLevelName(string levelName) { }
    public void ShowToast(string text) { }
}
