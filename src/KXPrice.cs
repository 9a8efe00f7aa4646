// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class KXPrice
{
    public static int LUCKY_DRAW_ONE { get; set; }
}
