/*
 * Plays a boss's Spine clips on every SkeletonAnimation found under the boss, keeping their clip,
 * loop flag and speed in step. Idle and Die states map to numbered clips chosen by the boss's
 * attack state. SwitchAttackAnimation plays a named clip from the boss schedule and marks the
 * state as Attack, so Start and End events of the main skeleton reach the boss only during
 * attacks.
 */
using System.Collections.Generic;
using Spine;
using UnityEngine;

public class BossAnimator : ActorAnimator
{
    private Boss mBoss;
    /// <summary>
    /// Every skeleton under the boss, collected in Initialize; each switch below applies to all of
    /// them.
    /// </summary>
    private List<SkeletonAnimation> mSpineAnims = new List<SkeletonAnimation>();

    public List<SkeletonAnimation> SpineAnims
    {
        get { return mSpineAnims; }
        set { mSpineAnims = value; }
    }

    public delegate void BeginEndDelegate(Spine.AnimationState state, float duration);
    public event BeginEndDelegate Start;
    public event BeginEndDelegate End;

    public BossAnimator()
    {
        
    }

    /// <summary>
    /// Only state 2 maps to Transform; every other state maps to Idle.
    /// </summary>
    public override string GetAnimNameByState(int st)
    {
        switch (st)
        {
            case 0:
                return "Idle";
            case 2:
                return "Transform";
        }
        return "Idle";
    }
    public override void Initialize(GameObject chrObj)
    {
        base.Initialize(chrObj);



        mBoss = chrObj.GetComponent<Boss>();
        mBoss.FindAllChilds(SpineAnims, mBoss.transform);

        // Events come from the main skeleton only, and pass on the length of track 0's current
        // clip as the duration.
        mSpineAnim.state.Start += delegate(Spine.AnimationState state,int trackIndex)
        {
            if (Start != null)
            {
                if(mCurrentState == (int)Boss_Animator.AniType.Attack)
                    Start(state, state.GetCurrent(0).Animation.Duration);
            }
        };
        mSpineAnim.state.End += delegate(Spine.AnimationState state,int trackIndex)
        {
            if (End != null)
            {
                if(mCurrentState == (int)Boss_Animator.AniType.Attack)
                    End(state, state.GetCurrent(0).Animation.Duration);
            }
        };
        SwitchAnimation((int)Boss_Animator.AniType.Boss_Walk);
    }

    public override bool loop
    {
        get
        {
            return base.loop;
        }
        set
        {
            base.loop = value;
            for (int i = 0; i < SpineAnims.Count; i++)
            {
                SpineAnims[i].loop = value;
            }
        }
    }

    /// <summary>
    /// Only the Idle and Die states build a name; any other state returns with mCurrentState
    /// unchanged, and asking for the current state again does nothing.
    /// </summary>
    public override void SwitchAnimation(int st, float playbackSpeed = 1)
    {
        if (mSpineAnim != null && mCurrentState != st)
        {
            string AnimationName = string.Empty;
            if (st == (int)Boss_Animator.AniType.Boss_Idle)
            {
                // Idle clips are numbered from 1, so Attack1 plays "Idle_1"; Die plays the same
                // clip, as its state maps to "Idle" too.
                AnimationName = GetAnimNameByState(st) + "_" + ((int)mBoss.attackState + 1);
                
            }
            else if (st == (int)Boss_Animator.AniType.Boss_Die)
            {
                AnimationName = GetAnimNameByState(st) + "_" + ((int)mBoss.attackState + 1);
            } 
            if (AnimationName == string.Empty)
            {
                return;
            }
            KXDebug.Log("-->AnimationName1:" + AnimationName);
            mCurrentState = st;
            // A missing clip throws inside the skeleton loop; the error is logged and the speed
            // below is still applied.
            try
            {
                for (int i = 0; i < SpineAnims.Count; i++)
                {
                    if (SpineAnims[i].AnimationName != AnimationName)//通过判断当前动画名字不一样，防止立即重置动画进度
                    {
                        SpineAnims[i].AnimationName = AnimationName;
                    }
                    else
                    {
                        SpineAnims[i].state.SetAnimation(0, AnimationName, true);
                    }
                }
            }
            catch
            {
                KXDebug.LogError(mBoss.name + "SkeletonAnimation没有动画名： " + AnimationName);
            }
            mPlaybackSpeed = playbackSpeed;
            for (int i = 0; i < SpineAnims.Count; i++)
            {
                SpineAnims[i].timeScale = playbackSpeed;
            }
        }
    }

    /// <summary>
    /// Unlike SwitchAnimation it has no same-state check, so calling it again with the clip already
    /// playing restarts that clip. Setting the Attack state is what lets Initialize's handlers
    /// forward Start and End.
    /// </summary>
    public void SwitchAttackAnimation(string AnimationName, float playbackSpeed = 1)
    {
        if (mSpineAnim != null)
        {
            // Attack clips loop on every skeleton.
            loop = true;
            mCurrentState = (int)Boss_Animator.AniType.Attack;
            try
            {
                for (int i = 0; i < SpineAnims.Count; i++)
                {
                    if (SpineAnims[i].AnimationName != AnimationName)//通过判断当前动画名字不一样，防止立即重置动画进度
                    {
                        SpineAnims[i].AnimationName = AnimationName;
                    }
                    else
                    {
                        SpineAnims[i].state.SetAnimation(0, AnimationName, true);
                    }
                }
            }
            catch
            {
                KXDebug.LogError(mBoss.name + "SkeletonAnimation没有动画名： " + AnimationName);
            }
            mPlaybackSpeed = playbackSpeed;
            for (int i = 0; i < SpineAnims.Count; i++)
            {
                SpineAnims[i].timeScale = playbackSpeed;
            }
        }
    }
    /// <summary>
    /// Speed is the last playback speed times the scene's time scale, so during the big blast's 0.2
    /// slow-down a clip at speed 1 runs at 0.2.
    /// </summary>
    public override void SyncGameSceneTimeScale()
    {
        for (int i = 0; i < SpineAnims.Count; i++)
        {
            SpineAnims[i].timeScale = mPlaybackSpeed * GameScene.Singleton.GameTimeScale;
        }
    }
}
