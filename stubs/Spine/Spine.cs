// Stand-in for the Spine runtime (spine-csharp and spine-unity), written from its callers in this project.
// View data: "skeletonDataAsset":{"name":"Boss_TANKCabin SkeletonData",
//   "animations":[{"name":"Idle_1","duration":1.0}],"bones":[{"name":"gun1","x":0.5,"y":1.2}]}
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject
{
    public class AnimationData
    {
        public string name;
        public float duration;
    }

    public class BoneData
    {
        public string name;
        public float x;
        public float y;
    }

    public List<AnimationData> animations = new List<AnimationData>();
    public List<BoneData> bones = new List<BoneData>();
}

public class SkeletonRenderer : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    private Spine.Skeleton mSkeleton;

    // null without skeletonDataAsset.
    public Spine.Skeleton Skeleton { get { return mSkeleton; } }

    protected void Awake()
    {
        Reset();
        if (GetComponent<Renderer>() == null)
        {
            gameObject.AddComponent<MeshRenderer>();
        }
    }

    public virtual void Reset()
    {
        mSkeleton = skeletonDataAsset != null ? new Spine.Skeleton(skeletonDataAsset) : null;
    }
}

public class SkeletonAnimation : SkeletonRenderer
{
    public bool loop;
    public float timeScale = 1f;
    public Spine.AnimationState state;
    [SerializeField] private string mAnimationName;

    // The animation on track 0; setting a different name starts it with the current loop.
    public string AnimationName
    {
        get
        {
            if (state == null)
            {
                return mAnimationName;
            }
            Spine.TrackEntry e = state.GetCurrent(0);
            return e != null ? e.Animation.Name : null;
        }
        set
        {
            if (value == AnimationName)
            {
                return;
            }
            if (state != null)
            {
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                }
                else
                {
                    state.SetAnimation(0, value, loop);
                }
            }
            mAnimationName = value;
        }
    }

    // Rebuilds skeleton and state (handlers on the old state are dropped) and restarts the last set animation.
    public override void Reset()
    {
        base.Reset();
        state = new Spine.AnimationState(skeletonDataAsset);
        if (!string.IsNullOrEmpty(mAnimationName))
        {
            state.SetAnimation(0, mAnimationName, loop);
        }
    }

    protected void Update()
    {
        if (state != null)
        {
            // Only the track times advance here. spine-unity's SkeletonAnimation also applies the
            // state to the skeleton and updates its world transforms each frame, but in this stub
            // the bones keep their data positions.
            state.Update(Time.deltaTime * timeScale);
        }
    }
}

namespace Spine
{
    public class Animation
    {
        public string Name { get; private set; }
        public float Duration { get; set; }

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    public class TrackEntry
    {
        public Animation Animation { get; private set; }
        public bool Loop;
        public float Time;

        public TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
        }
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public event StartEndDelegate Start;
        public event StartEndDelegate End;
        private List<Animation> mAnimations = new List<Animation>();
        private List<TrackEntry> mTracks = new List<TrackEntry>();

        public AnimationState(SkeletonDataAsset data)
        {
            if (data != null)
            {
                foreach (SkeletonDataAsset.AnimationData a in data.animations)
                {
                    mAnimations.Add(new Animation(a.name, a.duration));
                }
            }
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < mTracks.Count ? mTracks[trackIndex] : null;
        }

        // Ends the current entry (End, still current while it fires), then starts the new one (Start).
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation anim = mAnimations.Find(delegate(Animation a) { return a.Name == animationName; });
            if (anim == null)
            {
                throw new ArgumentException("Animation not found: " + animationName);
            }
            ClearTrack(trackIndex);
            while (mTracks.Count <= trackIndex)
            {
                mTracks.Add(null);
            }
            TrackEntry entry = new TrackEntry(anim, loop);
            mTracks[trackIndex] = entry;
            if (Start != null)
            {
                Start(this, trackIndex);
            }
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry current = GetCurrent(trackIndex);
            if (current == null)
            {
                return;
            }
            if (End != null)
            {
                End(this, trackIndex);
            }
            if (mTracks[trackIndex] == current)
            {
                mTracks[trackIndex] = null;
            }
        }

        // A non-looping entry that reaches its duration ends and leaves its track empty.
        public void Update(float delta)
        {
            for (int i = 0; i < mTracks.Count; i++)
            {
                TrackEntry e = mTracks[i];
                if (e == null)
                {
                    continue;
                }
                e.Time += delta;
                if (!e.Loop && e.Time >= e.Animation.Duration)
                {
                    ClearTrack(i);
                }
            }
        }
    }

    public class Bone
    {
        public string Name { get; private set; }
        public float x;
        public float y;
        // No bone hierarchy here: world = local. Read as bone.WorldX / bone.worldY.
        public float worldY;
        public float WorldX { get { return x; } }

        public Bone(string name, float x, float y)
        {
            Name = name;
            this.x = x;
            this.y = y;
            worldY = y;
        }
    }

    public class Skeleton
    {
        private List<Bone> mBones = new List<Bone>();

        public Skeleton(SkeletonDataAsset data)
        {
            foreach (SkeletonDataAsset.BoneData b in data.bones)
            {
                mBones.Add(new Bone(b.name, b.x, b.y));
            }
        }

        public Bone FindBone(string boneName)
        {
            return mBones.Find(delegate(Bone b) { return b.Name == boneName; });
        }
    }
}
