using System;
using System.Collections.Generic;
using UnityEngine;
using Emitter;

/// <summary>
/// Anything that takes part in a battle: HP, hits, death, emitters, abilities and buffs. GameScene
/// calls OnGameInitialize and OnGameStart once, then OnGameUpdate every frame. The base update is
/// a plain enemy aircraft: it fires its emitters while the battle runs.
/// </summary>
public class Actor : MonoBehaviour
{
	public enum ActorType
	{
		Aircraft,
		Boss
	}

	// FSM ids shared with the hero (IDLE 0, TRANS_FORM 2) and the boss (Survival 1 is its entry,
	// when queued switches are dropped; Translate 2 its phase change; Walking 3).
	public enum Behaviors
	{
		Idle = 0,
		Survival = 1,
		Translate = 2,
		Walking = 3
	}

	public enum ForceType
	{
		Player,
		Enemy
	}

	public string DieEffect = string.Empty;
	// Fraction of MaxHP regenerated per second.
	public float RegenHP;
	public float TwinkleTime = 0.25f;
	public bool Towards2Target;
	public List<EventDelegate> PathEnd = new List<EventDelegate>();
	[SerializeField]
	protected float mMaxHP = 100;

	protected SecureFloat mHP = new SecureFloat();
	protected ActorAnimator mAnimator;
	protected ActorBehaviorFSM mBehaviorFSM;
	protected ActorBehaivorProvider mBehaviorProvider;
	protected int mBehavior2Switch = -1;
	protected Dictionary<Type, BasicAbility> mAbilityMap = new Dictionary<Type, BasicAbility>();
	protected Dictionary<Type, Buff> mBuffMap = new Dictionary<Type, Buff>();
	protected List<EmitterParent> mEmitters = new List<EmitterParent>();
	protected Lifebar mLifebar;
	protected float mNextBehaviorTimedout;
	protected float mPathBehaviorTimedout;
	protected float mRegenHPDT;
	protected float mTwinkleTimer = float.MaxValue;
	private Actor mTarget;
	private float mSelfTimeScale = 1f;

	public bool Invincible { get; set; }
	public bool IsDead { get; set; }

	public bool IsAlive
	{
		get { return !IsDead; }
	}

	public float HP
	{
		get { return mHP.Value; }
	}

	public float MaxHP
	{
		get { return mMaxHP; }
	}

	public float SelfTimeScale
	{
		get { return mSelfTimeScale; }
	}

	public virtual ForceType Force
	{
		get { return ForceType.Enemy; }
	}

	public ActorAnimator ActorAnimator_
	{
		get { return mAnimator; }
	}

	public ActorBehaviorFSM BehaviorFSM
	{
		get { return mBehaviorFSM; }
	}

	void Awake()
	{
		mHP.Reset(mMaxHP);
	}

	public virtual ActorType GetActorType()
	{
		return ActorType.Aircraft;
	}

	public virtual void OnGameInitialize()
	{
		EmitterParent[] emitters = GetComponentsInChildren<EmitterParent>(true);
		for (int i = 0; i < emitters.Length; i++)
		{
			emitters[i].SetOwner(this);
			emitters[i].SetForce(Force);
			InitialAddEmiter(emitters[i]);
		}
		SetActorTarget(GameScene.Singleton.mSuperMan);
	}

	public virtual void OnGameStart()
	{
	}

	public virtual void OnGameUpdate(float dt)
	{
		if (mAnimator != null)
		{
			mAnimator.SyncGameSceneTimeScale();
		}
		if (Towards2Target)
		{
			TowardsToTarget();
		}
		if (Game.Singleton.IsInCurrentState(GameState.States.Battle))
		{
			for (int i = 0; i < mEmitters.Count; i++)
			{
				mEmitters[i].OnGameUpdate(dt * SelfTimeScale);
			}
		}
	}

	public virtual void OnNodeNotify(NPPath.Pt pt)
	{
	}

	public virtual void OnPathEnd(GameObject g)
	{
		EventDelegate.Execute(PathEnd);
	}

	public virtual void OrderAttack()
	{
	}

	/// <summary>
	/// Called by GameScene for a boss after its config is loaded.
	/// </summary>
	public virtual void Createlifebg()
	{
	}

	/// <summary>
	/// Hits are ignored while invincible or dead; otherwise the hit flashes, shows its damage and
	/// lowers HP.
	/// </summary>
	public virtual void OnHit(double damage)
	{
		if (Invincible || IsDead)
		{
			return;
		}
		mTwinkleTimer = 0;
		GameObject g = AssetsManager.Singleton.LoadGameObjectByResType("FloatingDamageValue",
			AssetsManager.RestType2PathName(AssetsManager.ResType.Effect), AssetsManager.ResType.Effect, true);
		if (g != null)
		{
			g.GetComponent<FloatingDamageValue>().DisplayDamageValueTagWorldPoint(transform.position, (long)damage, Vector3.up, 60f);
		}
		SetHP(HP - (float)damage);
	}

	public virtual void SetHP(float hp)
	{
		mHP.Reset(Mathf.Clamp(hp, 0, MaxHP));
		if (HP <= 0 && !IsDead)
		{
			Die();
		}
	}

	public void SetMaxHP(float maxHP)
	{
		mMaxHP = maxHP;
		mHP.Reset(maxHP);
	}

	public virtual void Die()
	{
		IsDead = true;
		ItemsDropped();
		Destroy();
	}

	public virtual void Destroy()
	{
		GameScene.Singleton.RemoveActor(this);
		Destroy(gameObject);
	}

	/// <summary>
	/// A boss always leaves a 20007 power-up; every actor rolls the stage's drop list.
	/// </summary>
	public void ItemsDropped()
	{
		if (GetActorType() == ActorType.Boss)
		{
			DropItem(20007);
		}
		List<WaveItemInfo> items = GameScene.Singleton.GameMode.GetStageItems();
		for (int i = 0; i < items.Count; i++)
		{
			if (UnityEngine.Random.value < items[i].Rate)
			{
				DropItem(items[i].ItemId);
			}
		}
	}

	private void DropItem(int id)
	{
		string name = ResourceNameUtil.BuildResourceName(id, ResourceCatelog.ITEM, ResourceDetail.PREFAB);
		GameObject g = GameScene.Singleton.PreloadStuff.FetchPreloadedItem(name, AssetsManager.ResType.Item, true);
		if (g == null)
		{
			KXDebug.LogError("找不到Item预制物体： " + name);
			return;
		}
		g.transform.position = transform.position;
		g.GetComponent<Item>().Initialize();
	}

	public void AddAbility(BasicAbility ability)
	{
		mAbilityMap[ability.GetType()] = ability;
	}

	public void InitialAddEmiter(EmitterParent emitter)
	{
		mEmitters.Add(emitter);
	}

	public void SetActorTarget(Actor target)
	{
		mTarget = target;
	}

	public void TowardsToTarget()
	{
		if (mTarget == null)
		{
			return;
		}
		Vector3 dir = mTarget.transform.position - transform.position;
		dir.y = 0;
		if (dir != Vector3.zero)
		{
			transform.rotation = Quaternion.LookRotation(dir);
		}
	}
}
