using UnityEngine;

/// <summary>
/// Hero state machine. Each Update returns the id of the state to run next, and returning its own
/// id stays put. All working values are static, so every hero shares one drag anchor, rage timer
/// and transform timer.
/// </summary>
public class BasicSuperManBehaviors : ActorBehaivorProvider
{
	public const int IDLE = 0;

	public const int SPAWN = 1;

	public const int TRANS_FORM = 2;

	public const int DIE = 3;

	public const int MOVE = 4;

	public const int ATTACK = 5;

	public const int MOVE_ATTACK = 6;

	public const int RAGE_ATTACK = 7;

	public const int RAGE_MOVE_ATTACK = 8;

	private const float DraggingDelay = 0.4f;

	private static Vector3 msLastDraggingPos = Vector3.zero;

	private static Vector3 mBeganPos = Vector3.zero;

	private static Vector3 mBeganPos2 = Vector3.zero;

	private static Vector3 mDestination = Vector3.zero;

	private static float msDraggingDelay = 0.4f;

	private static float mSpeed = 15f;

	private static bool SMback = false;

	private static float orthographicSize = 0f;

	private static float mRageDT = 0f;

	private static float mTransFormDT = 0f;

	private static float mTransFormTime = 0f;

	public override bool InitializeFSM(ActorBehaviorFSM fsm)
	{
		// The ids passed here must match the constants above. Both rage states share RageEnter and
		// RageLeave, which skip a switch from one rage state to the other.
		fsm.InitialAddBehavior(new ActorBehavior(1, SpawnEnter, SpawnUpdate, SpawnLeave, null, "Spawn"));
		fsm.InitialAddBehavior(new ActorBehavior(0, IdleEnter, IdleUpdate, IdleLeave, null, "Idle"));
		fsm.InitialAddBehavior(new ActorBehavior(4, MoveEnter, MoveUpdate, MoveLeave, null, "Move"));
		fsm.InitialAddBehavior(new ActorBehavior(5, AttackEnter, AttackUpdate, AttackLeave, null, "Attack"));
		fsm.InitialAddBehavior(new ActorBehavior(6, MoveNAttackEnter, MoveNAttackUpdate, MoveNAttackLeave, null, "MoveNAttack"));
		fsm.InitialAddBehavior(new ActorBehavior(7, RageEnter, RageAttackUpdate, RageLeave, null, "RAGE_ATTACK"));
		fsm.InitialAddBehavior(new ActorBehavior(8, RageEnter, RageMoveAttaackUpdate, RageLeave, null, "RAGE_MOVE_ATTACK"));
		fsm.InitialAddBehavior(new ActorBehavior(2, TransFormEnter, TransFormUpdate, TransFormLeave, null, "Transform"));
		fsm.InitialAddBehavior(new ActorBehavior(3, DieEnter, DieUpdate, DieLeave, null, "DIE"));
		// Cleared so a new level starts with the fly-in leg of Spawn, not the return leg.
		SMback = false;
		return true;
	}

	public override void Reset()
	{
	}

	public static void IdleEnter(Actor ac, ActorBehavior last)
	{
		(ac as SuperMan).IteraterEmiters(delegate(Emitter.EmitterParent be)
		{
			be.gameObject.SetActive(false);
		});
	}

	public static int IdleUpdate(Actor ac)
	{
		return 0;
	}

	public static void IdleLeave(Actor ac, ActorBehavior next)
	{
		(ac as SuperMan).IteraterEmiters(delegate(Emitter.EmitterParent be)
		{
			be.gameObject.SetActive(true);
		});
	}

	public static void SpawnEnter(Actor ac, ActorBehavior last)
	{
		// The camera starts zoomed in at 5. The return leg of Spawn widens it to the target set
		// below.
		Camera.main.camera.orthographicSize = 5f;
		if (Game._GameMode == Game.GameMode.Endless)
		{
			orthographicSize = 10f;
		}
		else
		{
			orthographicSize = 9.5f;
		}
	}

