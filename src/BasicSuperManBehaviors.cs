/*
 * Supplies the state-machine behaviors for the SuperMan hero. InitializeFSM registers enter,
 * update and leave callbacks for spawn, idle, move, attack, move-and-attack, two rage states,
 * transform and die, and each update returns a state id, its own to stay put. Spawn control runs
 * from a forward flight to Transform, then back to Spawn for a glide to the stay point and a
 * camera zoom-out, and then to Idle. The attack states switch to their rage counterparts when
 * attackState reaches attack4 and return once the rage timer runs out. All scratch state is
 * static, so every SuperMan shares the drag anchors, camera target size, rage countdown and
 * transform timer.
 */
using UnityEngine;

public class BasicSuperManBehaviors : ActorBehaivorProvider
{
	/// <summary>
	/// State ids registered in InitializeFSM and returned by the update methods.
	/// </summary>
	public const int IDLE = 0;

	public const int SPAWN = 1;

	public const int TRANS_FORM = 2;

	public const int DIE = 3;

	public const int MOVE = 4;

	public const int ATTACK = 5;

	public const int MOVE_ATTACK = 6;

	public const int RAGE_ATTACK = 7;

	public const int RAGE_MOVE_ATTACK = 8;

	/// <summary>
	/// Seconds; RestoreGlobalBehaviorParams resets msDraggingDelay to this, and UpdateDragging sets
	/// it to a tenth (0.04) while pressing.
	/// </summary>
	private const float DraggingDelay = 0.4f;

	private static Vector3 msLastDraggingPos = Vector3.zero;

	/// <summary>
	/// World point under the pointer when a press began; mBeganPos2 holds the hero position at that
	/// moment, and the drag destination is mBeganPos2 plus how far the pointer has moved since.
	/// </summary>
	private static Vector3 mBeganPos = Vector3.zero;

	private static Vector3 mBeganPos2 = Vector3.zero;

	private static Vector3 mDestination = Vector3.zero;

	private static float msDraggingDelay = DraggingDelay;

	/// <summary>
	/// Reset to 15 on every drag frame and lowered to 6 when an obstacle lies within 1 unit ahead.
	/// </summary>
	private static float mSpeed = 15f;

	/// <summary>
	/// False during the first Spawn pass and true after the forward flight; cleared in
	/// InitializeFSM and on reaching Idle.
	/// </summary>
	private static bool SMback = false;

	/// <summary>
	/// Target camera size for the spawn zoom-out, chosen in SpawnEnter.
	/// </summary>
	private static float orthographicSize = 0f;

	/// <summary>
	/// Rage countdown in seconds, shared by both rage states and set only when rage is entered from
	/// a non-rage state, so a switch between the rage states keeps the remaining time.
	/// </summary>
	private static float mRageDT = 0f;

	private static float mTransFormDT = 0f;

	private static float mTransFormTime = 0f;

	public override bool InitializeFSM(ActorBehaviorFSM fsm)
	{
		// Both rage states share RageEnter and RageLeave, which skip a switch from one rage state to
		// the other.
		fsm.InitialAddBehavior(new ActorBehavior(SPAWN, SpawnEnter, SpawnUpdate, SpawnLeave, null, "Spawn"));
		fsm.InitialAddBehavior(new ActorBehavior(IDLE, IdleEnter, IdleUpdate, IdleLeave, null, "Idle"));
		fsm.InitialAddBehavior(new ActorBehavior(MOVE, MoveEnter, MoveUpdate, MoveLeave, null, "Move"));
		fsm.InitialAddBehavior(new ActorBehavior(ATTACK, AttackEnter, AttackUpdate, AttackLeave, null, "Attack"));
		fsm.InitialAddBehavior(new ActorBehavior(MOVE_ATTACK, MoveNAttackEnter, MoveNAttackUpdate, MoveNAttackLeave, null, "MoveNAttack"));
		fsm.InitialAddBehavior(new ActorBehavior(RAGE_ATTACK, RageEnter, RageAttackUpdate, RageLeave, null, "RAGE_ATTACK"));
		fsm.InitialAddBehavior(new ActorBehavior(RAGE_MOVE_ATTACK, RageEnter, RageMoveAttaackUpdate, RageLeave, null, "RAGE_MOVE_ATTACK"));
		fsm.InitialAddBehavior(new ActorBehavior(TRANS_FORM, TransFormEnter, TransFormUpdate, TransFormLeave, null, "Transform"));
		fsm.InitialAddBehavior(new ActorBehavior(DIE, DieEnter, DieUpdate, DieLeave, null, "DIE"));
		// Clearing the flag makes a new FSM start with the forward flight rather than the glide
		// back.
		SMback = false;
		return true;
	}

