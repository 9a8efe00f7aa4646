// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class ActorAnimator
{
    public ActorAnimator() { }
    public virtual string GetAnimNameByState(int st) { return default(string); }
    public virtual void Initialize(GameObject chrObj) { }
    public virtual bool loop { get; set; }
    protected int mCurrentState;
    protected float mPlaybackSpeed;
    protected SkeletonAnimation mSpineAnim;
    public void SetPlaybackSpeed(float playbackSpeed) { }
    public SkeletonAnimation SpineAnim { get; set; }
    public virtual void SwitchAnimation(int st, float playbackSpeed = 1) { }
    public virtual void SyncGameSceneTimeScale() { }
}
