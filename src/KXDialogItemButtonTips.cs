// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class KXDialogItemButtonTips : KXUI
{
    public void SetStyle(KXDialogItemButtonTips.Style style) { }
    public enum Style { LUCKY_DRAW }
}
