/*
 * Drives a multi-phase boss. It parses schedule text, one JSON object per line, into phases; each
 * phase holds numbered orders of emitter or ability rows, and it plays those orders as attack
 * animations. OrderAttack or RandomAttack picks an order and asks BossAnimator for its clip. Once
 * OnPathEnd has subscribed, the animator's Start event calls BeginAnimation, which starts the
 * order's abilities and emitters and arms one timer per row; each timer calls EndRemove, and when
 * the last active emitter ends the boss walks or hides. mPhase and mOrder are shared cursors:
 * 1-based counters while parsing, then indices into mPhasesSchedules during play. Emptying a life
 * bar moves the boss to the next phase, and behaviour changes go through a one-slot pending switch
 * that OnGameUpdate applies on its next frame.
 */
using System;
using System.Collections.Generic;
using Emitter;
using UnityEngine;
using Spine;
using LitJson;

/// <summary>
/// Holds one phase's orders, with index 0 holding Order 1; while the text is parsed this list is
/// shared with mOrderSchedules.
/// </summary>
public class PhaseSchedule
{
    public List<OrderSchedule> OrderSchedules;
}

/// <summary>
/// Holds the rows of one order, which BeginAnimation starts together; the first row supplies the
/// animation name and the Stationary flag.
/// </summary>
public class OrderSchedule
{
    public List<BossEmitterSchedule> EmitterSchedules;
}
public class Boss : Aircraft
{
    /// <summary>
    /// Each value is a boss phase: its integer is also the index into mPhasesSchedules.
    /// </summary>
    public enum AttackState
    {
        Attack1,
        Attack2,
        Attack3,
        Attack4,
        Attack5
    }
    public delegate void AttackStateArgs(Boss boss, int index);
    /// <summary>
    /// Raised from SetHP after a life bar empties, with the new attack state's integer as the
    /// index.
    /// </summary>
    public event AttackStateArgs mAttackStateArgs;

    public string NormalDieEffect;
    public string SmallDieEffect;
    public string ArriveEffect;
    public bool ArriveShake;

    /// <summary>
    /// Set to Attack1 in OnGameStart and moved forward one step for each emptied life bar.
    /// </summary>
    private AttackState mAttackState;
    public AttackState attackState
    {
        get { return mAttackState; }
    }

    /// <summary>
    /// Seconds counted by ChangeAttackStateUpdate; once past 2 it resets to 0.
    /// </summary>
    private float mChangeAttackStateDT;
    /// <summary>
    /// Per-frame hook run at the end of OnGameUpdate with scaled dt; SetHP sets it to
    /// ChangeAttackStateUpdate, which clears it again.
    /// </summary>
    private Action<float> mCurAction;

    public int MaxLifebarNum = 2;

    private Vector3 mPathEndPoint;
    public TimingSpawnAircraftSchedule AircraftSchedule;
    /// <summary>
    /// Phase list indexed by mPhase, filled by ReconstructEmitterSchedules.
    /// </summary>
    private List<PhaseSchedule> mPhasesSchedules = new List<PhaseSchedule>();
    /// <summary>
    /// Parse cursors: the order list of the phase being filled and the row list of the order being
    /// filled, both swapped as new phases and orders appear.
    /// </summary>
    private List<OrderSchedule> mOrderSchedules = new List<OrderSchedule>();
    private List<BossEmitterSchedule> mEmitterSchedules = new List<BossEmitterSchedule>();
    /// <summary>
    /// Schedules whose emitter is running; EndRemove takes each out as its timer ends, and an empty
    /// list means the order has finished.
    /// </summary>
    private List<BossEmitterSchedule> mIteraterEss = new List<BossEmitterSchedule>();
    /// <summary>
    /// Pending explosions, counted down by UpdateExplodeEffect.
    /// </summary>
    private List<ExplodeSchedule> mExplodeSchedules = new List<ExplodeSchedule>();
    public Vector3 BoundSize
    {
        get { return mBoundSize; }
    }
    private Vector3 mBoundSize;
    public Vector3 PathEndPoint
    {
        get
        {
            return mPathEndPoint;
        }
        set
        {
            mPathEndPoint = value;
        }
    }
    public int Behavior2Switch
    {
        get { return mBehavior2Switch; }
    }

    /// <summary>
    /// While parsing these hold the highest Phase and Order values seen so far (1-based);
    /// afterwards mPhase is the attack-state index and mOrder the next order to play.
    /// </summary>
    int mOrder = 0;
    int mPhase = 0;

    /// <summary>
    /// Five shake offsets on the XZ plane; UpdateShake moves between neighbours, starting and
    /// restarting from the zero offset.
    /// </summary>
    private Vector3[] mShakeOffOrder = new Vector3[] { new Vector3(0, 0, 0), new Vector3(-0.06f, 0, 0.06f), new Vector3(0.06f, 0, -0.06f),new Vector3(-0.06f, 0, -0.06f),new Vector3(0.06f, 0, 0.06f) };
    int mShakeIndex = 0;
    float mFactor = 0;

