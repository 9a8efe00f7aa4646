using System;
using System.Collections;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class BossTests
{
    const float F = 1f / 30;

    /// <summary>A boss battle from the lobby's boss screen with row <paramref name="row"/> of BossConfig.csv
    /// (0: boss 90019, 1: boss 90001), run until the boss has come to the end of its path.</summary>
    static Boss Battle(int row)
    {
        Play.NewGame("StoryChapter1Clear", 1, "TutorialEvents", "180,430");
        GameData.Singleton.CurrentBC = (BossConfig)((ArrayList)CsvHelper.CsvMgr.GetInstance().CsvParserCollection["BossConfig.csv"])[row];
        Play.Click("Lobby/Main/BtnBoss");
        Play.Click("Lobby/Boss/BtnStart", 0);
        Boss boss = null;
        Until(() => (boss = (Boss)GameScene.Singleton.Actors.Find(a => a is Boss)) != null && boss.BehaviorFSM.CurrentBehavior == 3, 20);
        Play.Log();
        return boss;
    }

    static void Until(Func<bool> done, float max)
    {
        for (float t = 0; !done(); t += F)
        {
            Assert.True(t < max, "timed out");
            Host.Frame(F);
        }
    }

    static int Emitting(Transform skeleton)
    {
        int n = 0;
        foreach (Emitter.EmitterParent e in skeleton.GetComponentsInChildren<Emitter.EmitterParent>(true))
        {
            n += e.gameObject.activeSelf ? 1 : 0;
        }
        return n;
    }

    [Fact]
    public void BossModeShowsTheBannerThenTheBossTwoUnitsFurther()
    {
        Play.NewGame("StoryChapter1Clear", 1, "TutorialEvents", "180,430");
        Play.Click("Lobby/Main/BtnBoss");
        Play.Click("Lobby/Boss/BtnStart", 0);
        Until(() => Host.Find("Battle/UIRoot/Warning_Prefab_86010") != null, 10);
        BossWarning banner = Play.Find("Battle/UIRoot/Warning_Prefab_86010").GetComponent<BossWarning>();
        Assert.Equal(75f, banner.transform.localPosition.y, 0);
        banner.OnHit(50);
        Assert.Equal(100f, banner.HP);
        // its 3 s clip at 1.5x speed: gone after 2 s, and the boss follows once it is gone
        Host.Run(1.9f);
        Assert.True(banner != null);
        Assert.Equal(new Vector3(0, 75, 0), banner.transform.localPosition);
        Assert.Null(Host.Find("Boss_Prefab_90019"));
        Host.Run(0.2f);
        Assert.True(banner == null);
        Host.Run(0.6f);
        string log = Play.Log();
        Assert.Contains("battle BossMode: 1 time groups, 1 wave groups", log);
        Assert.Contains("spawn Warning_Prefab_86010 wave 0 at (0.0, 0.0, 9.5)", log);
        Assert.Contains("spawn Boss_Prefab_90019 wave 1 at (0.0, 0.0, 11.5)", log);
        Assert.True(Play.Find("Battle/UIRoot/Battle_LifeBar_Boss").activeInHierarchy);
        Assert.DoesNotContain("找不到", log);
    }

    [Fact]
    public void OrdersPlayTheirAnimationAndKeepTheirEmittersOnForTheirWindow()
    {
        Boss boss = Battle(1);
        // the hero's bullets (its Atk) would end phase 1 before its orders are through
        boss.Invincible = true;
        Transform body = boss.transform.Find("Body");
        SkeletonAnimation skeleton = body.GetComponent<SkeletonAnimation>();
        // order 1 of phase 1: the aimed emitters on gun_l and gun_r, stationary, max(3 s, clip 2 s) + alert 0.5 s
        Until(() => skeleton.AnimationName == "Attack_1", 2.1f);
        Host.Frame(F);
        Assert.Equal(5, boss.BehaviorFSM.CurrentBehavior);
        Assert.Equal(2, Emitting(body));
        Host.Run(3.4f);
        Assert.Equal(2, Emitting(body));
        Assert.Equal(0f, boss.transform.position.x);
        Host.Run(0.2f);
        Assert.Equal(0, Emitting(body));
        Assert.Equal(3, boss.BehaviorFSM.CurrentBehavior);
        // order 2: the fan on core, moving, max(2 s, clip 2.5 s) + 0.5 s
        Until(() => skeleton.AnimationName == "Attack_2", 1.6f);
        Host.Frame(F);
        Assert.Equal(6, boss.BehaviorFSM.CurrentBehavior);
        Assert.Equal(1, Emitting(body));
        Host.Run(2.9f);
        Assert.Equal(1, Emitting(body));
        Assert.NotEqual(0f, boss.transform.position.x);
        Host.Run(0.2f);
        Assert.Equal(0, Emitting(body));
        Assert.Equal(3, boss.BehaviorFSM.CurrentBehavior);
        // past the last order the phase starts over
        Until(() => skeleton.AnimationName == "Attack_1", 1.6f);
        Assert.Contains("Boss_Prefab_90001: Attack -> Walking", Play.Log());

        // rows with Order 0 all join the phase's one order, which then plays again
        boss = Battle(1);
        boss.Invincible = true;
        string row = "{\"Phase\":\"1\",\"Order\":\"0\",\"Animation\":\"Attack_1\",\"Bone\":\"gun_X\",\"Duration\":\"3\",\"Stationary\":\"true\","
            + "\"TimeScale\":\"1\",\"Emitter\":\"Emitter_Boss_Aimed\",\"Timing\":\"Begin\",\"Bullet\":\"Bullet_Boss_Small\"}";
        boss.OnLoadedJSON(90001, row.Replace("X", "l") + Environment.NewLine + row.Replace("X", "r"));
        body = boss.transform.Find("Body");
        skeleton = body.GetComponent<SkeletonAnimation>();
        for (int i = 0; i < 2; i++)
        {
            Until(() => skeleton.AnimationName == "Attack_1", 3.6f);
            Host.Frame(F);
            Assert.Equal(2, Emitting(body));
            Until(() => skeleton.AnimationName == "Idle_1", 3.6f);
        }
    }

    [Fact]
    public void AnEmptiedBarRefillsDropsTwoPowerUpsAndStartsTheNextPhase()
    {
        Boss boss = Battle(1);
        SuperMan hero = GameScene.Singleton.mSuperMan;
        Transform body = boss.transform.Find("Body");
        SkeletonAnimation skeleton = body.GetComponent<SkeletonAnimation>();
        int told = -1;
        boss.mAttackStateArgs += delegate(Boss b, int index) { told = index; };
        // the bar breaks 2 s into order 1 (not before, by the hero's bullets), whose 3.5 s timers then
        // come due during the phase change
        boss.Invincible = true;
        Until(() => skeleton.AnimationName == "Attack_1", 2.1f);
        Host.Run(2f);
        boss.Invincible = false;
        boss.OnHit(boss.HP);
        Assert.Equal(boss.MaxHP, boss.HP);
        Assert.Equal(Boss.AttackState.Attack2, boss.attackState);
        Assert.Equal(1, told);
        Assert.Equal(0, Emitting(body));
        Host.Frame(F);
        Assert.Equal(2, boss.BehaviorFSM.CurrentBehavior);
        Assert.Equal(4, hero.BehaviorFSM.CurrentBehavior);
        boss.OnHit(100);
        Assert.Equal(boss.MaxHP, boss.HP);
        Host.Run(1.9f);
        Assert.True(boss.Invincible);
        Assert.Equal(2, boss.BehaviorFSM.CurrentBehavior);
        // after 2 s: hittable again, the hero let go, and phase 2's first order plays its whole window,
        // max(2 s, clip 1.5 s) + 0.5 s
        Host.Run(0.2f);
        Assert.False(boss.Invincible);
        Assert.Equal("Attack_3", skeleton.AnimationName);
        Assert.NotEqual(4, hero.BehaviorFSM.CurrentBehavior);
        float hp = boss.HP;
        boss.OnHit(100);
        Assert.Equal(hp - 100, boss.HP);
        boss.Invincible = true;
        Host.Run(0.5f);
        Assert.Equal(SuperMan.AttackState.attack3, hero.attackState);
        Assert.Contains("item 20007 picked up, hero attack2\nitem 20007 picked up, hero attack3", Play.Log());
        Host.Run(1.8f);
        Assert.Equal(1, Emitting(body));
        Assert.Equal(5, boss.BehaviorFSM.CurrentBehavior);
        Host.Run(0.3f);
        Assert.Equal(4, boss.BehaviorFSM.CurrentBehavior);
    }

    [Fact]
    public void TheLastBarEmptiedBlowsTheBossUpInSlowMotionAndWinsTheBattle()
    {
        Boss boss = Battle(1);
        boss.OnHit(boss.HP);
        Host.Run(2.2f);
        Play.Log();
        boss.OnHit(boss.HP);
        Host.Frame(F);
        Assert.True(boss.IsDead);
        Assert.Contains("boss死亡\nBoss_Prefab_90001: Attack -> Die", Play.Log());
        Assert.Equal("Idle_2", boss.transform.Find("Body").GetComponent<SkeletonAnimation>().AnimationName);
        // five blasts 0.3 s apart, the first with its sound, the camera shaking
        Host.Run(0.2f);
        Assert.Null(Host.Find("Eff_Boss_Blast"));
        Host.Run(0.15f);
        Assert.NotNull(Host.Find("Eff_Boss_Blast"));
        Assert.Contains("Sound: SE_Boss_Blast", Play.Log());
        Assert.NotEqual(new Vector3(0, 20, 0), Camera.main.transform.position);
        Assert.Equal(1f, GameScene.Singleton.GameTimeScale);
        // after the fifth the big blast: slow motion 0.2 for 0.5 s of game time, then the boss is gone
        Host.Run(1.15f);
        Assert.Equal(0.2f, GameScene.Singleton.GameTimeScale);
        Assert.NotNull(Host.Find("Eff_Boss_Die"));
        Assert.Contains("Sound: SE_Boss_Die", Play.Log());
        Host.Run(2.3f);
        Assert.True(boss != null);
        Host.Run(0.3f);
        Assert.True(boss == null);
        Assert.Null(Host.Find("Battle/UIRoot/Battle_LifeBar_Boss"));
        Assert.NotNull(Host.Find("Item_20007"));
        string log = Play.Log();
        Assert.Contains("kill Boss_Prefab_90001, combo 1", log);
        Assert.Contains("battle won", log);
        // the free gifts follow the HARD boss, as their art does
        Play.Click("Battle/UIRoot/Gift/BtnBuy", 1);
        Play.Click("Battle/UIRoot/Gift/BtnBuy", 1);
        log = Play.Log();
        Assert.Contains("goods 10003 500 : 免费金币礼包", log);
        Assert.Contains("goods 30303 1 : 免费升级礼包", log);
    }

    [Fact]
    public void TheLifeBarClipsByHpAndStepsThroughItsColours()
    {
        Boss boss = Battle(0);
        CurlyLifebar bar = Play.Find("Battle/UIRoot/Battle_LifeBar_Boss").GetComponent<CurlyLifebar>();
        Assert.Equal(new Vector4(0, 0, 400, 24), bar.Panel.baseClipRegion);
        Assert.Equal(Vector2.zero, bar.Panel.clipOffset);
        // the red bar over the yellow one
        Assert.Equal(new Color(1, 0.2f, 0.2f, 1), bar.Foreground.color);
        Assert.Equal(new Color(1, 0.85f, 0, 1), bar.Background.color);
        boss.OnHit(boss.HP - boss.MaxHP / 4);
        Assert.Equal(-300f, bar.Panel.clipOffset.x, 1);
        boss.OnHit(boss.HP);
        Assert.Equal(Vector2.zero, bar.Panel.clipOffset);
        Assert.Equal(new Color(1, 0.85f, 0, 1), bar.Foreground.color);
        Host.Run(2.2f);
        boss.OnHit(boss.HP - boss.MaxHP / 2);
        Assert.Equal(-200f, bar.Panel.clipOffset.x, 1);
        // no layer left: the boss dies, and without its die effect still goes and the battle is won
        boss.DieEffect = "Eff_Missing";
        boss.OnHit(boss.HP);
        Assert.Equal(-400f, bar.Panel.clipOffset.x);
        Host.Frame(F);
        Assert.True(boss.IsDead);
        Host.Run(4.5f);
        Assert.True(boss == null);
        Assert.Contains("battle won", Play.Log());
    }

    [Fact]
    public void Boss90019SwingsBelowTheTopEdgeAndTurnsItsCabinFasterLater()
    {
        Boss boss = Battle(0);
        Assert.Equal("Bg_Boss_90019", Play.Sprite("Battle/UIRoot/Background"));
        SuperMan hero = GameScene.Singleton.mSuperMan;
        Transform cabin = boss.transform.Find("Cabin");
        // between 0 and 1.5 below the top edge (the camera still zooms out), at most 1 unit/s
        boss.transform.position = new Vector3(0, 0, 12);
        Host.Frame(F);
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).z - 1.5f, boss.transform.position.z, 3);
        boss.transform.position = new Vector3(0, 0, -3);
        Host.Frame(F);
        Assert.Equal(0f, boss.transform.position.z, 3);
        for (int i = 0; i < 30; i++)
        {
            float z = boss.transform.position.z;
            Host.Frame(F);
            Assert.True(Mathf.Abs(boss.transform.position.z - z) <= F + 0.0001f);
        }
        Assert.NotEqual(0f, boss.transform.position.z);
        // the cabin turns toward the hero at 1 (first phase), then 3
        Quaternion start = Quaternion.Euler(90, 0, 0);
        Quaternion target = Quaternion.Euler(90, 90, 0);
        cabin.rotation = start;
        hero.transform.position = cabin.position - new Vector3(5, 0, 0);
        Host.Frame(F);
        Assert.Equal(Quaternion.Angle(start, Quaternion.Lerp(start, target, F)), Quaternion.Angle(start, cabin.rotation), 1);
        boss.OnHit(boss.HP);
        Until(() => !boss.Invincible && boss.BehaviorFSM.CurrentBehavior >= 3, 3);
        cabin.rotation = start;
        hero.transform.position = cabin.position - new Vector3(5, 0, 0);
        Host.Frame(F);
        Assert.Equal(Quaternion.Angle(start, Quaternion.Lerp(start, target, 3 * F)), Quaternion.Angle(start, cabin.rotation), 1);
        // the move state's order timer started over with phase 2, not from the 1.1 s moved in phase 1
        Until(() => boss.BehaviorFSM.CurrentBehavior == 3, 3);
        Host.Run(1.4f);
        Assert.Equal(3, boss.BehaviorFSM.CurrentBehavior);
    }
}
