// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class UIParams
{
    public UIParams(int id, UICallbackStatus status, object param) { }
}