	public static int SpawnUpdate(Actor ac)
	{
		SuperMan superman = ac as SuperMan;
		float num = ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
		Vector3 superStayPoint = GameScene.Singleton.SuperStayPoint;
		// Spawn runs twice. First it flies forward and hands off to Transform (2). Transform then
		// returns 1, and with SMback set the hero glides to the stay point.
		if (SMback)
		{
			float num2 = Vector3.Distance(superman.transform.position, superStayPoint);
			// Idle (0) is reached only once the hero is within 0.15 of the stay point and the zoom
			// is within 0.01 of its target (the Lerp below never quite arrives).
			if (num2 <= 0.15f && Camera.main.camera.orthographicSize >= orthographicSize - 0.01f)
			{
				SMback = false;
				return 0;
			}
			if (num2 > 0.15f)
			{
				Vector3 normalized = (superStayPoint - superman.transform.position).normalized;
				// Speed equals the remaining distance, so the approach eases out. At distance 3
				// and dt 0.02 the hero moves 0.06 this frame.
				float magnitude = num2 / 1f;
				superman.transform.position += normalized * magnitude * num;
			}
			if (Camera.main.camera.orthographicSize < orthographicSize)
			{
				float currentSize = Camera.main.camera.orthographicSize;
				// The blend factor grows with the current size. At size 5 and dt 0.02 it is 0.025,
				// which takes 5 toward 10 by 0.125.
				float num3 = Mathf.Lerp(currentSize, orthographicSize, currentSize / 4f * num);
				Camera.main.camera.orthographicSize = num3;
			}
		}
		else if (superman.transform.position.z <= (superStayPoint * 0.1f).z)
		{
			superman.transform.position += Vector3.forward * 10f * num;
		}
		else
		{
			SMback = true;
			return 2;
		}
		return 1;
	}

	public static void SpawnLeave(Actor ac, ActorBehavior next)
	{
	}