	public override void Reset()
	{
	}

	/// <summary>
	/// Emitters are hidden while idle and shown again by IdleLeave; Move does the same.
	/// </summary>
	public static void IdleEnter(Actor ac, ActorBehavior last)
	{
		(ac as SuperMan).IteraterEmiters(delegate(Emitter.EmitterParent be)
		{
			be.gameObject.SetActive(false);
		});
	}

	public static int IdleUpdate(Actor ac)
	{
		return IDLE;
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
		// The camera starts zoomed in at 5 and SpawnUpdate widens it toward orthographicSize.
		Camera.main.camera.orthographicSize = 5f;
		if (Game._GameMode == Game.GameMode.Endless)
		{
			orthographicSize = EndlessMode.BattleViewSize;
		}
		else
		{
			orthographicSize = 9.5f;
		}
	}

	public static int SpawnUpdate(Actor ac)
	{
		SuperMan superman = ac as SuperMan;
		// Scaling by the actor's own time scale lets one actor slow down without affecting the
		// scene delta.
		float dt = ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
		Vector3 superStayPoint = GameScene.Singleton.SuperStayPoint;
		// Spawn runs twice. First it flies forward and hands off to Transform. Transform then
		// returns to Spawn, and with SMback set the hero glides to the stay point.
		if (SMback)
		{
			float distance = Vector3.Distance(superman.transform.position, superStayPoint);
			// Idle is reached only once the hero is within 0.15 of the stay point and the zoom
			// is within 0.01 of its target (the Lerp below never quite arrives).
			if (distance <= 0.15f && Camera.main.camera.orthographicSize >= orthographicSize - 0.01f)
			{
				SMback = false;
				return IDLE;
			}
			if (distance > 0.15f)
			{
				Vector3 direction = (superStayPoint - superman.transform.position).normalized;
				// The step is distance times dt, so the approach slows as it closes: at distance 2
				// and dt 0.02 the hero moves 0.04.
				superman.transform.position += direction * distance * dt;
			}
			if (Camera.main.camera.orthographicSize < orthographicSize)
			{
				float currentSize = Camera.main.camera.orthographicSize;
				// The Lerp factor is currentSize/4*dt: at size 5 and dt 0.02 it is 0.025, so the
				// size goes from 5 to about 5.11 toward 9.5.
				Camera.main.camera.orthographicSize = Mathf.Lerp(currentSize, orthographicSize, currentSize / 4f * dt);
			}
		}
		else if (superman.transform.position.z <= (superStayPoint * 0.1f).z)
		{
			// Flies forward at 10 units per second until z passes a tenth of the stay point's z.
			superman.transform.position += Vector3.forward * 10f * dt;
		}
		else
		{
			// Set before returning TRANS_FORM so that the next Spawn entry glides back instead of
			// flying forward.
			SMback = true;
			return TRANS_FORM;
		}
		return SPAWN;
	}

	public static void SpawnLeave(Actor ac, ActorBehavior next)
	{
	}

