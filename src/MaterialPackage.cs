// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class MaterialPackage
{
    public void CheckGoods(RewardModel reward, object unknown) { }
    public void CheckGoods(int goodsId, int num, string reason) { }
}