	/// <summary>
	/// Re-anchors the drag to where the pointer hits now, so the next drag delta does not jump from
	/// a stale point.
	/// </summary>
	public static void RestoreGlobalBehaviorParams(bool restoreInput)
	{
		if (restoreInput)
		{
			msDraggingDelay = 0.4f;
			if (RawInput.IsPressing())
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hitInfo;
				if (Physics.Raycast(ray, out hitInfo))
				{
					msLastDraggingPos = hitInfo.point;
				}
			}
		}
	}

	private static void UpdateDragging(SuperMan superMan, float dt)
	{
		// A hero that is off screen and outside the scene rectangle is pulled back onto its edge.
		if (GameScene.Singleton.invisible(superMan.transform.position) && (superMan.transform.position.x <= Game.SceneZero.x || superMan.transform.position.x >= Game.SceneWidth || superMan.transform.position.z <= Game.SceneZero.y || superMan.transform.position.z >= Game.SceneHeight))
		{
			Vector3 position = superMan.transform.position;
			position.x = Mathf.Clamp(position.x, Game.SceneZero.x, Game.SceneWidth);
			position.z = Mathf.Clamp(position.z, Game.SceneZero.y, Game.SceneHeight);
			superMan.transform.position = position;
		}
		bool flag = true;
		KXTutorial singleton = KXTutorial.Singleton;
		if (singleton.HasEvent && singleton.IsInputBlocked)
		{
			// While the tutorial blocks input, only the ExceptSuperMan mode lets the hero move.
			flag = singleton.CurEvent.mInputBlockFlag == TutorialEvent.InputBlock.ExceptSuperMan;
			if (!flag)
			{
				return;
			}
		}
		bool flag2 = false;
		float num = 2.5f;
		if (Game.Singleton.GameVersion == Game._GameVersion.TV)
		{
			flag2 = (Input.anyKey || Input.anyKeyDown);
			// On TV the first key-down frame moves at 2.5 and held keys move at 5.
			num = ((!Input.anyKeyDown) ? 5f : 2.5f);
		}
		else
		{
			flag2 = RawInput.IsPressing();
		}
		if (flag2 && GameScene.Singleton.GameTimeScale != 0f)
		{
			msDraggingDelay = 0.040000003f;
			RaycastHit hitInfo;
			Vector3 position4 = Input.mousePosition;
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				// Mobile reads the first touch. This assumes a touch exists whenever the press is
				// reported.
				position4 = Input.touches[0].position;
			}
			Ray ray = Camera.main.ScreenPointToRay(position4);
			if (Physics.Raycast(ray, out hitInfo))
			{
				// On the press frame, both the pointer hit and the hero position are stored. The
				// hero then keeps its offset from the finger instead of snapping under it.
				if (RawInput.IsPressed())
				{
					mBeganPos = hitInfo.point;
					mBeganPos2 = superMan.transform.position;
				}
				msLastDraggingPos = hitInfo.point;
			}
			Vector3 zero = Vector3.zero;
			Vector3 zero2 = Vector3.zero;
			if (Game.Singleton.GameVersion == Game._GameVersion.TV)
			{
				// TV limits x to the letterboxed game area. If this width is 1080 on a 1920-wide
				// screen, each margin is 420 and x runs from 420 to 1500 pixels.
				float num2 = (float)Game.Singleton.GameAreaW * (float)Screen.width / Game.Singleton.StandardAspectH;
				float num3 = ((float)Screen.width - num2) * 0.5f;
				zero = Vector3.right * num3;
				zero2 = Vector3.right * ((float)Screen.width - num3);
			}
			else
			{
				zero2 = Vector3.right * Screen.width;
			}
			Vector3 vector2 = superMan.transform.position + (hitInfo.point - msLastDraggingPos) * superMan.MoveSpeed;
			zero = Camera.main.ScreenToWorldPoint(zero);
			zero2 = Camera.main.ScreenToWorldPoint(zero2);
			if (Game.Singleton.GameVersion == Game._GameVersion.TV)
			{
				float axisRaw = Input.GetAxisRaw("Horizontal");
				float axisRaw2 = Input.GetAxisRaw("Vertical");
				Vector3 zero3 = Vector3.zero;
				zero3.Set(axisRaw, 0f, axisRaw2);
				// Normalised so diagonal input is no faster than a single axis.
				zero3 = zero3.normalized * num * dt;
				superMan.transform.position += zero3;
				vector2 = superMan.transform.position;
				superMan.transform.position = new Vector3(Mathf.Clamp(vector2.x, zero.x, zero2.x), 0f, Mathf.Clamp(vector2.z, Game.SceneZero.y, Game.SceneHeight));
			}
			else
			{
				mDestination = mBeganPos2 + msLastDraggingPos - mBeganPos;
				mDestination.y = 0f;
				mDestination = new Vector3(Mathf.Clamp(mDestination.x, zero.x, zero2.x), 0f, Mathf.Clamp(mDestination.z, Game.SceneZero.y, Game.SceneHeight));
				Vector3 normalized2 = (mDestination - superMan.transform.position).normalized;
				mSpeed = 15f;
				// When an Obstacle on the LaserActive layer lies within 1 unit ahead, speed drops
				// from 15 to 6.
				if (Physics.Raycast(superMan.transform.position, normalized2, out hitInfo, 1f, 1 << LayerMask.NameToLayer("LaserActive")) && hitInfo.collider.tag == "Obstacle")
				{
					mSpeed = 6f;
				}
				// MoveTowards never overshoots the clamped destination.
				superMan.transform.position = Vector3.MoveTowards(superMan.transform.position, mDestination, mSpeed * dt);
			}
		}
	}

	public static void MoveEnter(Actor ac, ActorBehavior last)
	{
		ac.ActorAnimator_.SwitchAnimation(6, 1f);
		(ac as SuperMan).IteraterEmiters(delegate(Emitter.EmitterParent be)
		{
			be.gameObject.SetActive(false);
		});
	}

	public static int MoveUpdate(Actor ac)
	{
		float dt = ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
		UpdateDragging((SuperMan)ac, dt);
		return 4;
	}

	public static void MoveLeave(Actor ac, ActorBehavior next)
	{
		(ac as SuperMan).IteraterEmiters(delegate(Emitter.EmitterParent be)
		{
			be.gameObject.SetActive(true);
		});
	}

	public static void AttackEnter(Actor ac, ActorBehavior last)
	{
		ac.ActorAnimator_.SwitchAnimation(6, 1f);
	}

	public static int AttackUpdate(Actor ac)
	{
		SuperMan superman = ac as SuperMan;
		float dt = ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
		superman.IteraterEmiters(delegate(Emitter.EmitterParent be)
		{
			be.OnGameUpdate(dt);
		});
		// Reaching attack4 enters rage. The switch is requested directly and the rage id is also
		// returned.
		if (superman.attackState == SuperMan.AttackState.attack4)
		{
			superman.BehaviorFSM.Switch2(7, false);
			return 7;
		}
		return 5;
	}

	public static void AttackLeave(Actor ac, ActorBehavior next)
	{
	}

	public static void MoveNAttackEnter(Actor ac, ActorBehavior last)
	{
		ac.ActorAnimator_.SwitchAnimation(6, 1f);
	}

	public static int MoveNAttackUpdate(Actor ac)
	{
		SuperMan superMan = ac as SuperMan;
		float dt = ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
		superMan.IteraterEmiters(delegate(Emitter.EmitterParent be)
		{
			be.OnGameUpdate(dt);
		});
		if (superMan.attackState == SuperMan.AttackState.attack4)
		{
			superMan.BehaviorFSM.Switch2(8, false);
			return 8;
		}
		UpdateDragging(superMan, dt);
		return 6;
	}

	public static void MoveNAttackLeave(Actor ac, ActorBehavior next)
	{
	}

	public static void RageEnter(Actor ac, ActorBehavior last)
	{
		if (last != null && (last.Id == RAGE_ATTACK || last.Id == RAGE_MOVE_ATTACK))
		{
			return;
		}
		SuperMan superMan = ac as SuperMan;
		superMan.ActorAnimator_.SwitchAnimation(7, 1f);
		GameObject gameObject = AssetsManager.Singleton.LoadGameObjectByResType("Eff_Item_PowerMax_Player", AssetsManager.RestType2PathName(AssetsManager.ResType.Effect), AssetsManager.ResType.Effect, true, false);
		if (gameObject != null)
		{
			SpecialEffect component = gameObject.GetComponent<SpecialEffect>();
			if (component != null)
			{
				gameObject.transform.position = new Vector3(Camera.main.transform.position.x, 0f, Camera.main.transform.position.z);
				component.PrefabName = "Eff_Item_PowerMax_Player";
				component.Initialize();
			}
		}
		else
		{
			KXDebug.LogError("找不到Eff_Item_PowerMax_Player效果，请检查名字！");
		}
		// The rage timer is loaded from the hero's duration. It is counted down in both rage
		// updates.
		mRageDT = superMan.RageDurationTime;
		superMan.AddMultipleScore(1f);
		if (superMan.PowerMax_Effect != null && !superMan.PowerMax_Effect.activeSelf)
		{
			superMan.PowerMax_Effect.SetActive(true);
		}
	}

	public static int RageAttackUpdate(Actor ac)
	{
		SuperMan superman = ac as SuperMan;
		float dt = ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
		superman.IteraterEmiters(delegate(Emitter.EmitterParent be)
		{
			be.OnGameUpdate(dt);
		});
		mRageDT -= dt;
		// Rage ends only once the timer has run out and the state is still attack4. Both
		// attack-state fields drop to attack3 before returning to Attack or MoveNAttack.
		if (mRageDT <= 0f && superman.attackState == SuperMan.AttackState.attack4 && superman.attackState == SuperMan.AttackState.attack4)
		{
			superman.ActorAnimator_.SwitchAnimation(7, 1f);
			superman.mAttackState = SuperMan.AttackState.attack3;
			superman.attackState = SuperMan.AttackState.attack3;
			return 5;
		}
		return 7;
	}

	public static int RageMoveAttaackUpdate(Actor ac)
	{
		SuperMan superman = ac as SuperMan;
		float dt = ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
		superman.IteraterEmiters(delegate(Emitter.EmitterParent be)
		{
			be.OnGameUpdate(dt);
		});
		mRageDT -= dt;
		if (mRageDT <= 0f && superman.attackState == SuperMan.AttackState.attack4 && superman.attackState == SuperMan.AttackState.attack4)
		{
			superman.ActorAnimator_.SwitchAnimation(7, 1f);
			superman.mAttackState = SuperMan.AttackState.attack3;
			superman.attackState = SuperMan.AttackState.attack3;
			return 6;
		}
		UpdateDragging(superman, dt);
		return 8;
	}

	public static void RageLeave(Actor ac, ActorBehavior next)
	{
		if (next.Id == RAGE_ATTACK || next.Id == RAGE_MOVE_ATTACK)
		{
			return;
		}
		SuperMan superMan = ac as SuperMan;
		// The score call and effect shutdown run only if the effect is still showing.
		if (superMan.PowerMax_Effect != null && superMan.PowerMax_Effect.activeSelf)
		{
			superMan.AddMultipleScore(1f);
			superMan.PowerMax_Effect.SetActive(false);
		}
	}

	public static void TransFormEnter(Actor ac, ActorBehavior last)
	{
		SuperMan superMan = ac as SuperMan;
		mTransFormDT = 0f;
		superMan.ActorAnimator_.SpineAnim.loop = false;
		superMan.ActorAnimator_.SwitchAnimation(2, 1f);
		// The duration is read from the transform animation just set. If track 0 is empty, the
		// previous value is kept.
		Spine.TrackEntry current = superMan.ActorAnimator_.SpineAnim.state.GetCurrent(0);
		if (current != null)
		{
			mTransFormTime = current.Animation.Duration;
		}
		for (int i = 0; i < superMan.Pet.Count; i++)
		{
			// Pets are parented to the hero, so the pet points below are local to it.
			superMan.Pet[i].transform.parent = superMan.transform;
			superMan.Pet[i].OnGameStart();
		}
	}

	public static int TransFormUpdate(Actor ac)
	{
		SuperMan superMan = ac as SuperMan;
		float num = ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
		mTransFormDT += num;
		if (mTransFormDT > mTransFormTime)
		{
			// When the transform time is up, ReadyGo is shown 0.2s later and Spawn resumes for the
			// return leg.
			Timer.Singleton.SetSchedule(0.2f, delegate
			{
				GameScene.Singleton.ShowReadyGo();
			});
			return 1;
		}
		for (int i = 0; i < superMan.Pet.Count; i++)
		{
			Vector3 b = Vector3.zero;
			b = ((i != 0) ? superMan.PetPoint2 : superMan.PetPoint1);
			// The first pet goes to PetPoint1 and the rest go to PetPoint2. At dt 0.02 each closes
			// 6% of its remaining gap per frame.
			Vector3 vector = Vector3.Lerp(superMan.Pet[i].transform.localPosition, b, num * 3f);
			superMan.Pet[i].transform.localPosition = vector;
		}
		return 2;
	}

	public static void TransFormLeave(Actor ac, ActorBehavior next)
	{
	}

	public static void DieEnter(Actor ac, ActorBehavior last)
	{
	}

	public static int DieUpdate(Actor ac)
	{
		// Die never leaves on its own.
		return 3;
	}

	public static void DieLeave(Actor ac, ActorBehavior next)
	{
	}
}
