// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Misc
{
    public static bool FlagAnd(int flags, int mask) { return default(bool); }
}
