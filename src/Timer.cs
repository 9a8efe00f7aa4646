// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Timer
{
    public void SetSchedule(float delay, Action<Schedule> callback) { }
    public static Timer Singleton { get; set; }
}
