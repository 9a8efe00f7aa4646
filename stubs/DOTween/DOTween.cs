// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) { return default(Tweener); }
    }
    public abstract class Tween
    {
    }
    public abstract class Tweener : DG.Tweening.Tween
    {
    }
}
