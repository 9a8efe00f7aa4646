// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class RawInput
{
    public static bool IsPressed() { return default(bool); }
    public static bool IsPressing() { return default(bool); }
}
