using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle, on the Game object (so it lives as long as Game). When the Battle level loads it builds
/// the battle view, the game mode's spawn lists and the hero; from "Ready Go" it spawns the groups,
/// moves the aircraft along their paths, updates every actor and ends the battle.
/// </summary>
public class GameScene : MonoBehaviour
{
	public enum SpawnCond
	{
		Time,
		TimeAndWave
	}

	public enum SpawnPoint
	{
		TopCenter = 0
	}

	// A combo ends this long after its last kill.
	private const float ComboTime = 10f;

	private static GameScene mSingleton;

	public List<Actor> Actors = new List<Actor>();
	public SuperMan mSuperMan;
	public Battle mBattle;
	public int CurrentRound;
	private GameMode mGameMode = new GameMode();
	private GamePreload mPreload = new GamePreload();
	private float mTimeScale = 1;
	private bool mSignal;
	private Dictionary<Actor, NPPath> mPaths = new Dictionary<Actor, NPPath>();
	private List<AircraftGroupSpawnSchedule> mTimeGroups = new List<AircraftGroupSpawnSchedule>();
	private List<AircraftGroupSpawnSchedule> mWaveGroups = new List<AircraftGroupSpawnSchedule>();
	private float mBattleTime;
	private float mClock;
	// Start time of the wave being spawned, -1 while waiting for the previous wave to be gone.
	private float mWaveStart = -1;
	private float mLastKillTime = -ComboTime;
	private int mComboKills;

	public static GameScene Singleton
	{
		get { return mSingleton; }
	}

	public GameMode GameMode
	{
		get { return mGameMode; }
	}

	public GamePreload PreloadStuff
	{
		get { return mPreload; }
	}

	public float GameTimeScale
	{
		get { return mTimeScale; }
	}

	public float TimeDelta
	{
		get { return Time.deltaTime * mTimeScale; }
	}

	public Vector3 SuperStayPoint
	{
		get { return new Vector3(0, 0, -5); }
	}

	public float MaxViewX
	{
		get { return Game.SceneWidth; }
	}

	void Awake()
	{
		mSingleton = this;
	}

	public void SetGameTimeScale(float scale)
	{
		mTimeScale = scale;
	}

	public void ResetSignal()
	{
		mSignal = false;
	}

	public bool SignalCheck()
	{
		return mSignal;
	}

