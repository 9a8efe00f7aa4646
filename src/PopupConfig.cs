// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class PopupConfig
{
    public int ClickRect;
    public int CloseStyle;
    public bool Enabled;
    public bool IsFinger;
    public List<int> PackageList;
    public int PopSequence;
    public int PopType;
    public enum ClickArea { Big, Nomal }
    public enum PopupType { StageADPack, VIPCard, VipPack }
}
