// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class KXGiftbagitem : KXUI
{
    public BigGiftBag GiftData { get; set; }
    public UISprite ItemSprite;
    public UILabel ItemText;
    public UISprite QtySprite;
    public void SetBigGiftBag(BigGiftBag b) { }
    public void SetBigGiftSprite(BigGiftBag b, int style) { }
}