	public bool invisible(Vector3 position)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(position);
		return p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height;
	}

	void OnLevelWasLoaded(int level)
	{
		if (Application.loadedLevelName == "Battle")
		{
			BuildBattle();
		}
		mSignal = true;
	}

	private void BuildBattle()
	{
		GameObject view = (GameObject)Instantiate(Resources.Load("Battle/Battle"));
		view.name = "Battle";
		mBattle = view.GetComponent<Battle>();
		Game.NGUICamera = mBattle.UICamera;
		Game.Singleton.CalcViewSize();
		mTimeScale = 1;
		if (Game._GameMode == Game.GameMode.Endless)
		{
			mGameMode = new EndlessMode();
		}
		else if (Game._GameMode == Game.GameMode.BossMode)
		{
			mGameMode = new BossMode();
		}
		else
		{
			mGameMode = new GameMode();
		}
		CurrentRound = 1;
		mPreload.Reset();
		mGameMode.LoadGame();
		mGameMode.ReconstructStage();
		mPreload.LoadAll();
		mBattle.Background.spriteName = mGameMode.GetStageBg();
		KXDebug.Log("battle " + Game._GameMode + ": " + mGameMode.mAircraftGroup2Spawns.Count + " time groups, " + mGameMode.mAircraftWave2Spawns.Count + " wave groups");

		GameObject hero = AssetsManager.Singleton.LoadGameObjectByResType("SuperMan_" + GameData.Singleton.CurrentGang.SuperManId,
			AssetsManager.RestType2PathName(AssetsManager.ResType.SuperMan), AssetsManager.ResType.SuperMan, true);
		hero.transform.position = new Vector3(0, 0, -8);
		mSuperMan = hero.GetComponent<SuperMan>();
		// The hero fights with the current fighter's Hp and Atk (Def is a lobby figure only).
		mSuperMan.SetMaxHP(GameData.Singleton.CurrentGang.FinalHp);
		foreach (Emitter.EmitterParent e in hero.GetComponentsInChildren<Emitter.EmitterParent>(true))
		{
			e.BulletPrefab.Damage = GameData.Singleton.CurrentGang.FinalAtk;
		}
		// The fighter's pets fly with the hero; its Transform takes them to their points.
		PetModel[] pets = { GameData.Singleton.CurrentGang.LeftPetM, GameData.Singleton.CurrentGang.RightPetM };
		for (int i = 0; i < pets.Length; i++)
		{
			GameObject pet = pets[i] == null ? null : AssetsManager.Singleton.LoadObjectFromPath("Pet_" + pets[i].Id, "Prefabs/SuperMan", true);
			if (pet != null)
			{
				pet.transform.position = hero.transform.position;
				mSuperMan.Pet.Add(pet.GetComponent<Actor>());
			}
		}
		Actors.Add(mSuperMan);
		mSuperMan.OnGameInitialize();
		mSuperMan.OnGameStart();
	}

	/// <summary>
	/// Shows "Ready Go" and starts the battle with its spawn schedules (once per battle).
	/// </summary>
	public void ShowReadyGo()
	{
		if (mBattle == null || !Game.Singleton.IsInCurrentState(GameState.States.Loading))
		{
			return;
		}
		mBattle.ShowToast("Ready Go");
		Game.Singleton.SetState(GameState.States.Battle);
		StartSchedules();
	}

	private void StartSchedules()
	{
		mTimeGroups = new List<AircraftGroupSpawnSchedule>(mGameMode.mAircraftGroup2Spawns);
		mWaveGroups = new List<AircraftGroupSpawnSchedule>(mGameMode.mAircraftWave2Spawns);
		mBattleTime = 0;
		mWaveStart = -1;
	}

	void Update()
	{
		float dt = TimeDelta;
		mClock += dt;
		Timer.Singleton.Update(dt);
		if (mBattle == null)
		{
			return;
		}
		bool inBattle = Game.Singleton.IsInCurrentState(GameState.States.Battle);
		if (inBattle)
		{
			UpdateSpawns(dt);
		}
		List<Actor> actors = new List<Actor>(Actors);
		for (int i = 0; i < actors.Count; i++)
		{
			if (!Actors.Contains(actors[i]))
			{
				continue;
			}
			actors[i].OnGameUpdate(dt);
			NPPath path;
			if (mPaths.TryGetValue(actors[i], out path) && Actors.Contains(actors[i]) && !path.Follow(dt))
			{
				mPaths.Remove(actors[i]);
				Destroy(path.gameObject);
				// An aircraft that flew off the screen at the end of its path is gone.
				if (!(actors[i] is Boss) && invisible(actors[i].transform.position))
				{
					actors[i].Destroy();
				}
			}
		}
		if (inBattle)
		{
			CheckEnd();
		}
	}

	private void UpdateSpawns(float dt)
	{
		mBattleTime += dt;
		for (int i = 0; i < mTimeGroups.Count; i++)
		{
			if (mBattleTime >= mTimeGroups[i].mTimeTrigger + mTimeGroups[i].mSpawnDelay)
			{
				SpawnGroup(mTimeGroups[i]);
				mTimeGroups.RemoveAt(i--);
			}
		}
		if (mWaveStart < 0)
		{
			// A wave starts once nothing of the earlier groups is left.
			if (mTimeGroups.Count == 0 && mWaveGroups.Count > 0 && EnemyCount() == 0)
			{
				mWaveStart = mBattleTime;
			}
			return;
		}
		int wave = mWaveGroups[0].mWaveIndex;
		for (int i = 0; i < mWaveGroups.Count && mWaveGroups[i].mWaveIndex == wave; i++)
		{
			if (mBattleTime - mWaveStart >= mWaveGroups[i].mTimeTrigger + mWaveGroups[i].mSpawnDelay)
			{
				SpawnGroup(mWaveGroups[i]);
				mWaveGroups.RemoveAt(i--);
			}
		}
		if (mWaveGroups.Count == 0 || mWaveGroups[0].mWaveIndex != wave)
		{
			mWaveStart = -1;
		}
	}

	private int EnemyCount()
	{
		return Actors.Count - (Actors.Contains(mSuperMan) ? 1 : 0);
	}

	private void SpawnGroup(AircraftGroupSpawnSchedule g)
	{
		// TopCenter: the top middle of the play area.
		Vector3 origin = new Vector3((Game.SceneZero.x + Game.SceneWidth) / 2, 0, Game.SceneHeight);
		for (int i = 0; i < g.mAircrafts.Count; i++)
		{
			AircraftSpawnSchedule s = g.mAircrafts[i];
			GameObject go = mPreload.FetchPreloadedItem(s.mPrefabName, g.mIsBoss ? AssetsManager.ResType.Boss : AssetsManager.ResType.Aircraft, true);
			if (go == null)
			{
				KXDebug.LogError("no prefab " + s.mPrefabName);
				continue;
			}
			go.transform.position = origin + s.mRelPos;
			go.transform.rotation = g.mGroupRot * s.mRot;
			Actor a = go.GetComponent<Actor>();
			a.Towards2Target = g.mTowards2Target;
			Actors.Add(a);
			// The warning banner holds its place under the UI root: it gets no path.
			GameObject pathGo = a is BossWarning ? null : AssetsManager.Singleton.LoadObjectFromPath(s.mPathName, "Prefabs/Paths", true);
			if (pathGo != null)
			{
				pathGo.transform.position = go.transform.position;
				NPPath path = pathGo.GetComponent<NPPath>();
				path.Attach(a, g.mSpeedMultiplier);
				mPaths[a] = path;
			}
			KXDebug.Log("spawn " + s.mPrefabName + " wave " + g.mWaveIndex + " at " + go.transform.position);
			a.OnGameInitialize();
			Boss boss = a as Boss;
			if (boss != null)
			{
				int bossId = int.Parse(s.mPrefabName.Substring(s.mPrefabName.LastIndexOf('_') + 1));
				TextAsset config = Resources.Load("Config/Boss/" + bossId) as TextAsset;
				boss.OnLoadedJSON(bossId, config != null ? config.text : null);
				boss.Createlifebg();
			}
			a.OnGameStart();
		}
	}

	/// <summary>
	/// Called by Actor.Destroy. A dead enemy counts toward the combo.
	/// </summary>
	public void RemoveActor(Actor actor)
	{
		if (!Actors.Remove(actor))
		{
			return;
		}
		NPPath path;
		if (mPaths.TryGetValue(actor, out path))
		{
			mPaths.Remove(actor);
			Destroy(path.gameObject);
		}
		if (actor != mSuperMan && actor.IsDead && mBattle != null)
		{
			if (mClock - mLastKillTime > ComboTime)
			{
				mComboKills = 0;
			}
			mComboKills++;
			mLastKillTime = mClock;
			KXDebug.Log("kill " + actor.name + ", combo " + mComboKills);
			mBattle.ComboKill.UpdateCount(mComboKills);
		}
	}

	private void CheckEnd()
	{
		bool heroDead = mSuperMan == null || mSuperMan.IsDead;
		bool allGone = mTimeGroups.Count == 0 && mWaveGroups.Count == 0 && EnemyCount() == 0;
		if (!heroDead && allGone && mGameMode.GetGameType() == GameMode.GameType.Endless)
		{
			CurrentRound++;
			KXDebug.Log("endless round " + CurrentRound);
			mGameMode.ReconstructStage();
			mPreload.LoadAll();
			StartSchedules();
		}
		else if (heroDead || allGone)
		{
			Game.Singleton.SetState(GameState.States.End);
			Game.Singleton.LastBattleWon = !heroDead;
			KXDebug.Log(heroDead ? "battle lost" : "battle won");
			mBattle.ShowBattleOffer();
		}
	}

	/// <summary>
	/// Clears the battle before leaving it (or the lobby).
	/// </summary>
	public void OnGameUninitialize()
	{
		Actors.Clear();
		mPaths.Clear();
		mTimeGroups.Clear();
		mWaveGroups.Clear();
		mSuperMan = null;
		mBattle = null;
		mTimeScale = 1;
		mComboKills = 0;
		Timer.Singleton.Clear();
	}
}
