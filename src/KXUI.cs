// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class KXUI : MonoBehaviour
{
    public KXUI() { }
    public static GameObject BuildAndAddChild(GameObject parent, string prefabName) { return default(GameObject); }
    protected virtual void Hide() { }
    protected float HideV3X;
    public KXUI.KXUIDelegate KXUIdelegate;
    protected void ResetTweenAnimAndPlay(UITweener ut) { }
    protected void SetGOActive(GameObject go, bool active) { }
    protected virtual void Show() { }
    protected float ShowV3X;
    protected Transform thisTransform;
    protected virtual void UIAwake() { }
    protected virtual void UIStart() { }
    protected virtual void UIUpdate() { }
    protected bool UpdateEnable { get; set; }
    public delegate void KXUIDelegate(object o);
}
