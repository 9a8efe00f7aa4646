// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class ResourceNameUtil
{
    public static string BuildPurchaseID(int purchaseUnitId) { return default(string); }
    public static string BuildResourceName(int id, ResourceCatelog catelog, ResourceDetail detail) { return default(string); }
    public static string BuildResourceName(int id, ResourceDetail detail) { return default(string); }
}
