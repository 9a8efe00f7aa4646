// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class DateUtil
{
    public static int DateDiffOfHour(DateTime a, DateTime b) { return default(int); }
    public static int DateDiffOfSecond(DateTime a, DateTime b) { return default(int); }
    public static DateTime GetTime(string s) { return default(DateTime); }
    public static string TransTimeSecondIntToString(int seconds) { return default(string); }
}
