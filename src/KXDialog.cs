// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class KXDialog : KXUI
{
    public GameObject CurrentChild;
    public object Params;
    public enum State { REFRESH_UI }
    public enum Style { ABOUT, BUTTON_TIPS, CHOICE_EXP, UPGRADE_SKILL }
}
