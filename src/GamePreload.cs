// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class GamePreload
{
    public void AddLoadTask(string name, AssetsManager.ResType type) { }
    public GameObject FetchPreloadedItem(string name, AssetsManager.ResType type, bool activate) { return default(GameObject); }
    public void Reset() { }
}