	/// <summary>
	/// Resets the delay and, while pressing, rebases msLastDraggingPos on the current pointer hit
	/// so the next drag delta starts from here.
	/// </summary>
	public static void RestoreGlobalBehaviorParams(bool restoreInput)
	{
		if (restoreInput)
		{
			msDraggingDelay = DraggingDelay;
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
		// An invisible hero outside the scene rectangle (SceneZero.x to SceneWidth in x,
		// SceneZero.y to SceneHeight in z) is clamped back inside before any input is read.
		if (GameScene.Singleton.invisible(superMan.transform.position) && (superMan.transform.position.x <= Game.SceneZero.x || superMan.transform.position.x >= Game.SceneWidth || superMan.transform.position.z <= Game.SceneZero.y || superMan.transform.position.z >= Game.SceneHeight))
		{
			Vector3 position = superMan.transform.position;
			position.x = Mathf.Clamp(position.x, Game.SceneZero.x, Game.SceneWidth);
			position.z = Mathf.Clamp(position.z, Game.SceneZero.y, Game.SceneHeight);
			superMan.transform.position = position;
		}
		bool canMove = true;
		KXTutorial tutorial = KXTutorial.Singleton;
		// While a tutorial event blocks input, the hero moves only if the block is ExceptSuperMan;
		// otherwise the method returns after the clamp above.
		if (tutorial.HasEvent && tutorial.IsInputBlocked)
		{
			canMove = tutorial.CurEvent.mInputBlockFlag == TutorialEvent.InputBlock.ExceptSuperMan;
			if (!canMove)
			{
				return;
			}
		}
		bool pressing = false;
		float keySpeed = 2.5f;
		if (Game.Singleton.GameVersion == Game._GameVersion.TV)
		{
			pressing = Input.anyKey || Input.anyKeyDown;
			// Keys move at 2.5 on the frame a key goes down and at 5 while held.
			keySpeed = !Input.anyKeyDown ? 5f : 2.5f;
		}
		else
		{
			pressing = RawInput.IsPressing();
		}
		// A zero GameTimeScale skips all movement.
		if (pressing && GameScene.Singleton.GameTimeScale != 0f)
		{
			msDraggingDelay = DraggingDelay * 0.1f;
			RaycastHit hitInfo;
			Vector3 pointer = Input.mousePosition;
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				// On mobile the first touch replaces the mouse position.
				pointer = Input.touches[0].position;
			}
			Ray ray = Camera.main.ScreenPointToRay(pointer);
			if (Physics.Raycast(ray, out hitInfo))
			{
				// When IsPressed is true the drag anchors are captured: pointer hit and hero
				// position.
				if (RawInput.IsPressed())
				{
					mBeganPos = hitInfo.point;
					mBeganPos2 = superMan.transform.position;
				}
				msLastDraggingPos = hitInfo.point;
			}
			Vector3 leftEdge = Vector3.zero;
			Vector3 rightEdge = Vector3.zero;
			if (Game.Singleton.GameVersion == Game._GameVersion.TV)
			{
				// The TV playable width in pixels is GameAreaW*Screen.width/StandardAspectH,
				// centred with equal margins: for a width of 1920 and an area of 1440 the margin
				// is 240 and the edges are 240 and 1680.
				float areaWidth = (float)Game.Singleton.GameAreaW * Screen.width / Game.Singleton.StandardAspectH;
				float margin = (Screen.width - areaWidth) * 0.5f;
				leftEdge = Vector3.right * margin;
				rightEdge = Vector3.right * (Screen.width - margin);
			}
			else
			{
				rightEdge = Vector3.right * Screen.width;
			}
			Vector3 newPosition = superMan.transform.position + (hitInfo.point - msLastDraggingPos) * superMan.MoveSpeed;
			// The screen edges become world points; only their x is used for clamping.
			leftEdge = Camera.main.ScreenToWorldPoint(leftEdge);
			rightEdge = Camera.main.ScreenToWorldPoint(rightEdge);
			if (Game.Singleton.GameVersion == Game._GameVersion.TV)
			{
				float horizontal = Input.GetAxisRaw("Horizontal");
				float vertical = Input.GetAxisRaw("Vertical");
				Vector3 keyStep = Vector3.zero;
				keyStep.Set(horizontal, 0f, vertical);
				keyStep = keyStep.normalized * keySpeed * dt;
				superMan.transform.position += keyStep;
				// On TV the key step is applied directly, then x is clamped between the edges, z
				// to the scene height, and y is forced to 0.
				newPosition = superMan.transform.position;
				superMan.transform.position = new Vector3(Mathf.Clamp(newPosition.x, leftEdge.x, rightEdge.x), 0f, Mathf.Clamp(newPosition.z, Game.SceneZero.y, Game.SceneHeight));
			}
			else
			{
				// Example: press at pointer (2,0,3) with the hero at (0,0,0) and pointer now at
				// (5,0,4) gives destination (3,0,1) before clamping.
				mDestination = mBeganPos2 + msLastDraggingPos - mBeganPos;
				mDestination.y = 0f;
				mDestination = new Vector3(Mathf.Clamp(mDestination.x, leftEdge.x, rightEdge.x), 0f, Mathf.Clamp(mDestination.z, Game.SceneZero.y, Game.SceneHeight));
				Vector3 direction = (mDestination - superMan.transform.position).normalized;
				mSpeed = 15f;
				// A 1-unit ray toward the destination on the LaserActive layer slows the hero when
				// it hits a collider tagged Obstacle.
				if (Physics.Raycast(superMan.transform.position, direction, out hitInfo, 1f, 1 << LayerMask.NameToLayer("LaserActive")) && hitInfo.collider.tag == "Obstacle")
				{
					mSpeed = 6f;
				}
				// MoveTowards caps each step at mSpeed*dt and never overshoots: at 15 and dt 0.02
				// that is 0.3 units.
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
		return MOVE;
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
		// At attack4 it calls Switch2 with RAGE_ATTACK and also returns the same id.
		if (superman.attackState == SuperMan.AttackState.attack4)
		{
			superman.BehaviorFSM.Switch2(RAGE_ATTACK, false);
			return RAGE_ATTACK;
		}
		return ATTACK;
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
			superMan.BehaviorFSM.Switch2(RAGE_MOVE_ATTACK, false);
			return RAGE_MOVE_ATTACK;
		}
		// Dragging is skipped on the frame that switches to rage.
		UpdateDragging(superMan, dt);
		return MOVE_ATTACK;
	}

	public static void MoveNAttackLeave(Actor ac, ActorBehavior next)
	{
	}

	public static void RageEnter(Actor ac, ActorBehavior last)
	{
		// Coming from the other rage state skips the animation, effect, timer reset and score
		// call, so the countdown carries on.
		if (last != null && (last.Id == RAGE_ATTACK || last.Id == RAGE_MOVE_ATTACK))
		{
			return;
		}
		SuperMan superMan = ac as SuperMan;
		superMan.ActorAnimator_.SwitchAnimation(7, 1f);
		// The power-max effect is placed on the ground at the camera's x and z; a missing asset
		// only logs an error.
		GameObject effect = AssetsManager.Singleton.LoadGameObjectByResType("Eff_Item_PowerMax_Player", AssetsManager.RestType2PathName(AssetsManager.ResType.Effect), AssetsManager.ResType.Effect, true, false);
		if (effect != null)
		{
			SpecialEffect specialEffect = effect.GetComponent<SpecialEffect>();
			if (specialEffect != null)
			{
				effect.transform.position = new Vector3(Camera.main.transform.position.x, 0f, Camera.main.transform.position.z);
				specialEffect.PrefabName = "Eff_Item_PowerMax_Player";
				specialEffect.Initialize();
			}
		}
		else
		{
			KXDebug.LogError("找不到Eff_Item_PowerMax_Player效果，请检查名字！");
		}
		mRageDT = superMan.RageDurationTime;
		// AddMultipleScore(1f) is called here and again in RageLeave if PowerMax_Effect is still
		// active.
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
		// Rage ends only when the timer has run out and attackState is still attack4; both
		// attack-state fields are then set to attack3.
		if (mRageDT <= 0f && superman.attackState == SuperMan.AttackState.attack4 && superman.attackState == SuperMan.AttackState.attack4)
		{
			superman.ActorAnimator_.SwitchAnimation(7, 1f);
			superman.mAttackState = SuperMan.AttackState.attack3;
			superman.attackState = SuperMan.AttackState.attack3;
			return ATTACK;
		}
		return RAGE_ATTACK;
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
			return MOVE_ATTACK;
		}
		UpdateDragging(superman, dt);
		return RAGE_MOVE_ATTACK;
	}

