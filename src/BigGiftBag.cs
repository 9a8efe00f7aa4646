// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class BigGiftBag
{
    public void Buy() { }
    public string BuySucString;
    public int CanBuyCount;
    public static BigGiftBag GetGiftByProductId(int productId) { return default(BigGiftBag); }
    public bool IsFree;
    public int ProductId;
    public string ProductName;
}
