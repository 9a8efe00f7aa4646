// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Lifebar : MonoBehaviour
{
    public Lifebar() { }
    public UISprite Background;
    public virtual bool ChangeColor() { return default(bool); }
    public Color[] colors;
    public UISprite Foreground;
    protected int mIndex;
    public virtual void OnGameInitialize() { }
    public void SetMaxIndex(int index) { }
    public virtual void SetValue(float value) { }
}
