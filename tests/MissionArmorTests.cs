/*
 * Exercises the mission lists and the armor screen: mission tabs, claiming, fighter selection and
 * purchase, card upgrades and skill upgrades. The mission lists depend on
 * GameData.Singleton.STime: with none, the daily and event lists stay empty and show their network
 * marks. An old time locks the event tab. OpenMissions swaps that time in only while the lobby
 * builds its lists, then puts the shared value back. Gold figures start from a new game's 5000.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class MissionArmorTests
{
    const string M = "Lobby/Mission/";
    const string A = "Lobby/Armor/";

    /// <summary>
    /// Joins the Name label text of each row in a tab's grid, each followed by ";", in child order.
    /// </summary>
    static string Rows(string tab)
    {
        Transform grid = Play.Find(M + tab + "/Grid").transform;
        string names = "";
        for (int i = 0; i < grid.childCount; i++)
        {
            names += grid.GetChild(i).Find("Name").GetComponent<UILabel>().text + ";";
        }
        return names;
    }

    static bool On(string path)
    {
        return Play.Find(path).activeSelf;
    }

    /// <summary>
    /// Swaps in the given server time, starts a game, opens missions and clicks every tab so each
    /// list builds its rows. The finally block restores the shared time even if a step throws.
    /// </summary>
    static void OpenMissions(ServerTime st)
    {
        ServerTime keep = GameData.Singleton.STime;
        GameData.Singleton.STime = st;
        try
        {
            Play.NewGame();
            Play.Click("Lobby/Menu/BtnMission", 1);
            // a list builds its rows when its tab first shows it
            foreach (string tab in new string[] { "Achieve", "Daily", "Event", "Main" })
            {
                Play.Click(M + "Tabs/" + tab);
            }
        }
        finally
        {
            GameData.Singleton.STime = keep;
        }
    }

    /// <summary>
    /// Lists the tab lists that are active, in fixed order, each followed by ";".
    /// </summary>
    static string Shown()
    {
        string shown = "";
        foreach (string tab in new string[] { "Main", "Achieve", "Daily", "Event" })
        {
            shown += On(M + tab) ? tab + ";" : "";
        }
        return shown;
    }

    [Fact]
    public void TabsListOpenMissionsAndNeedServerTimeForDailyAndEvent()
    {
        // The tabs are one toggle group: Main on at first, a click shows only that tab's list.
        Play.NewGame();
        Play.Click("Lobby/Menu/BtnMission", 1);
        Assert.Equal("Main;", Shown());
        Play.Click(M + "Tabs/Daily", 0.1f);
        Play.Click(M + "Tabs/Daily", 0.1f); // a second click leaves the chosen tab on
        Assert.Equal("Daily;", Shown());

        OpenMissions(GameData.Singleton.STime);
        Assert.Equal("拥有1架战机;出战战机升到5级;开启无尽模式;通关故事模式第一章;", Rows("Main"));
        Assert.Equal("累计升级战机5次;升级必杀技3次;开启Boss模式;", Rows("Achieve"));
        Assert.Equal("每日登录;今日升级战机3次;", Rows("Daily"));
        Assert.Equal("活动期间寻宝10次;", Rows("Event"));
        // The first main mission is already complete, so its row offers Take and not Go, while the
        // second still offers Go.
        Assert.True(On(M + "Main/Grid/0/BtnTake") && !On(M + "Main/Grid/0/BtnGo") && On(M + "Main/Grid/1/BtnGo"));
        // Only tabs holding a claimable row show a notification, and the daily network mark stays
        // off while a server time is known.
        Assert.Equal(new bool[] { true, false, true, false, false }, new bool[] { On(M + "Tabs/Main/Notification"),
            On(M + "Tabs/Achieve/Notification"), On(M + "Tabs/Daily/Notification"), On(M + "Tabs/Event/Notification"), On(M + "Daily/Net") });
        // Go: 13 goes through the main panel's unlock check, 20 switches directly.
        Play.Click(M + "Main/Grid/2/BtnGo");
        Assert.Contains("Toast: 开心战机4级或拥有其他战机就可以进入啦！", Play.Log());
        // Waiting 1 s lets the switch to the armor panel finish.
        Play.Click(M + "Main/Grid/1/BtnGo", 1);
        Assert.Equal(0f, Play.Find("Lobby/Armor").transform.localPosition.x);

        OpenMissions(null);
        // Without a server time the daily and event lists stay empty and show their network marks,
        // while the main list still has 4 rows.
        Assert.Equal("", Rows("Daily") + Rows("Event"));
        Assert.True(On(M + "Daily/Net") && On(M + "Event/Net") && !On(M + "Main/Net"));
        Assert.False(On(M + "Tabs/Daily/Notification") || On(M + "Tabs/Event/Notification"));
        Assert.Equal(4, Play.Find(M + "Main/Grid").transform.childCount);

        ServerTime old = new ServerTime();
        old.time = 1685577600; // 2023-06-01
        OpenMissions(old);
        Assert.Equal("tag_Task-Event_locked", Play.Sprite(M + "Tabs/Event/Select"));
        // The locked event toggle is disabled, so clicking it leaves Main as the shown list and
        // builds no event rows.
        Assert.False(Play.Find(M + "Tabs/Event").GetComponent<UIToggle>().enabled);
        Play.Click(M + "Tabs/Event", 0.1f);
        Assert.Equal("Main;", Shown());
        Assert.Equal("", Rows("Event"));
    }

    [Fact]
    public void ClaimingGrantsTheRewardAndRebindsOrRemovesTheRow()
    {
        OpenMissions(GameData.Singleton.STime);
        // The chain 拥有N架战机 goes on: the row is rebound to its next mission; the toast names the claimed reward.
        Play.Click(M + "Main/Grid/0/BtnTake");
        // Claiming 500 gold takes the total from 5000 to 5500, and the tab notification goes off
        // because no claimable row is left there.
        Assert.Contains("Toast: [ffffff]金币[ffff00]*500", Play.Log());
        Assert.Equal("5500", Play.Text("Lobby/Top/Gold"));
        Assert.Equal("拥有2架战机;出战战机升到5级;开启无尽模式;通关故事模式第一章;", Rows("Main"));
        Assert.True(On(M + "Main/Grid/0/BtnGo") && !On(M + "Main/Grid/0/BtnTake"));
        Assert.False(On(M + "Tabs/Main/Notification"));
        // 每日登录 is alone in its chain: the row goes.
        Play.Click(M + "Tabs/Daily", 0.1f);
        Play.Click(M + "Daily/Grid/0/BtnTake");
        Assert.Contains("Toast: [ffffff]金币[ffff00]*200", Play.Log());
        Assert.Equal("今日升级战机3次;", Rows("Daily"));
        Assert.False(On(M + "Tabs/Daily/Notification"));
        // A further 200 from the daily claim makes 5700. With nothing left to claim, the menu's
        // mission dot hides.
        Assert.Equal(5700, PlayerInfo.Singleton.TotalGold);
        Play.Click("Lobby/Return", 1);
        Assert.False(On("Lobby/Menu/BtnMission/Dot"));

        // An armor level-up (two levels) and endless opening (a second fighter) count; the menu's dot comes back.
        Play.Click("Lobby/Main/Hero", 1);
        Play.Click(A + "Upgrade/Btns/BtnUpgrade");
        Play.Click(A + "List/1");
        Play.Click(A + "Buy");
        Play.Click("Lobby/Return", 1);
        Assert.True(On("Lobby/Menu/BtnMission/Dot"));
        Play.Click("Lobby/Menu/BtnMission", 1);
        // Afterwards the achievement counts 2 armor levels, the daily count records 1 upgrade
        // action, and owning a second fighter completes the endless-opening mission.
        Assert.Equal("2/5", Play.Text(M + "Achieve/Grid/0/Progress"));
        Assert.Equal("1/3", Play.Text(M + "Daily/Grid/1/Progress"));
        Assert.Equal("1/1", Play.Text(M + "Main/Grid/2/Progress"));
    }

    [Fact]
    public void SelectingAndBuyingFighters()
    {
        Play.NewGame();
        Play.Click("Lobby/Main/Hero", 1);
        Assert.Equal(288f, Play.Find(A + "List/4").transform.localPosition.x);
        // Select marks the item being viewed and Attack marks the fighter in use. Owned fighters
        // show Upgrade and unowned ones show Buy.
        Assert.True(On(A + "List/0/Select") && On(A + "List/0/Attack") && On(A + "Upgrade") && !On(A + "Buy"));
        Play.Click(A + "List/1");
        Assert.Contains("Sound: SE_Presence_1002", Play.Log());
        Assert.Equal("charname_1002", Play.Sprite(A + "HeroName"));
        Assert.Equal("3000", Play.Text(A + "Buy/PriceText"));
        Assert.True(On(A + "Buy") && !On(A + "Upgrade") && On(A + "List/1/Select") && !On(A + "List/1/Attack"));
        Play.Click(A + "Buy");
        string log = Play.Log();
        Assert.Contains("Toast: 选中了[ffff00]飞翼战机", log);
        Assert.Contains("DCItem.buy 飞翼战机 战机 1 3000 金币 购买战机", log);
        Assert.Equal("2000", Play.Text("Lobby/Top/Gold"));
        Assert.True(On(A + "Upgrade") && !On(A + "Buy") && On(A + "List/1/Attack") && !On(A + "List/0/Attack"));
        // Buying 1002 for 3000 leaves 2000 gold and makes it the current fighter, so the Attack
        // mark moves to its item.
        Assert.Equal(1002, GameData.Singleton.CurrentGang.Id);

        Play.Click(A + "List/3");
        Play.Click(A + "Buy");
        // Item 3 costs more than the 2000 left, so gold is unchanged and Buy stays.
        Assert.Contains("Toast: [ff0000]金币不足！", Play.Log());
        Assert.Equal(2000, PlayerInfo.Singleton.TotalGold);
        Assert.True(On(A + "Buy"));

        Play.Click(A + "List/4");
        // A real-money price shows without the currency unit icon.
        Assert.Equal("¥10.00", Play.Text(A + "Buy/PriceText"));
        Assert.False(On(A + "Buy/Unit"));
        Play.Click(A + "Buy");
        Assert.Contains("PaySDK.Pay 12 -> not paid", Play.Log());
        Assert.False(GameData.Singleton.GangContainer.IsByGangById(1005));
        Assert.True(On(A + "Buy"));

        Play.Click(A + "List/0");
        // Choosing a fighter already owned makes it current at once, with a toast.
        Assert.Contains("Toast: 选中了[ffff00]开心战机", Play.Log());
        Assert.Equal(1001, GameData.Singleton.CurrentGang.Id);

        // A gang that is not available gets no item; the others keep their own.
        Play.NewGame("CurGang", 1003, "Gang_1003", "1,1,0,1,1,0,0");
        ((Gang)GameData.Singleton.GangContainer.GangList[1]).IsAvailability = false;
        Application.LoadLevel("Lobby");
        Host.Run(1);
        Play.Click("Lobby/Main/Hero", 1);
        // Items keep their index names, so List/1 is absent while List/2, the starting fighter
        // 1003, still exists and loses its marks when 1001 is chosen.
        Assert.Null(Host.Find(A + "List/1"));
        Assert.Equal("charname_1003", Play.Sprite(A + "HeroName"));
        Play.Click(A + "List/0");
        Assert.Equal(1001, GameData.Singleton.CurrentGang.Id);
        Assert.True(On(A + "List/0/Attack") && !On(A + "List/2/Attack") && !On(A + "List/2/Select"));
    }

    [Fact]
    public void UpgradingWithCards()
    {
        Play.NewGame("Goods_30301", 1, "Goods_30302", 1, "Goods_30303", 1);
        Play.Click("Lobby/Main/Hero", 1);
        // Large card 300: 100 (level 1) + 120 (level 2), 80 of 140 left.
        Play.Click(A + "Upgrade/Btns/BtnUpgrade");
        Assert.Equal("3", Play.Text(A + "Level"));
        Assert.Equal(80f / 140, Play.Find(A + "Exp").GetComponent<UIProgressBar>().value, 3);
        Assert.False(On(A + "Cards/Large"));
        Assert.Contains("Lobby: level up", Play.Log());
        // Medium card 150: one level, 90 of 160 left.
        Play.Click(A + "Upgrade/Btns/BtnUpgrade");
        // The medium card gives 150: 80+150 = 230, minus 140 for level 3, leaves 90 of 160 at
        // level 4.
        Assert.Equal("4", Play.Text(A + "Level"));
        Assert.Equal(90f / 160, Play.Find(A + "Exp").GetComponent<UIProgressBar>().value, 3);
        // The total counts the 3 levels gained, while the daily count records 2 upgrade actions.
        Assert.Equal(3, PlayerInfo.Singleton.QtyUpgradeArmor);
        Assert.Equal(2, PlayerInfo.Singleton.DailyUpgradeArmor);
        // Small card 60: no level.
        Play.Click(A + "Upgrade/Btns/BtnUpgrade");
        // The small card's 60 brings exp to 90+60 = 150, short of 160.
        Assert.Equal("4", Play.Text(A + "Level"));
        Assert.False(On(A + "Cards/Small") || On(A + "Cards/Medium"));
        Play.Click(A + "Upgrade/Btns/BtnMax");
        // Max upgrade goes to billing id 7, which answers not paid, so the level stays.
        Assert.Contains("PaySDK.Pay 7 -> not paid", Play.Log());
        Assert.Equal("4", Play.Text(A + "Level"));
        // No card: the choice dialog answers none left, the upgrade shows the purchase dialog that leads to the lucky draw.
        Play.Click(A + "Cards");
        Play.Click("Lobby/Dialog/Exp/Small");
        Assert.Contains("Toast: 经验卡不足。", Play.Log());
        Assert.True(On("Lobby/Dialog/Tips"));
        Play.Click("Lobby/Dialog/BtnClose");
        Play.Click(A + "Upgrade/Btns/BtnUpgrade");
        Assert.Contains("Toast: 经验卡不足。", Play.Log());
        Play.Click("Lobby/Dialog/Tips/BtnGo", 1);
        Assert.False(On("Lobby/Dialog"));
        Assert.Equal(0f, Play.Find("Lobby/LuckyDraw").transform.localPosition.x);

        // Level 19 with 450 of 460: the chosen small card (not the large one) reaches the max level 20, the upgrade buttons hide.
        Play.NewGame("Gang_1001", "1,19,450,1,1,0,0", "Goods_30301", 2, "Goods_30302", 0, "Goods_30303", 1);
        Play.Click("Lobby/Main/Hero", 1);
        Play.Click(A + "Cards");
        // The large card starts out chosen, so the small one must be picked in the dialog first.
        Assert.True(On("Lobby/Dialog/Exp/Large/Mark"));
        Play.Click("Lobby/Dialog/Exp/Small");
        Assert.Contains("Toast: 选择初级经验卡", Play.Log());
        Play.Click(A + "Upgrade/Btns/BtnUpgrade");
        Assert.Equal("20", Play.Text(A + "Level"));
        // no requirement row is read at the max level: the bar stays as it was, as SetGangParams leaves it
        Assert.Equal(450f / 460, Play.Find(A + "Exp").GetComponent<UIProgressBar>().value, 3);
        Assert.False(On(A + "Upgrade/Btns"));
        // Only the chosen small card is spent, from 2 to 1, and the large card stays on show.
        Assert.Equal("1", Play.Text(A + "Cards/Small/Num"));
        Assert.True(On(A + "Cards/Large"));
    }

    [Fact]
    public void UpgradingTheSkill()
    {
        Play.NewGame("Gang_1001", "1,1,0,9,1,0,0");
        Play.Click("Lobby/Main/Hero", 1);
        Play.Click(A + "Skill");
        Assert.Equal("等级 9/10", Play.Text("Lobby/Dialog/Skill/Level"));
        // Raising the skill from 9 to 10 costs 500, taking gold from 5000 to 4500.
        Assert.Equal("金币 500", Play.Text("Lobby/Dialog/Skill/Price"));
        Play.Click("Lobby/Dialog/Skill/BtnUpgrade");
        Assert.Contains("Toast: 必杀技升级成功。", Play.Log());
        // max level: the level, no price and no upgrade button
        Assert.Equal("等级 10/10", Play.Text("Lobby/Dialog/Skill/Level"));
        Assert.False(On("Lobby/Dialog/Skill/Price") || On("Lobby/Dialog/Skill/BtnUpgrade"));
        Assert.Equal("等级 10", Play.Text(A + "Skill/Level"));
        Assert.Equal(4500, PlayerInfo.Singleton.TotalGold);

        Play.NewGame("Gold", 100);
        Play.Click("Lobby/Main/Hero", 1);
        Play.Click(A + "Skill");
        Play.Click("Lobby/Dialog/Skill/BtnUpgrade");
        // With 100 gold the 500 price cannot be paid, so the level and the gold stay as they were.
        Assert.Contains("Toast: [ff0000]金币不足！", Play.Log());
        Assert.Equal("等级 1", Play.Text(A + "Skill/Level"));
        Assert.Equal(100, PlayerInfo.Singleton.TotalGold);
    }
}
