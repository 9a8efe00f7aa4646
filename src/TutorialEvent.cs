// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class TutorialEvent
{
    public bool mClickWithoutUI;
    public TutorialEvent.InputBlock mInputBlockFlag;
    public enum InputBlock { ExceptSuperMan }
}
