// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class AssetsManager
{
    public void DestroyGameObject(GameObject go, AssetsManager.ResType type, string name, float delay, int unknown) { }
    public GameObject LoadGameObjectByResType(string name, string path, AssetsManager.ResType type, bool instantiate, bool unknown = true) { return default(GameObject); }
    public GameObject LoadObjectFromPath(string name, string path, bool instantiate) { return default(GameObject); }
    public static string RestType2PathName(AssetsManager.ResType type) { return default(string); }
    public static AssetsManager Singleton { get; set; }
    public enum ResType { Aircraft, Boss, Effect, Item, UIObject }
}
