// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class ArmorModel
{
    public int Id;
    public int Level;
    public int MaxLevel;
    public string Name;
}
