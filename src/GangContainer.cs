// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class GangContainer
{
    public ArrayList GangList;
    public int GetCurrentGangIndexById() { return default(int); }
    public int GetOwnMaxArmorId() { return default(int); }
    public bool IsByGangById(int gangId) { return default(bool); }
    public void PurchaseGang(Gang gang) { }
    public void SelectGang(Gang gang) { }
}
