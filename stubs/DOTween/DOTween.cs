// Stand-in for the DOTween tweening library (DG.Tweening), written from its callers in this project.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        // Advances by dt; true when finished.
        internal abstract bool Step(float dt);
    }

    public abstract class Tweener : Tween
    {
    }

    public static class ShortcutExtensions
    {
        // Moves localPosition.y linearly to endValue over duration, on the frame loop.
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            // The returned tweener has no SetEase, Pause or Kill in this stub, unlike DOTween,
            // where tweeners take these through its extension methods.
            LocalMoveY t = new LocalMoveY(target, endValue, duration, snapping);
            TweenRunner.Add(t);
            return t;
        }
    }

    internal class LocalMoveY : Tweener
    {
        private Transform mTarget;
        private float mFrom;
        private float mTo;
        private float mDuration;
        private float mTime;
        private bool mSnapping;

        public LocalMoveY(Transform target, float to, float duration, bool snapping)
        {
            mTarget = target;
            mFrom = target.localPosition.y;
            mTo = to;
            mDuration = duration;
            mSnapping = snapping;
        }

        internal override bool Step(float dt)
        {
            if (mTarget == null)
            {
                return true;
            }
            mTime += dt;
            float f = mDuration > 0f ? Mathf.Clamp(mTime / mDuration, 0f, 1f) : 1f;
            Vector3 p = mTarget.localPosition;
            // Linear in this stub; DOTween's default ease is OutQuad, so a real tween slows down
            // as it nears endValue.
            p.y = Mathf.Lerp(mFrom, mTo, f);
            if (mSnapping)
            {
                p.y = (float)System.Math.Round(p.y);
            }
            mTarget.localPosition = p;
            return f >= 1f;
        }
    }

    // Hidden runner kept across levels; recreated if it was destroyed.
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner sRunner;
        private List<Tween> mTweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (sRunner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                sRunner = go.AddComponent<TweenRunner>();
            }
            sRunner.mTweens.Add(t);
        }

        void Update()
        {
            int i = 0;
            while (i < mTweens.Count)
            {
                if (mTweens[i].Step(Time.deltaTime))
                {
                    mTweens.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
    }
}
