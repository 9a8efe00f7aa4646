// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class KXTutorial
{
    public TutorialEvent CurEvent { get; set; }
    public bool HasEvent { get; set; }
    public bool IsEventFinished(int eventId, bool unknown = false) { return default(bool); }
    public bool IsInputBlocked { get; set; }
    public static KXTutorial Singleton { get; set; }
}
