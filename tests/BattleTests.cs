using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class BattleTests
{
	private const float Dt = 1f / 30;
	// Everything logged since the battle was started.
	private string mLog = "";

	/// <summary>An endless battle from the lobby's endless screen (armor level 4 opens it).</summary>
	private void StartEndless(params object[] save)
	{
		List<object> keys = new List<object> { "TutorialEvents", "180,430", "Gang_1001", "1,4,0,1,1,0,0" };
		keys.AddRange(save);
		Play.NewGame(keys.ToArray());
		Play.Click("Lobby/Main/BtnEndless");
		Play.Click("Lobby/Endless/BtnStart", 0);
	}

	/// <summary>Runs frames until a frame logs the text; the seconds it took.</summary>
	private float RunUntil(string text, float max = 30)
	{
		for (float t = 0; ; t += Dt)
		{
			string s = Play.Log();
			mLog += s + "\n";
			if (s.Contains(text))
			{
				return t;
			}
			Assert.True(t < max, "no \"" + text + "\" within " + max + " s");
			Host.Frame(Dt);
		}
	}

	private void AssertInOrder(params string[] texts)
	{
		int at = 0;
		foreach (string s in texts)
		{
			at = mLog.IndexOf(s, at);
			Assert.True(at >= 0, "\"" + s + "\" missing or out of order");
		}
	}

	private static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.05f, "expected " + expected + ", got " + actual);
	}

	/// <summary>The finger pressed (or kept down) and moved to the point over 10 frames, then held for 20.</summary>
	private static void DragTo(float x0, float y0, float x1, float y1)
	{
		for (int i = 0; i <= 30; i++)
		{
			float f = Mathf.Min(i / 10f, 1);
			Host.SetMouse(x0 + (x1 - x0) * f, y0 + (y1 - y0) * f, true);
			Host.Frame(Dt);
		}
	}

	[Fact]
	public void HeroFliesInTransformsWithItsPetsAndGlidesToIdleAtTheStayPoint()
	{
		StartEndless("CurGang", 1004, "Gang_1004", "1,0,0,1,1,1,1");
		Host.Run(0.5f);
		Transform hero = Play.Find("SuperMan_1004").transform;
		// The hero has the fighter's Hp (1262).
		float hp = GameData.Singleton.CurrentGang.FinalHp;
		Assert.Equal(new float[] { hp, hp }, new float[] { GameScene.Singleton.mSuperMan.HP, GameScene.Singleton.mSuperMan.MaxHP });
		Assert.Equal(5f, Camera.main.orthographicSize);
		Assert.InRange(hero.position.z, -7.9f, -0.5f);
		// The transform lasts its own clip, 1.2 s.
		RunUntil("Spawn -> Transform");
		Assert.InRange(RunUntil("Transform -> Spawn"), 1.2f, 1.2f + 2 * Dt);
		RunUntil("Spawn -> Idle");
		AssertInOrder("SuperMan_1004: - -> Spawn", "Spawn -> Transform", "Transform -> Spawn", "toast: Ready Go", "Spawn -> Idle");
		Assert.True(Vector3.Distance(hero.position, new Vector3(0, 0, -5)) <= 0.15f, "idle at " + hero.position);
		Assert.InRange(Camera.main.orthographicSize, 9.99f, 10f);
		// The left pet went to PetPoint1, the right one to PetPoint2.
		Assert.True(Vector3.Distance(Play.Find("SuperMan_1004/Pet_2002").transform.localPosition, new Vector3(-1.5f, 0, -1)) < 0.5f);
		Assert.True(Vector3.Distance(Play.Find("SuperMan_1004/Pet_2001").transform.localPosition, new Vector3(1.5f, 0, -1)) < 0.5f);
		RunUntil("Idle -> Attack", 0.1f);
	}

	[Fact]
	public void DragMovesTheHeroByTheFingersOffsetClampedToTheScreen()
	{
		StartEndless();
		RunUntil("Idle -> Attack");
		Transform hero = Play.Find("SuperMan_1001").transform;
		Vector3 start = hero.position;
		float k = 2 * Camera.main.orthographicSize / Screen.height;
		DragTo(320, 480, 420, 580);
		AssertNear(start + new Vector3(100 * k, 0, 100 * k), hero.position);
		DragTo(420, 580, 1000, 1400);
		AssertNear(new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, 0, Game.SceneHeight), hero.position);
		Host.SetMouse(1000, 1400, false);
		RunUntil("MoveNAttack -> Attack", 0.1f);
		AssertInOrder("Attack -> MoveNAttack", "MoveNAttack -> Attack");
	}

	[Fact]
	public void ThreePowerUpsEnterRageForItsTimeThenDropBackToAttack3()
	{
		StartEndless();
		RunUntil("Idle -> Attack");
		SuperMan hero = GameScene.Singleton.mSuperMan;
		for (int i = 0; i < 3; i++)
		{
			GameObject item = GameScene.Singleton.PreloadStuff.FetchPreloadedItem("Item_20007", AssetsManager.ResType.Item, true);
			item.transform.position = hero.transform.position + Vector3.forward * 2;
			item.GetComponent<Item>().Initialize();
		}
		RunUntil("Attack -> RAGE_ATTACK", 2);
		AssertInOrder("hero attack2", "hero attack3", "hero attack4", "RAGE_ATTACK", "score multiple +1");
		Assert.True(Play.Find("SuperMan_1001/PowerMax").activeSelf);
		// The finger drags the hero in rage too, without starting the rage over.
		Vector3 start = hero.transform.position;
		float k = 2 * Camera.main.orthographicSize / Screen.height;
		DragTo(320, 480, 420, 580);
		AssertNear(start + new Vector3(100 * k, 0, 100 * k), hero.transform.position);
		Host.SetMouse(420, 580, false);
		Assert.InRange(31 * Dt + RunUntil("RAGE_ATTACK -> Attack", 10), hero.RageDurationTime - 0.1f, hero.RageDurationTime + 0.1f);
		AssertInOrder("RAGE_ATTACK -> RAGE_MOVE_ATTACK", "RAGE_MOVE_ATTACK -> RAGE_ATTACK", "score multiple +1", "RAGE_ATTACK -> Attack");
		Assert.Equal(3, mLog.Split(new string[] { "score multiple +1", "SE_PowerMax" }, StringSplitOptions.None).Length - 1);
		Assert.False(Play.Find("SuperMan_1001/PowerMax").activeSelf);
		Assert.Equal(SuperMan.AttackState.attack3, hero.attackState);
	}

	/// <summary>Seconds from the last enemy gone to the first spawn of the wave.</summary>
	private float WaveGap(int wave)
	{
		float gone = -1;
		float t = 0;
		while (!mLog.Contains("wave " + wave + " at"))
		{
			Host.Frame(Dt);
			t += Dt;
			mLog += Play.Log() + "\n";
			Assert.True(t < 60, "no wave " + wave);
			if (gone < 0 && GameScene.Singleton.Actors.Count == 1)
			{
				gone = t;
			}
		}
		return t - gone;
	}

	[Fact]
	public void TimeGroupsSpawnAtReadyGoAndEachWaveOnceThePreviousIsGone()
	{
		StartEndless();
		// Wave 1 is time groups: its six aircraft spawn on the frame of "Ready Go".
		RunUntil("toast: Ready Go");
		Assert.Equal(7, mLog.Split(new string[] { "wave 1 at" }, StringSplitOptions.None).Length);
		// Wave 2's crew triggers 1 s after its wave starts plus the 0.5 s start delay of a crew without formation.
		Assert.InRange(WaveGap(2), 1.45f, 1.6f);
		Assert.InRange(WaveGap(3), 0.95f, 1.1f);
		Assert.Equal(2, mLog.Split(new string[] { "wave 2 at" }, StringSplitOptions.None).Length);
	}

	private string LastCombo()
	{
		int i = mLog.LastIndexOf(", combo ") + 8;
		return mLog.Substring(i, mLog.IndexOf('\n', i) - i);
	}

	[Fact]
	public void HeroBulletsHitAndKillEnemiesIntoTheComboAndTheBattleEndsWhenTheHeroDies()
	{
		StartEndless();
		RunUntil("wave 1 at");
		// Only the enemies take hits (and show their damage) until the hero is let die below.
		SuperMan hero = GameScene.Singleton.mSuperMan;
		hero.Invincible = true;
		GameObject label = null;
		for (float t = 0; label == null; t += Dt)
		{
			Assert.True(t < 10, "no hit");
			Host.Frame(Dt);
			label = Host.Find("Battle/UIRoot/FloatingDamageValue");
		}
		// A bullet hits for the fighter's Atk (99).
		Assert.Equal("-" + GameData.Singleton.CurrentGang.FinalAtk, label.GetComponent<UILabel>().text);
		Vector3 at = label.transform.position;
		Host.Frame(Dt);
		Assert.True(label.transform.position.y > at.y, "the damage value drifts up");
		RunUntil("kill ");
		Assert.Contains(", combo 1\n", mLog);
		Assert.Equal(LastCombo(), Play.Text("Battle/UIRoot/Combo/Count"));
		Assert.Equal(new Vector3(220, 300, 0), Play.Find("Battle/UIRoot/Combo").transform.localPosition);
		int combo = int.Parse(LastCombo());
		RunUntil("kill ", 10);
		Assert.True(int.Parse(LastCombo()) > combo);
		Assert.Equal(LastCombo(), Play.Text("Battle/UIRoot/Combo/Count"));
		Host.Run(0.3f);
		Assert.True(label == null, "the damage value is removed after its delay");
		hero.Invincible = false;
		hero.OnHit(hero.HP);
		RunUntil("battle lost", 0.1f);
		AssertInOrder("-> DIE", "battle lost");
		Assert.Equal(Vector3.zero, Play.Find("Battle/UIRoot/Gift").transform.localPosition);
	}

	[Fact]
	public void EndlessRoundsBuildFiveWavesFromTheTablesOneAfterAnother()
	{
		StartEndless();
		for (int frames = 0; !mLog.Contains("endless round 3"); frames++)
		{
			// Every enemy is shot down as it comes.
			foreach (Actor a in new List<Actor>(GameScene.Singleton.Actors))
			{
				if (a.Force == Actor.ForceType.Enemy)
				{
					a.OnHit(a.HP);
				}
			}
			Host.Frame(Dt);
			mLog += Play.Log() + "\n";
			Assert.True(frames < 9000, "no round 3");
		}
		GameMode mode = GameScene.Singleton.GameMode;
		// Round 1: formation 1 (five cells from 640x960, shifted to the top of the play area) and a crew
		// without formation 1 unit further (its OffsetZ) open it at once, the boss tier ends it.
		// Each round is laid out against the camera at size 10 and at rest (round 2 is built mid-shake).
		AssertInOrder("wave 1 at (-1.5, 0.0, 10.8)", "wave 1 at (-0.7, 0.0, 10.4)", "wave 1 at (0.2, 0.0, 10.0)",
			"wave 1 at (1.0, 0.0, 10.4)", "wave 1 at (1.8, 0.0, 10.8)", "wave 2 at", "Enemy_Prefab_80002 wave 3",
			"Enemy_Prefab_80002 wave 3", "Enemy_Prefab_80002 wave 3", "wave 4 at", "Boss_Prefab_90001 wave 5 at (0.0, 0.0, 12.0)",
			"endless round 2", "wave 1 at", "Boss_Prefab_90001 wave 5 at (0.0, 0.0, 12.0)", "endless round 3");
		Assert.Contains("Enemy_Prefab_80001 wave 1 at (0.0, 0.0, 11.0)", mLog);
		Assert.DoesNotContain("no prefab", mLog);
		// Round 3: from its row, its wave 2 holds two crews (an elite and a formation of three)
		// triggering 1 s and 2 s after the wave starts; the normal tier has turned to 80003.
		Assert.Equal(3, mode.GetDiffLevel());
		Assert.Equal(2200f, mode.GetRecommendCombatPower());
		List<string> wave2 = new List<string>();
		foreach (AircraftGroupSpawnSchedule g in mode.mAircraftWave2Spawns)
		{
			if (g.mWaveIndex == 2)
			{
				wave2.Add(g.mTimeTrigger + " " + g.mAircrafts[0].mPrefabName);
			}
		}
		wave2.Sort();
		string w = string.Join(",", wave2);
		Assert.True(w == "1 Enemy_Prefab_80002,2 Enemy_Prefab_80003,2 Enemy_Prefab_80003,2 Enemy_Prefab_80003"
			|| w == "1 Enemy_Prefab_80003,1 Enemy_Prefab_80003,1 Enemy_Prefab_80003,2 Enemy_Prefab_80002", w);
	}

	[Fact]
	public void StageItemsOfRoundsPastTheLastStageIdWrapRound()
	{
		Play.NewGame();
		EndlessMode mode = new EndlessMode();
		int[] rounds = { 2, 4, 6, 8 };
		string rates = "";
		foreach (int round in rounds)
		{
			GameScene.Singleton.CurrentRound = round;
			foreach (WaveItemInfo item in mode.GetStageItems())
			{
				rates += round + ":" + item.ItemId + "@" + item.Rate + " ";
			}
		}
		// The last stage id is 3: round 4 uses stage 1, 6 uses 3, 8 uses 2.
		Assert.Equal("2:20007@0.15 4:20007@0.1 6:20007@0.2 8:20007@0.15 ", rates);
	}
}
