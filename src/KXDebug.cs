// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class KXDebug
{
    public static void Log(object message) { }
    public static void LogError(object message) { }
}
