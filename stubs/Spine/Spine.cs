// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
public class SkeletonAnimation : SkeletonRenderer
{
    public string AnimationName { get; set; }
    public bool loop;
    public AnimationState state;
    public float timeScale;
}
public class SkeletonDataAsset : ScriptableObject
{
}
public class SkeletonRenderer : MonoBehaviour
{
    public virtual void Reset() { }
    public Skeleton Skeleton { get; set; }
    public SkeletonDataAsset skeletonDataAsset;
}
namespace Spine
{
    public class Animation
    {
        public float Duration { get; set; }
    }
    public class AnimationState
    {
        public event AnimationState.StartEndDelegate End;
        public TrackEntry GetCurrent(int trackIndex) { return default(TrackEntry); }
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) { return default(TrackEntry); }
        public event AnimationState.StartEndDelegate Start;
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
    }
    public class Bone
    {
        public float WorldX { get; set; }
        public float worldY;
    }
    public class Skeleton
    {
        public Bone FindBone(string boneName) { return default(Bone); }
    }
    public class TrackEntry
    {
        public Animation Animation { get; set; }
    }
}
