/*
 * Checks how the main panel summarizes the current fighter and how its entries react to saved
 * progress. Play.NewGame takes key/value pairs that override the default save before the lobby
 * loads. A Gang_ value is a comma list. Going by the value written back in the test-upgrade test,
 * its second, third, fourth, fifth, sixth and seventh fields are armor level, armor exp, hero
 * level, skill level, left pet level and right pet level. Panels count as shown when their local x
 * is 0.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class MainPanelTests
{
    static bool Shown(string panel)
    {
        return Play.Find(panel).transform.localPosition.x == 0;
    }

    static bool Active(string path)
    {
        return Play.Find(path).activeSelf;
    }

    /// <summary>
    /// Order: name sprite, hero sprite, level, Hp, attack, defence, then the exp bar value as text.
    /// </summary>
    static string[] Summary()
    {
        return new string[] { Play.Sprite("Lobby/Main/HeroName"), Play.Sprite("Lobby/Main/Hero"), Play.Text("Lobby/Main/Level"),
            Play.Text("Lobby/Main/Hp"), Play.Text("Lobby/Main/Attack"), Play.Text("Lobby/Main/Def"),
            Play.Find("Lobby/Main/Exp").GetComponent<UIProgressBar>().value.ToString() };
    }

    [Fact]
    public void ShowsTheFighterPetMembershipAndEntries()
    {
        // hero 1003 Lv2 650/61/28, armor Lv3 430/48/22, skill Lv2 atk 37, pet 2001 Lv5 140/14/9; 70 of 140 exp
        Play.NewGame("CurGang", 1003, "Gang_1003", "1,3,70,2,2,5,0", "TutorialEvents", "180",
            "VipDue", DateTime.Today.AddDays(4).ToString("yyyyMMdd"));
        // Totals add the parts: Hp 650+430+140 = 1220, attack 61+48+37+14 = 160, defence 28+22+9 =
        // 59. The level shown is the armor's 3, and the bar is 70/140 = 0.5.
        Assert.Equal(new string[] { "charname_1003", "SuperMan_1003_Front", "3", "1220", "160", "59", "0.5" }, Summary());
        Assert.Equal(new string[] { "Skill_3003_Icon", "雷霆一击", "等级 2", "Pet_2001_Front", "小飞龙", "等级 5" },
            new string[] { Play.Sprite("Lobby/Main/Skill"), Play.Text("Lobby/Main/Skill/Name"), Play.Text("Lobby/Main/Skill/Level"),
            Play.Sprite("Lobby/Main/Pet"), Play.Text("Lobby/Main/Pet/Name"), Play.Text("Lobby/Main/Pet/Level") });
        // A due date four days ahead reads 5 days, so the count includes today.
        Assert.Equal("剩余 [ffff00]5 [ffffff]天", Play.Text("Lobby/Main/BtnVip/Days"));
        Assert.True(Active("Lobby/Main/BtnVip/Mark") && Active("Lobby/Main/BtnVip/Days") && !Active("Lobby/Main/BtnVip/Name"));
        Assert.True(Active("Lobby/Main/BtnLuckyDraw") && !Active("Lobby/Main/BtnPray") && !Active("Lobby/Main/PetAdd"));

        // no pet, no card, armor at its top level 20: empty bar; pray open after event 430
        Play.NewGame("Gang_1001", "1,20,50,1,1,0,0", "TutorialEvents", "180,430");
        // At the armor's top level the exp bar reads 0.
        Assert.Equal("0", Summary()[6]);
        Assert.True(Active("Lobby/Main/PetAdd") && !Active("Lobby/Main/Pet") && Active("Lobby/Main/BtnPray"));
        Assert.True(Active("Lobby/Main/BtnVip/Name") && !Active("Lobby/Main/BtnVip/Days") && !Active("Lobby/Main/BtnVip/Mark"));
    }

    [Fact]
    public void ModeEntriesFollowTheirUnlockAndTutorialRules()
    {
        // story before event 180: the first easy stage on Ep000 in the Battle level; after it: the story map (23)
        Play.NewGame();
        // Running 0.2 s after the click gives the Battle level time to load.
        Play.Click("Lobby/Main/BtnStory", 0.2f);
        Assert.Equal("Battle", Application.loadedLevelName);
        Assert.Equal("Ep000", Battle.LevelName);
        Assert.Same(GameData.Singleton.EasyStageContainer.StageList[0], GameData.Singleton.CurrentStage);
        Play.NewGame("TutorialEvents", "180");
        Play.Click("Lobby/Main/BtnStory");
        // Once event 180 is done, the story entry asks for map 23, which has no panel here.
        Assert.Contains("Lobby: no panel for UI id 23", Play.Log());

        // locked: the hint, and gift 10 for non-members only
        Play.NewGame();
        Play.Click("Lobby/Main/BtnBoss");
        Assert.Contains("Toast: 通关故事模式第一章节就可以进入啦！", Play.Log());
        // A non-member who hits a locked mode also gets the gift popup in view.
        Assert.True(Shown("Lobby/Gift"));
        Assert.Equal("金币礼包", Play.Text("Lobby/Gift/Item/Text"));
        Play.NewGame("VipDue", DateTime.Today.AddDays(9).ToString("yyyyMMdd"));
        Play.Click("Lobby/Main/BtnEndless");
        Assert.Contains("Toast: 开心战机4级或拥有其他战机就可以进入啦！", Play.Log());
        // With a membership due nine days ahead, only the hint appears and the gift panel stays
        // parked.
        Assert.False(Shown("Lobby/Gift"));

        // open (chapter 1 cleared; armor level 4) before event 430: the mode is chosen, no screen
        Play.NewGame("StoryChapter1Clear", 1, "Gang_1001", "1,4,0,1,1,0,0");
        Play.Click("Lobby/Main/BtnBoss");
        // Before event 430 an open mode only sets Game._GameMode, and the main panel stays in
        // view.
        Assert.Equal(Game.GameMode.BossMode, Game._GameMode);
        Play.Click("Lobby/Main/BtnEndless");
        Assert.Equal(Game.GameMode.Endless, Game._GameMode);
        Assert.True(Shown("Lobby/Main") && !Shown("Lobby/Boss") && !Shown("Lobby/Endless"));
        Assert.DoesNotContain("Toast", Play.Log());

        // after event 430: screens 13 and 14, whose start loads the Battle level
        object[] save = { "StoryChapter1Clear", 1, "Gang_1001", "1,4,0,1,1,0,0", "TutorialEvents", "180,430" };
        Play.NewGame(save);
        Play.Click("Lobby/Main/BtnEndless");
        Assert.True(Shown("Lobby/Endless") && !Shown("Lobby/Main"));
        Assert.Equal("第 1 轮", Play.Text("Lobby/Endless/Info"));
        Play.Click("Lobby/Endless/BtnStart", 1);
        Assert.Equal("Battle", Application.loadedLevelName);
        Assert.Contains("battle Endless", Play.Log());
        Play.NewGame(save);
        Play.Click("Lobby/Main/BtnBoss");
        Assert.True(Shown("Lobby/Boss"));
        Assert.Equal("Boss 90019 推荐战力 500", Play.Text("Lobby/Boss/Info"));
        Play.Click("Lobby/Boss/BtnStart", 1);
        Assert.Equal("Battle", Application.loadedLevelName);
        Assert.Contains("battle BossMode", Play.Log());
        Play.NewGame();
    }

    [Fact]
    public void ExtremeGiftCountsDownEverySecondAndHidesWhenItRunsOut()
    {
        Play.NewGame("TutorialEvents", "430", "Gang_1005", "1,1,0,1,1,1,1");
        // Owning fighter 1005 hides the extreme offer.
        Assert.False(Active("Lobby/Main/BtnExtreme"));

        // each new player's offer runs two hours from its first show, also while another one is counting down
        Play.NewGame("TutorialEvents", "430");
        // After 5 s a fresh game still shows between 7198 and 7200 seconds, so the new player's
        // two hours start again. The range allows for a little drift.
        Host.Run(5);
        Play.NewGame("TutorialEvents", "430");
        Assert.True(Active("Lobby/Main/BtnExtreme"));
        int left = (int)TimeSpan.Parse(Play.Text("Lobby/Main/BtnExtreme/Time")).TotalSeconds;
        Assert.InRange(left, 7198, 7200);
        Host.Run(1);
        Assert.Equal(left - 1, (int)TimeSpan.Parse(Play.Text("Lobby/Main/BtnExtreme/Time")).TotalSeconds);
        // the offer ends two seconds from now
        PlayerPrefs.SetString("ExtremeGiftEnd", (long.Parse(PlayerPrefs.GetString("ExtremeGiftEnd")) - left + 3).ToString());
        Host.Run(1);
        Assert.Equal("00:00:01", Play.Text("Lobby/Main/BtnExtreme/Time"));
        // Running 1.1 s passes zero, and the button hides.
        Host.Run(1.1f);
        Assert.False(Active("Lobby/Main/BtnExtreme"));
    }

    [Fact]
    public void TestUpgradeClampsLevelsAndWritesThemBackOnLeaving()
    {
        Play.NewGame();
        Play.Click("Lobby/Main/Options/BtnTest");
        // A fighter without a pet shows the no-pet label.
        Assert.Equal("没有宠物", Play.Text("Lobby/Test/Pet"));

        Play.NewGame("CurGang", 1004, "Gang_1004", "1,59,0,2,1,3,7");
        Play.Click("Lobby/Main/Options/BtnTest");
        Assert.Equal("烈焰超人", Play.Text("Lobby/Test/Name"));
        // The levels move as follows. Armor goes 59 up two clicks and stops at 60, hero goes 2
        // down to 1, skill stays at 1 after two left clicks, and the left pet goes 3 up to 4.
        Play.Click("Lobby/Test/Armor/BtnR");
        Play.Click("Lobby/Test/Armor/BtnR");
        Play.Click("Lobby/Test/Hero/BtnL");
        Play.Click("Lobby/Test/Skill/BtnL");
        Play.Click("Lobby/Test/Skill/BtnL");
        Play.Click("Lobby/Test/Pet/BtnR");
        Assert.Equal(new string[] { "60", "1", "1", "4" }, new string[] { Play.Text("Lobby/Test/Armor"),
            Play.Text("Lobby/Test/Hero"), Play.Text("Lobby/Test/Skill"), Play.Text("Lobby/Test/Pet") });
        // Changes stay in the test panel; the save is untouched until it is left.
        Assert.Equal("1,59,0,2,1,3,7", PlayerPrefs.GetString("Gang_1004"));

        // the left pet gets Lv4, the right keeps Lv7: hero 650/60/30, armor Lv60 2642/280/197, skill 34, pets 186/21/11 and 160/16/11
        Play.Click("Lobby/Return");
        Assert.Equal("1,60,0,1,1,4,7", PlayerPrefs.GetString("Gang_1004"));
        // The totals follow the comment above: Hp 650+2642+186+160 = 3638, attack 60+280+34+21+16
        // = 411, defence 30+197+11+11 = 249.
        Assert.Contains("Gang 1004 烈焰超人 Lv1, 烈焰战机 Lv60 Exp0, 烈焰冲击 Lv1, pet Lv4/7: Hp 3638 Atk 411 Def 249", Play.Log());
        Assert.True(Shown("Lobby/Main"));
        Assert.Equal(new string[] { "60", "3638", "411", "249" }, new string[] { Play.Text("Lobby/Main/Level"),
            Play.Text("Lobby/Main/Hp"), Play.Text("Lobby/Main/Attack"), Play.Text("Lobby/Main/Def") });
    }
}
