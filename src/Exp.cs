// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Exp
{
    public static Exp Build(Exp.Type type) { return default(Exp); }
    public float ExpValue;
    public string Name;
    public int Qty;
    public enum Type { LARGE, MEDIUM, SMALL }
}