    public override ActorType GetActorType()
    {
        return Actor.ActorType.Boss;
    }
    public override void OnGameInitialize()
    {
        //先注入动画机

        mAnimator = new BossAnimator();
        mAnimator.Initialize(gameObject);

        //再注入角色有限状态机
        mBehaviorFSM = new ActorBehaviorFSM(this);
        mBehaviorProvider = new BasicBossBehaviors();
        mBehaviorProvider.InitializeFSM(mBehaviorFSM);

        mBehaviorFSM.Start((int)Actor.Behaviors.Walking);

        // The boss starts invincible; within this class only ChangeAttackStateUpdate clears it,
        // after a phase change.
        Invincible = true;

        // BoundSize takes the collider's local size; without a BoxCollider it stays zero and an
        // error is logged.
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null)
        {
            mBoundSize = box.size;
            KXDebug.Log("mBoundSize: " + mBoundSize);
        }
        else
        {
            KXDebug.LogError(name + "缺少BoxCollider组件");
        }
    }

    public override void OnGameStart()
    {
        for (int i = 0; i < mEmitters.Count; i++)
        {
            mEmitters[i].LoadSubEmiter();
            mEmitters[i].SetOwner(this);
        }

        for (int i = 0; i < mEmitters.Count; i++)
        {
            mEmitters[i].SetForce(Force);
        }

        foreach (var kv in mAbilityMap)
        {
            if(kv.Value != null)
                kv.Value.SetForce(Force);
        }

        // Timed spawning is added only when the schedule names a first enemy id other than 0.
        if (AircraftSchedule.Enemy1SpawnId != 0)
        {
            TimingSpawnAircraft tsa = new TimingSpawnAircraft(this);
            tsa.SetSchedule(AircraftSchedule);
            AddAbility(tsa);
        }

        // Empties the active-emitter list and starts from the first phase.
        mIteraterEss.Clear();
        mAttackState = AttackState.Attack1;

        // Requests Survival; SetBehavior2Switch drops the request if Survival is already the
        // current behaviour.
        SetBehavior2Switch((int)Actor.Behaviors.Survival);

        // Puts the hero into Translate unless it is already in that behaviour.
        SuperMan sm = GameScene.Singleton.mSuperMan;
        if (sm != null)
        {
            Actor.Behaviors behavior = ((Actor.Behaviors)sm.BehaviorFSM.CurrentBehavior);
            if (behavior != Actor.Behaviors.Translate)
                sm.BehaviorFSM.Switch2((int)Actor.Behaviors.Translate,false);
        }
    }

    /// <summary>
    /// A null context means no config exists for this id; the error names the current level and no
    /// schedules are built.
    /// </summary>
    public void OnLoadedJSON(int id,string Context)
    {
        if (Context == null)
        {
            KXDebug.LogError("找不到boss: " + id 
                + "配置文件, 当前关卡：\u3000"+Battle.LevelName);
        }
        else
        {
            ReconstructEmitterSchedules(id, Context);
        }
    }
    /// <summary>
    /// Builds the phase/order/row tree, skipping lines that are only a bracket. Rows must be sorted
    /// by Phase and then Order. Phases start at 1, and each new Phase or Order is exactly one above
    /// the last, because a new slot is appended and then read at value minus one. Example: rows
    /// (1,1),(1,1),(1,2),(2,1) give phase 0 with orders of 2 rows and 1 row, and phase 1 with one
    /// order of 1 row.
    /// </summary>
    void ReconstructEmitterSchedules(int id,string context)
    {
        // Seeds the active list with a new schedule that has no emitter or bone assigned here, so
        // IteraterEmiters visits it until BeginAnimation clears the list.
        mIteraterEss.Add(new BossEmitterSchedule());
        List<SkeletonAnimation> spineAnims = new List<SkeletonAnimation>();
        // Depth-first list of every skeleton under the boss; the bone search below takes the first
        // skeleton in this order that owns the bone.
        FindAllChilds(spineAnims, transform);
        
        string[] Contexts = context.Split(new string[] { Environment.NewLine },StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < Contexts.Length; i++)
        {
            if (Contexts[i].Trim() == "[" || Contexts[i].Trim() == "]")
                continue;

            JsonData jsonData = JsonMapper.ToObject(Contexts[i]);
            // Order and Phase are stored as strings; a missing or non-numeric value throws here
            // and aborts the rest of the parse.
            int orderData = int.Parse((string)jsonData["Order"]);
            int phaseData = int.Parse((string)jsonData["Phase"]);

            // A larger Phase opens a new phase: order counting restarts and mOrderSchedules is
            // pointed at the new phase's list.
            if (mPhase < phaseData)
            {
                mOrder = 0;

                mPhase = phaseData;
                mPhasesSchedules.Add(new PhaseSchedule());
                mOrderSchedules = new List<OrderSchedule>();
                mPhasesSchedules[mPhase - 1].OrderSchedules = mOrderSchedules;
            }
            // A larger Order opens a new order slot; later rows with the same Order append to its
            // list through mEmitterSchedules.
            if (mOrder < orderData)
            {
                mOrder = orderData;
                mOrderSchedules.Add(new OrderSchedule());
                mEmitterSchedules = new List<BossEmitterSchedule>();
                mOrderSchedules[mOrder - 1].EmitterSchedules = mEmitterSchedules;
            }
            // An Order of 0 adds order slot 0 once per phase, and all rows with Order 0 join its
            // emitter list.
            if (orderData == 0)
            {
                if (mOrderSchedules.Count == 0)
                {
                    mOrderSchedules.Add(new OrderSchedule());
                    mOrderSchedules[0].EmitterSchedules = new List<BossEmitterSchedule>();
                }
                mEmitterSchedules = mOrderSchedules[0].EmitterSchedules;
            }
            BossEmitterSchedule bes = new BossEmitterSchedule();

            bes.AnimName = (string)jsonData["Animation"];
            string boneName = (string)jsonData["Bone"];
            bes.Duration = float.Parse((string)jsonData["Duration"]);
            bes.Stationary = bool.Parse((string)jsonData["Stationary"]);
            // TimeScale is parsed as a whole number and later passed to SetPlaybackSpeed.
            bes.TimeScale = int.Parse((string)jsonData["TimeScale"]);
            string className = (string)jsonData["Emitter"];
            // Any Timing other than exactly "Begin" becomes End.
            if ((string)jsonData["Timing"] != "Begin")
            {
                bes.timing = BossEmitterSchedule.Timing.End;
            }
            else
            {
                bes.timing = BossEmitterSchedule.Timing.Begin;
            }
            //查找boss对象的所有spine动画
            for (int j = 0; j < spineAnims.Count; j++)
            {
                // Skeletons with no Skeleton loaded are logged and passed over.
                if (spineAnims[j].Skeleton == null)
                {
                    KXDebug.LogError("Boss:" + name + "丢失Spine动画！ " );
                    continue;
                }
                bes.Bone = spineAnims[j].Skeleton.FindBone(boneName);
                if (bes.Bone != null)
                {
                    bes.SkeletonAnimation = spineAnims[j];
                    break;
                }

            }
            // With no match, Bone stays null; the row is still kept, and its emitter falls back to
            // the boss's own transform.
            if (bes.Bone == null)
            {
                KXDebug.LogError("找不到Bone: " + boneName);
            }

            string bulletName = (string)jsonData["Bullet"];
            // A missing bullet counts as an error only when the name is neither "Null" nor empty;
            // in either case the row goes on with Bullet unset.
            GameObject o = AssetsManager.Singleton.LoadObjectFromPath(
                bulletName, "Prefabs/Projectiles/Boss", false);
            
            if (o != null)
            {
                Emitter.Proj_Bullet bp = o.GetComponent<Emitter.Proj_Bullet>();
                bes.Bullet = bp;
            }
            else if(bulletName != "Null" && bulletName != string.Empty)
            {
                KXDebug.LogError("找不到Bullet: " + bulletName);
            }
            // The Emitter column is first tried as a prefab; if none loads, the same text is
            // treated as the type name of an ability.
            GameObject emitterobj = AssetsManager.Singleton.LoadObjectFromPath(
                (string)jsonData["Emitter"], "Prefabs/Projectiles/Boss", true);
            if (emitterobj != null)
            {
                if (bes.SkeletonAnimation != null)
                {
                    // Parents the emitter to the skeleton that owns the bone, or else to the boss.
                    emitterobj.transform.parent = bes.SkeletonAnimation.transform;
                }
                else
                {
                    emitterobj.transform.parent = transform;
                }
                emitterobj.transform.localPosition = Vector3.zero;
                // Keeps only the yaw, turned by 180 degrees, so pitch and roll are dropped; the
                // object stays inactive until BeginAnimation.
                emitterobj.transform.rotation = Quaternion.Euler(0, emitterobj.transform.rotation.eulerAngles.y + 180, 0);
                emitterobj.SetActive(false);
                EmitterParent bt = emitterobj.GetComponent<EmitterParent>();
                if (bt != null)
                {
                    // The row's bullet replaces the emitter prefab's own bullet only when one was
                    // found.
                    if (bes.Bullet != null)
                    {
                        bt.BulletPrefab = bes.Bullet;
                    }
                    bt.SetOwner(this);
                    InitialAddEmiter(bt);
                    bes.Emitter = bt;
                }
            }
            else
            {
                EnemyAbility enemyAbility = null;
                try
                {
                    // Abilities are keyed by type, so every row naming the same class shares one
                    // instance; it is built once with this boss and the bullet name, then given a
                    // 0.5 s casting time and that first row's bone.
                    if (!mAbilityMap.ContainsKey(Type.GetType(className)))
                    {
                        enemyAbility = (EnemyAbility)Activator.CreateInstance(Type.GetType(className),this,bulletName);
                        if (enemyAbility != null)
                        {
                            enemyAbility.ReconstructCrews(id);
                            enemyAbility.SetCastingTime(0.5f);
                            enemyAbility.SetBone(bes.Bone);
                            AddAbility(enemyAbility);
                        }
                    }
                    else
                    {
                        BasicAbility entr = null;
                        if (mAbilityMap.TryGetValue(Type.GetType(className), out entr))
                        {
                            enemyAbility = entr as EnemyAbility;
                        }
                    }
                    bes.Ability = enemyAbility;
                }
                catch
                {
                    // Any exception, for example from a class name that does not resolve, is
                    // logged and leaves Ability unset; the row is still added below.
                    KXDebug.LogError("加载 " + (string)jsonData["Emitter"]+ "失败！");
                }
            }
            // Every parsed row is appended, even one with no emitter or ability, so each order
            // slot created above holds at least one row.
            mEmitterSchedules.Add(bes);
        }
        // Turns the parse counters into play cursors: the first order of the phase matching the
        // current attack state.
        mOrder = 0;
        mPhase = (int)mAttackState;
    }
    /// <summary>
    /// Passes each active emitter and its bone to act, in the order they were started.
    /// </summary>
    public void IteraterEmiters(Action<EmitterParent, Bone> act)
    {
        for (int i = 0; i < mIteraterEss.Count; i++)
        {
            act(mIteraterEss[i].Emitter, mIteraterEss[i].Bone);
        }
    }
    /// <summary>
    /// Runs when an attack clip starts. It starts every row of the current phase and order and arms
    /// one timer per row: the longer of the row's Duration and the clip's Duration, plus the
    /// emitter's alert time. Example: Duration 3, clip 2 and alert 0.5 give 3.5 s. Rows without an
    /// emitter are not tracked in mIteraterEss.
    /// </summary>
    public void BeginAnimation(Spine.AnimationState state, float Duration)
    {
        // Forgets the previous order's emitters before tracking the new ones.
        mEmitters.Clear();
        mIteraterEss.Clear();
        List<BossEmitterSchedule> iterateEss = mPhasesSchedules[mPhase].OrderSchedules[mOrder].EmitterSchedules;
        for (int i = 0; i < iterateEss.Count; i++)
        {
            BossEmitterSchedule es = iterateEss[i];
            // Each row sets the speed in turn, so the last row's TimeScale is the one that stays.
            mAnimator.SetPlaybackSpeed(es.TimeScale);
            float delayTime = es.Duration > Duration ? es.Duration : Duration;
            if (es.Ability != null)
            {
                es.Ability.Cast();
            }
            if (es.Emitter != null)
            {
                es.Emitter.gameObject.SetActive(true);
                es.Emitter.Initialize();
                delayTime += es.Emitter.ParentAlertTime;
                mIteraterEss.Add(es);
            }

            // The lambda captures the per-iteration local es, so each timer removes its own
            // schedule rather than the last one; a timer left from an earlier phase does nothing.
            AttackState phase = mAttackState;
            Timer.Singleton.SetSchedule(delayTime, (Schedule schedule) =>
            {
                if (phase == mAttackState)
                {
                    EndRemove(es);
                }
            });
        }

        // The first row's Stationary flag, or being outside the Battle state, selects the
        // stationary attack behaviour.
        if (iterateEss[0].Stationary || !Game.Singleton.IsInCurrentState(GameState.States.Battle))
        {
            SetBehavior2Switch((int)BasicBossBehaviors.BasicBossBehaviorSwitchs.AsStationaryAndAttack);
        }
        else
        {
            SetBehavior2Switch((int)BasicBossBehaviors.BasicBossBehaviorSwitchs.AndExhibition);
        }
    }
    public void EndAnimation(Spine.AnimationState state, float Duration)
    {
        return;
    }

    /// <summary>
    /// Ends one row: it stops the row's ability and hides its emitter. Once no tracked emitter
    /// remains, the boss walks if in Attack1 or outside battle, and hides otherwise. A pending Die
    /// switch blocks all of this, but only until OnGameUpdate applies that switch and resets the
    /// slot to -1.
    /// </summary>
    public void EndRemove(BossEmitterSchedule bs)
    {
        if(Behavior2Switch == (int)BasicBossBehaviors.BasicBossBehaviorSwitchs.Die)
        {
           return;
        }
        if (bs.Ability != null)
        {
            bs.Ability.Stop();
        }
        if (bs.Emitter != null)
        {
            bs.Emitter.DisableEmitter();
            bs.Emitter.gameObject.SetActive(false);
            mIteraterEss.Remove(bs);
        }

        // If the order had no emitter rows the list is already empty, so the first call already
        // switches behaviour.
        if (mIteraterEss.Count > 0)
            return;

        if (mAttackState == AttackState.Attack1 || !Game.Singleton.IsInCurrentState(GameState.States.Battle))
        {
            SetBehavior2Switch((int)BasicBossBehaviors.BasicBossBehaviorSwitchs.Walking);
        }
        else
        {
            SetBehavior2Switch((int)BasicBossBehaviors.BasicBossBehaviorSwitchs.AndHide);
        }
    }

    /// <summary>
    /// Plays the next order of the current phase and moves mOrder past it. When mOrder has run past
    /// the last order, it wraps to 0. Each row holding an ability then adds one to that ability's
    /// level, so a shared ability is raised once per row. Example: with 3 orders, the fourth call
    /// finds mOrder at 3, raises the levels and plays order 0.
    /// </summary>
    public override void OrderAttack()
    {
        if(mPhasesSchedules == null)
            return;

        List<OrderSchedule> oss = mPhasesSchedules[mPhase].OrderSchedules;
        if (mOrder >= oss.Count)
        {
            mOrder = 0;
            for (int i = 0; i < oss.Count; i++)
            {
                List<BossEmitterSchedule> ess = oss[i].EmitterSchedules;
                for (int j = 0; j < ess.Count; j++)
                {
                    if (ess[j].Ability != null)
                    {
                        ess[j].Ability.SetLevel(ess[j].Ability.Level + 1);
                    }
                }
            }
        }
        List<BossEmitterSchedule> iterateEss = oss[mOrder].EmitterSchedules;
        BossAnimator ba = (BossAnimator)ActorAnimator_;
        // The order's first row names the attack clip; starting that clip leads to BeginAnimation
        // through the animator's Start event.
        ba.SwitchAttackAnimation(iterateEss[0].AnimName);
        mOrder++;

    }
    /// <summary>
    /// Picks any order of the current phase (Range's upper bound is exclusive for ints) and plays
    /// it without moving mOrder.
    /// </summary>
    public void RandomAttack()
    {
        List<OrderSchedule> oss = mPhasesSchedules[mPhase].OrderSchedules;
        int randomIndex = UnityEngine.Random.Range(0,oss.Count);
        List<BossEmitterSchedule> iterateEss = oss[randomIndex].EmitterSchedules;
        BossAnimator ba = (BossAnimator)ActorAnimator_;
        ba.SwitchAttackAnimation(iterateEss[0].AnimName);
    }
    /// <summary>
    /// Attaches the boss life bar beside the NGUI camera, using the prefab's world position as its
    /// local position.
    /// </summary>
    public override void Createlifebg()
    {
        GameObject g = AssetsManager.Singleton.LoadGameObjectByResType("Battle_LifeBar_Boss",
                AssetsManager.RestType2PathName(AssetsManager.ResType.UIObject), AssetsManager.ResType.UIObject, true);
        if (g != null)
        {
            g.transform.parent = Game.NGUICamera.transform.parent;
            g.transform.localPosition = g.transform.position;
            g.transform.localScale = new Vector3(1, 1, 1);
            mLifebar = g.GetComponent<Lifebar>();
            mLifebar.OnGameInitialize();
            mLifebar.SetMaxIndex(1);
        }
        else
        {
            KXDebug.LogError("找不到Battle_LifeBar_Boss效果，请检查名字！");
        }
    }
    /// <summary>
    /// Plays the arrival effect on the boss unless the name is empty, then, if ArriveShake is set,
    /// shakes the main camera for 0.4 s.
    /// </summary>
    public void CreateArriveEffect()
    {
        if(ArriveEffect != string.Empty)
        {
            GameObject g = AssetsManager.Singleton.LoadGameObjectByResType(ArriveEffect,
                AssetsManager.RestType2PathName(AssetsManager.ResType.Effect), AssetsManager.ResType.Effect, true);
            if (g != null)
            {
                SpecialEffect sp = g.GetComponent<SpecialEffect>();
                if (sp != null)
                {
                    sp.PrefabName = ArriveEffect;
                    sp.SetTarget(gameObject);
                    sp.Initialize();
                }
            }
            else
            {
                KXDebug.LogError("找不到" + ArriveEffect + "效果，请检查名字！");
            }           
        }
        if (ArriveShake)
        {
            iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.2f, 0, 0.3f), 0.4f);
        }
    }
    /// <summary>
    /// Queues a delayed blast for UpdateExplodeEffect to set off.
    /// </summary>
    public void SetExplodeSchedule(string name,Vector3 position,float delayTime,bool playAudio)
    {
        ExplodeSchedule es = new ExplodeSchedule();
        es.Name = name;
        es.Position = position;
        es.DelayTime = delayTime;
        es.PlayAudio = playAudio;
        mExplodeSchedules.Add(es);
    }
    /// <summary>
    /// Counts down the queued explosions, setting each off at its delay, and triggers the big blast
    /// once the queue drains; with the queue already empty it spawns two random small blasts every
    /// frame.
    /// </summary>
    public void UpdateExplodeEffect(float dt)
    {
        if (mExplodeSchedules.Count > 0)
        {
            for (int i = 0; i < mExplodeSchedules.Count; i++)
            {
                ExplodeSchedule es = mExplodeSchedules[i];
                es.DelayTime -= dt;
                if (es.DelayTime <= 0)
                {
                    CreateLittleBangEffect(es.Name, es.Position, es.PlayAudio);
                    mExplodeSchedules.RemoveAt(i);
                    if (mExplodeSchedules.Count == 0)
                    {
                        CreateBigBangEffect();
                    }
                    // Stepping i back keeps the loop on the item that slid into slot i; the big
                    // blast goes off in the same frame as the last queued one.
                    i--;
                }
            }
        }
        else
        {
            // X and Z come from two separate unit-sphere samples, so both direction and length
            // vary; small blasts land 0.5 to 2 times that vector away, normal ones 2.5 to 5 times.
            Vector3 offst = new Vector3(UnityEngine.Random.onUnitSphere.x, 0, UnityEngine.Random.onUnitSphere.z) * UnityEngine.Random.Range(0.5f, 2f);
            CreateLittleBangEffect(SmallDieEffect, transform.position + offst,false);
            offst = new Vector3(UnityEngine.Random.onUnitSphere.x, 0, UnityEngine.Random.onUnitSphere.z) * UnityEngine.Random.Range(2.5f, 5f);
            CreateLittleBangEffect(NormalDieEffect, transform.position + offst,false);
        }
    }
    /// <summary>
    /// Moves every skeleton between neighbouring shake offsets while keeping each one's own height.
    /// mFactor grows by 10 per second and is scaled by the main skeleton's timeScale, so at
    /// timeScale 1 one leg takes 0.1 s. Lerp clamps at 1 and lands exactly on the target, which
    /// starts the next leg. After the leg that ends at the last offset the index restarts at 0, so
    /// the next leg starts from the zero offset.
    /// </summary>
    public void UpdateShake(float dt)
    {
        BossAnimator ba = mAnimator as BossAnimator;
        Vector3 origin = mShakeOffOrder[mShakeIndex];
        Vector3 target = mShakeOffOrder[mShakeIndex + 1];
        mFactor += dt * 10f;
        Vector3 os = Vector3.Lerp(origin, target, ba.SpineAnim.timeScale * mFactor);
        for (int i = 0; i < ba.SpineAnims.Count; i++)
        {
            ba.SpineAnims[i].transform.localPosition = os + Vector3.up * ba.SpineAnims[i].transform.localPosition.y;
        }
        if(os == target)
        {
            mFactor = 0;
            mShakeIndex++;
            if (mShakeIndex >= mShakeOffOrder.Length - 1)
            {
                mShakeIndex = 0;
            }
        }
    }

    /// <summary>
    /// Empty names are skipped. Otherwise a preloaded effect is placed at position and the camera
    /// shakes for 0.3 s; when playAudio is false, AudioName is cleared so the effect plays
    /// silently.
    /// </summary>
    public void CreateLittleBangEffect(string name,Vector3 position,bool playAudio)
    {
        if (name == string.Empty)
        {
            return;
        }

        GameObject g = GameScene.Singleton.PreloadStuff
                .FetchPreloadedItem(name, AssetsManager.ResType.Effect, true);
        if (g != null)
        {
            g.SetActive(true);
            g.transform.localScale = new Vector3(1, 1, 1);
            g.transform.position = position;
            iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.3f, 0, 0.3f), 0.3f);
            SpecialEffect sp = g.GetComponent<SpecialEffect>();
            if (sp != null)
            {
                sp.PrefabName = name;
                if (!playAudio)
                    sp.AudioName = string.Empty;
                sp.Initialize();
            }
        }
        else
        {
            KXDebug.LogError("找不到" + name + "效果，请检查名字！");
        }
    }
    /// <summary>
    /// Final blast: with no DieEffect the boss is destroyed at once. Otherwise the game slows to
    /// 0.2 speed and the timer is set for 2.5 times that scale, which is 0.5. When it fires, normal
    /// speed returns and the boss is destroyed.
    /// </summary>
    public void CreateBigBangEffect()
    {
        if (DieEffect == string.Empty)
        {
            Destroy();
            return;
        }

        GameObject g = GameScene.Singleton.PreloadStuff
                .FetchPreloadedItem(DieEffect, AssetsManager.ResType.Effect, true);

        GameScene.Singleton.SetGameTimeScale(0.2f);

        if (g != null)
        {
            iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.6f, 0, 0.6f), 4f);
            g.SetActive(true);
            g.transform.position = transform.position;
            g.transform.rotation = transform.rotation;
            SpecialEffect sp = g.GetComponent<SpecialEffect>();
            if (sp != null)
            {
                sp.PrefabName = DieEffect;
                sp.Initialize();
            }
        }
        // Normal speed and the boss's end come whether or not the effect was found.
        Timer.Singleton.SetSchedule(2.5f * GameScene.Singleton.GameTimeScale, (Schedule s) =>
        {
            GameScene.Singleton.SetGameTimeScale(1f);
            Destroy();
        });
    }
    /// <summary>
    /// Clamps HP to 0..MaxHP and updates the bar fraction. At 0, a true result from ChangeColor
    /// means another bar remains. HP refills, two items drop, and the order that was playing ends.
    /// The attack state then moves one phase on and listeners are told. The cursors move to the new
    /// phase's first order, and the boss stays invincible while ChangeAttackStateUpdate waits 2 s.
    /// A false result kills the boss.
    /// </summary>
    public override void SetHP(float hp)
    {
        mHP.Reset(Mathf.Clamp(hp, 0, MaxHP));
        if (mLifebar != null)
        {
            mLifebar.SetValue(HP / MaxHP);
        }
        if (HP <= 0)
        {
            if (mLifebar.ChangeColor())
            {
                // The refill puts HP above 0, so this nested call does not repeat the bar change.
                SetHP(MaxHP);
                GamePreload gamePreload = GameScene.Singleton.PreloadStuff;
                for (int i = 0; i < 2; i++)
                {
                    string name = ResourceNameUtil.BuildResourceName(
                        20007,
                        ResourceCatelog.ITEM,
                        ResourceDetail.PREFAB);
                    GameObject g = gamePreload
                        .FetchPreloadedItem(name, AssetsManager.ResType.Item, true);
                    if (g != null)
                    {
                        g.SetActive(true);
                        g.transform.position = transform.position;
                        Item it = g.GetComponent<Item>();
                        if (it != null)
                        {
                            it.Initialize();
                        }
                    }
                    else
                    {
                        KXDebug.LogError("找不到Item预制物体： " + name);
                    }
                }
                
                List<OrderSchedule> oss = mPhasesSchedules[mPhase].OrderSchedules;
                // mOrder already points past the order that was playing, so step back one,
                // wrapping to the last order, to end that order (abilities and emitters) here.
                if (mOrder > 0)
                {
                    mOrder--;
                }
                else
                {
                    mOrder = oss.Count - 1;
                }
                List<BossEmitterSchedule> iterateEss = oss[mOrder].EmitterSchedules;
                for (int j = 0; j < iterateEss.Count; j++)
                {
                    EndRemove(iterateEss[j]);
                }
                // mPhase is set from the new state below, so a phase must have been parsed at that
                // index for later lookups in mPhasesSchedules.
                mAttackState = (AttackState)((int)mAttackState + 1);
                
                if(mAttackStateArgs != null)
                {
                    mAttackStateArgs(this, (int)mAttackState);
                }

                mOrder = 0;
                mPhase = (int)mAttackState;

                mCurAction = ChangeAttackStateUpdate;

                // During the pause the boss switches to Translate and the hero is told to move.
                SetBehavior2Switch((int)Actor.Behaviors.Translate);

                GameScene.Singleton.mSuperMan.SetBehavior2Switch(BasicSuperManBehaviors.MOVE);
                Invincible = true;
            }
            else
            {
                Die();
                KXDebug.Log("boss死亡");
            }
        }
    }
    /// <summary>
    /// Queues a behaviour in a single slot for OnGameUpdate, so the last call before the next frame
    /// wins. Requests are dropped while the current behaviour is Survival; while value holds
    /// "PopLocking", only the die-first switch gets through.
    /// </summary>
    private void SetBehavior2Switch(int i)
    {
        if (BehaviorFSM.CurrentBehavior != (int)Actor.Behaviors.Survival)
        {
            if (!value.ContainsKey("PopLocking") || i == (int)BasicBossBehaviors.BasicBossBehaviorSwitchs.AsDieFirstStationaryAndAttack)
            {
                mBehavior2Switch = i;
            }
        }
    }
    /// <summary>
    /// After more than 2 s of scaled time the new phase starts: vulnerability returns, OrderAttack
    /// plays the phase's first order, a living hero returns to Idle, and the hook removes itself.
    /// </summary>
    private void ChangeAttackStateUpdate(float dt)
    {
        mChangeAttackStateDT += dt;
        if (mChangeAttackStateDT > 2f)
        {
            mChangeAttackStateDT = 0;
            Invincible = false;
            OrderAttack();
            SuperMan sm = GameScene.Singleton.mSuperMan;
            if (sm != null && sm.IsAlive)
            {
                GameScene.Singleton.mSuperMan.BehaviorFSM.Switch2((int)Actor.Behaviors.Idle);
            }
            mCurAction = null;
        }
    }

    /// <summary>
    /// Syncs animation speed even while paused, then returns if dt is not positive. The incoming dt
    /// only gates the frame; the work below uses the scene's TimeDelta times SelfTimeScale.
    /// </summary>
    public override void OnGameUpdate(float dt)
    {
        if (mAnimator != null)
        {
            mAnimator.SyncGameSceneTimeScale();
        }

        if(dt <= 0)
        {
            return;
        }
        dt = GameScene.Singleton.TimeDelta * SelfTimeScale;

        SetActorTarget(GameScene.Singleton.mSuperMan);

        if (mBehaviorFSM != null)
        {
            // -1 means nothing is pending; the path node's behaviour duration is applied along
            // with the switch.
            if (mBehavior2Switch >= 0)
            {
                mPathBehaviorTimedout = mNextBehaviorTimedout;
                mBehaviorFSM.Switch2(mBehavior2Switch);
                mBehavior2Switch = -1;
            }

            mBehaviorFSM.UpdateBehaviors();
            
        }
        if (Towards2Target)
        {
            TowardsToTarget();
        }

        // Zeroes pitch after any turning, leaving yaw and roll as they are.
        Quaternion quat = transform.rotation;
        Vector3 angle = quat.eulerAngles;
        angle.x = 0;
        quat.eulerAngles = angle;
        transform.rotation = quat;

        // Snapshots of both maps, so an update that adds or removes an ability or buff does not
        // break the dictionary enumeration.
        List<BasicAbility> abilities = new List<BasicAbility>();
        List<Buff> buffs = new List<Buff>();

        foreach (var kv in mAbilityMap)
        {
            abilities.Add(kv.Value);
        }
        foreach (var kv in mBuffMap)
        {
            buffs.Add(kv.Value);
        }

        for (int i = 0; i < abilities.Count; i++)
        {
            abilities[i].OnGameUpdate(dt);

        }
        for (int i = 0; i < buffs.Count; i++)
        {
            buffs[i].OnGameUpdate(dt);
        }

        // Regen applies once per second of scaled time, as a fraction of MaxHP: MaxHP 1000 with
        // RegenHP 0.01 adds 10 HP, through SetHP so the clamp holds.
        if(RegenHP != 0 && HP != MaxHP)
        {
            mRegenHPDT += dt;
            if(mRegenHPDT >= 1)
            {
                float value = MaxHP * RegenHP;
                SetHP(HP + value);
                mRegenHPDT = 0f;
            }
        }
        if (mAnimator != null)
        {
            if (mAnimator.SpineAnim != null)
            {
                // Hit flash: the weight rises over the first 0.125 s, then falls as (TwinkleTime -
                // timer) / 0.125; with TwinkleTime 0.25 it peaks at 1 at 0.125 s and is 0.5 at
                // 0.1875 s.
                if (mTwinkleTimer < TwinkleTime)
                {
                    mTwinkleTimer += dt;
                    float tempdt = 0;
                    float tempTime = 0.125f;
                    if (mTwinkleTimer < tempTime)
                    {
                        tempdt = mTwinkleTimer / tempTime;
                     }
                    else
                    {
                        tempdt = (TwinkleTime - mTwinkleTimer) / tempTime;
                    }
                    Material mat;
                    BossAnimator ba = mAnimator as BossAnimator;
                    for (int i = 0; i < ba.SpineAnims.Count; i++)
                    {
                        mat = ba.SpineAnims[i].renderer.material;
                        mat.SetFloat("_TwinkeWeight", tempdt);
                    }
                    // The last frame can overshoot and leave a negative weight, so the weight is
                    // forced to 0.
                    if (mTwinkleTimer >=  TwinkleTime)
                    {
                        for (int i = 0; i < ba.SpineAnims.Count; i++)
                        {
                            mat = ba.SpineAnims[i].renderer.material;
                            mat.SetFloat("_TwinkeWeight", 0);
                        }
                    }
                }
            }
        }
        // Runs last, after the behaviours and abilities have updated this frame.
        if (mCurAction != null)
        {
            mCurAction(dt);
        }
    }

    /// <summary>
    /// Kept until the next behaviour switch, which copies it into mPathBehaviorTimedout.
    /// </summary>
    public override void OnNodeNotify(NPPath.Pt pt)
    {
        mNextBehaviorTimedout = pt.BehaviorDuration;
    }
    /// <summary>
    /// Runs the PathEnd callbacks, then connects the animator's Start and End events; before this,
    /// attack clips do not reach BeginAnimation.
    /// </summary>
    public override void OnPathEnd(GameObject g)
    {
        if (PathEnd.Count > 0)
        {
            EventDelegate.Execute(PathEnd);
        }
        
        BossAnimator ba = mAnimator as BossAnimator;
        ba.Start += new BossAnimator.BeginEndDelegate(BeginAnimation);
        ba.End += new BossAnimator.BeginEndDelegate(EndAnimation);
    }


    public override void OnHit(double damage)
    {
        base.OnHit(damage);
        if (IsDead || damage == 0 || Invincible)
            return;
    }

    /// <summary>
    /// Death is only requested as a behaviour switch, and this value is the one that passes the
    /// PopLocking filter.
    /// </summary>
    public override void Die()
    {
        SetBehavior2Switch((int)BasicBossBehaviors.BasicBossBehaviorSwitchs.AsDieFirstStationaryAndAttack);
    }

    public override void Destroy()
    {
        // The life bar sits under the UI root, so it goes with its boss here.
        if (mLifebar != null)
        {
            Destroy(mLifebar.gameObject);
        }
        ItemsDropped();
        base.Destroy();
    }

    /// <summary>
    /// Visits children before the node itself, so deeper skeletons come ahead of their parents in
    /// the list; a tree with no SkeletonAnimation leaves the list unchanged.
    /// </summary>
    public void FindAllChilds(List<SkeletonAnimation> spineAnims, Transform tr)
    {
        if (tr.childCount > 0)
        {
            for (int i = 0; i < tr.childCount; i++)
            {
                FindAllChilds(spineAnims,tr.GetChild(i));
            }
        }
        SkeletonAnimation sa = tr.GetComponent<SkeletonAnimation>();
        if (sa != null)
        {
            spineAnims.Add(sa);
        }
    }
}