	public static void RageLeave(Actor ac, ActorBehavior next)
	{
		// Moving between the two rage states keeps the effect and skips the score call.
		if (next.Id == RAGE_ATTACK || next.Id == RAGE_MOVE_ATTACK)
		{
			return;
		}
		SuperMan superMan = ac as SuperMan;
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
		// The animation does not loop, so its Duration sets how long Transform lasts.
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
			// Pets are parented to the hero, so the localPosition set in TransFormUpdate is
			// relative to it.
			superMan.Pet[i].transform.parent = superMan.transform;
			superMan.Pet[i].OnGameStart();
		}
	}

	public static int TransFormUpdate(Actor ac)
	{
		SuperMan superMan = ac as SuperMan;
		float dt = ac.SelfTimeScale * GameScene.Singleton.TimeDelta;
		mTransFormDT += dt;
		// Once the animation's time has passed, ShowReadyGo is scheduled 0.2 seconds later and
		// control returns to Spawn with SMback already true.
		if (mTransFormDT > mTransFormTime)
		{
			Timer.Singleton.SetSchedule(0.2f, delegate
			{
				GameScene.Singleton.ShowReadyGo();
			});
			return SPAWN;
		}
		for (int i = 0; i < superMan.Pet.Count; i++)
		{
			// The first pet eases toward PetPoint1 and the rest toward PetPoint2, covering dt*3 of
			// the gap per frame (0.06 at dt 0.02).
			Vector3 petPoint = (i != 0) ? superMan.PetPoint2 : superMan.PetPoint1;
			superMan.Pet[i].transform.localPosition = Vector3.Lerp(superMan.Pet[i].transform.localPosition, petPoint, dt * 3f);
		}
		return TRANS_FORM;
	}

	public static void TransFormLeave(Actor ac, ActorBehavior next)
	{
	}

	public static void DieEnter(Actor ac, ActorBehavior last)
	{
	}

	/// <summary>
	/// Die keeps returning DIE, so no update leads out of it.
	/// </summary>
	public static int DieUpdate(Actor ac)
	{
		return DIE;
	}

	public static void DieLeave(Actor ac, ActorBehavior next)
	{
	}
}
