// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class SoundEffectManager
{
    public void EndSoundEffect(string name) { }
    public void PlaySoundEffect(string name) { }
    public static SoundEffectManager Singleton { get; set; }
}
