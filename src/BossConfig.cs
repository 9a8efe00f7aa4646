// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class BossConfig
{
    public string Background;
    public int BossId;
    public int Diff;
    public int StageDiffLv;
    public float SuggestCF;
}
