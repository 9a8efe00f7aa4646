// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class WordFilter : MonoBehaviour
{
    public bool filter(string input, out string output, int unknown1, bool unknown2, bool unknown3, string replacement) { output = input; return default(bool); }
    public string[] s_filters;
}
