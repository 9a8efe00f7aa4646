/*
 * Drives the booted lobby through the Play helpers to check gift-bag offers and purchases, the
 * lottery cards after a won battle, taking all cards, and the lucky draw's prices and free-draw
 * timer. Results are read from panel positions, active flags, label and sprite text, PlayerPrefs
 * and the log taken since the last Play.Log call. Paid purchases go through PaySDK.SetPaidForTest,
 * which is switched back off in a finally block. Some steps first run 3 s so that an earlier order
 * is no longer settling.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class GiftLotteryDrawTests
{
    /// <summary>
    /// Saved with the value "20991231", this key makes the new player a member.
    /// </summary>
    const string Member = "VipDue";
    const string Lottery = "Lobby/Lottery/";
    const string Step3 = "Lobby/LuckyDraw/Step3/";

    /// <summary>
    /// Panels are shown by moving them to x 0, so visibility is read from the position rather than
    /// from activeSelf.
    /// </summary>
    static bool Shown(string panel)
    {
        return Play.Find(panel).transform.localPosition.x == 0;
    }

    static bool Active(string path)
    {
        return Play.Find(path).activeSelf;
    }

    /// <summary>Goods granted in the log ("goods id qty : reason"), spending excluded.</summary>
    static int Granted(string log, string reason = "奖励")
    {
        // Splitting on " : " + reason gives one more part than there are matches, so two grant
        // lines give 3 parts and a count of 2.
        return log.Split(new string[] { " : " + reason }, StringSplitOptions.None).Length - 1;
    }

    /// <summary>Diamonds a lucky draw item shows ("钻石 x10"), else 0.</summary>
    static int Diamonds(string item)
    {
        string label = Play.Text(Step3 + item + "/Reward");
        // Substring(4) skips the four-character prefix, so the summary's example yields 10.
        return label.StartsWith("钻石 x") ? int.Parse(label.Substring(4)) : 0;
    }

    static string Card(int i)
    {
        return Play.Text(Lottery + "Cards/" + i + "/Front/Reward");
    }

    /// <summary>The lobby as it arrives after a won battle: on the lottery cards.</summary>
    static void WonBattle(params object[] save)
    {
        // NewGame loads the lobby normally. Setting the flag and loading again makes the lobby
        // open on the lottery cards. The flag is cleared so later loads open normally, and
        // Play.Log discards the load's lines.
        Play.NewGame(save);
        Game.Singleton.LastBattleWon = true;
        Application.LoadLevel("Lobby");
        Host.Run(1);
        Game.Singleton.LastBattleWon = false;
        Play.Log();
    }

    [Fact]
    public void GiftSequenceSkipsUnknownAndSoldOutBagsAndItsEndReportsFalse()
    {
        // the locked boss entry offers popup 10: bags 20 then 21 (sold out: 3 of 3), here after an unknown 999
        // (the next NewGame reloads the tables)
        Play.NewGame("BagBought_21", 3);
        Lobby lobby = Play.Find("Lobby").GetComponent<Lobby>();
        PopupConfig p = GameData.Singleton.PopContainer.GetPCById(10);
        // Putting the unknown id first makes the sequence meet it before bag 20.
        p.PackageList.Insert(0, 999);
        string reported = "";
        lobby.GiftPackagePanel.PurchaseStateCallback = delegate(bool bought) { reported += bought + " "; };
        Play.Click("Lobby/Main/BtnBoss");
        Assert.True(Shown("Lobby/Gift"));
        Assert.Equal("金币礼包", Play.Text("Lobby/Gift/Item/Text"));
        Assert.True(Active("Lobby/Gift/BtnClose") && !Active("Lobby/Gift/BtnX"));
        // The BackId values are the ones the lobby shows while the gift panel is open and after it
        // closes.
        Assert.Equal(-1000, lobby.BackId);
        Play.Click("Lobby/Gift/BtnClose");
        Assert.False(Shown("Lobby/Gift"));
        // Closing bag 20 ends the sequence because 21 is sold out, and false is reported once.
        Assert.Equal("False ", reported);
        Assert.Equal(-1003, lobby.BackId);

        // PopSequence 0: one offer, though 21 is there now
        PlayerPrefs.DeleteKey("BagBought_21");
        // Removes the inserted 999, so the list starts with 20 again.
        p.PackageList.RemoveAt(0);
        p.PopSequence = 0;
        Play.Click("Lobby/Main/BtnBoss");
        Assert.True(Shown("Lobby/Gift"));
        Play.Click("Lobby/Gift/BtnClose");
        Assert.False(Shown("Lobby/Gift"));
        // With PopSequence 0, only one offer is shown even though 21 is available again, and a
        // second false is reported.
        Assert.Equal("False False ", reported);
    }

    [Fact]
    public void GiftPurchaseChangesNothingUnpaidAndGrantsEachKindOfBagPaid()
    {
        Play.NewGame();
        Host.Run(3); // an order settles for 3 s
        int cards = PlayerPrefs.GetInt("Goods_30302");
        Play.Click("Lobby/Main/BtnBoss"); // bag 20: 5000 gold, 3 medium exp cards
        Play.Click("Lobby/Gift/BtnBuy");
        // The second buy falls inside the unpaid order's settling window, so only the toast is
        // logged and no goods are granted.
        Play.Click("Lobby/Gift/BtnBuy");
        string log = Play.Log();
        Assert.Contains("PaySDK.Pay 20 -> not paid", log);
        Assert.Contains("Toast: 其他订单还在结算中，", log);
        Assert.DoesNotContain("goods", log);
        Assert.True(Shown("Lobby/Gift"));

        PaySDK.SetPaidForTest(true);
        try
        {
            string reported = "";
            Play.Find("Lobby").GetComponent<Lobby>().GiftPackagePanel.PurchaseStateCallback = delegate(bool b) { reported += b; };
            // Waits out the unpaid order before buying with payment on.
            Host.Run(3);
            Play.Click("Lobby/Gift/BtnBuy");
            Assert.Contains("Toast: 购买成功！获得金币*5000 中级经验卡*3", Play.Log());
            Assert.Equal(new string[] { "10000", "True", (cards + 3).ToString() },
                new string[] { Play.Text("Lobby/Top/Gold"), reported, PlayerPrefs.GetInt("Goods_30302").ToString() });
            Assert.False(Shown("Lobby/Gift"));

            // 11: the monthly card and its 100 diamonds
            Host.Run(3);
            Play.Click("Lobby/Main/BtnVip");
            Play.Click("Lobby/Gift/BtnBuy");
            Assert.Contains("Toast: [ffff00]恭喜你成为月卡用户，耶^_^", Play.Log());
            Assert.True(PlayerInfo.Singleton.IsVip() && Active("Lobby/Main/BtnVip/Mark"));
            // The 100 diamonds of the monthly card on top of the 120 the new player starts with
            // give 220.
            Assert.Equal("220", Play.Text("Lobby/Top/Diamond"));

            // the battle's offer, paused: free 100 gold (easy stage), free exp card 101, 102 a bomb and a shield for 10 diamonds
            int small = PlayerPrefs.GetInt("Goods_30301");
            // The wait of 6 s reaches the battle's offer, which pauses the game at time scale 0.
            Play.Click("Lobby/Main/BtnStory", 6);
            Assert.Equal(0f, GameScene.Singleton.GameTimeScale);
            Assert.Equal("FreeGift_amount_100_1", Play.Sprite("Battle/UIRoot/Gift/Item/Qty"));
            Assert.False(Active("Battle/UIRoot/Gift/BtnX") || Active("Battle/UIRoot/Gift/BtnClose"));
            Play.Click("Battle/UIRoot/Gift/BtnBuy");
            Assert.Equal("FreeGift_101_1", Play.Sprite("Battle/UIRoot/Gift/Item"));
            Play.Click("Battle/UIRoot/Gift/BtnBuy");
            Play.Click("Battle/UIRoot/Gift/BtnBuy", 3);
            log = Play.Log();
            Assert.Contains("toast: 购买成功！\n获得金币[ffff00]*100", log);
            Assert.Contains("toast: 购买成功！\n获得 初级经验卡[ffff00]*1", log);
            Assert.Contains("toast: 购买成功！获得炸弹*1 护盾*1", log);
            Assert.Equal("Lobby", Application.loadedLevelName);
            // 10000 + 100 free gold = 10100, and 220 − 10 diamonds for the bomb and shield = 210.
            // One small exp card is added, and play is back in the lobby at time scale 1.
            Assert.Equal(new string[] { "10100", "210", (small + 1).ToString(), "1" }, new string[] { Play.Text("Lobby/Top/Gold"),
                Play.Text("Lobby/Top/Diamond"), PlayerPrefs.GetInt("Goods_30301").ToString(), GameScene.Singleton.GameTimeScale.ToString() });
        }
        finally
        {
            PaySDK.SetPaidForTest(false);
        }
    }

    [Fact]
    public void LotteryPickGrantsTheLowRewardAndTheMemberCardToMembers()
    {
        // a non-member: the member card offers the monthly card; an ordinary card gives the low reward only
        WonBattle();
        Assert.True(Shown("Lobby/Lottery") && Active(Lottery + "Cards/5/Vip") && !Active(Lottery + "Cards/4/Vip"));
        Play.Click(Lottery + "Cards/5");
        // For a non-member, the member card opens the gift panel and is turned to its back.
        Assert.True(Shown("Lobby/Gift") && Active(Lottery + "Cards/5/Back"));
        Assert.Equal("月卡礼包", Play.Text("Lobby/Gift/Item/Text"));
        Play.Click("Lobby/Gift/BtnClose");
        Play.Click(Lottery + "Cards/1");
        string log = Play.Log();
        // An ordinary card grants one reward, which the toast shows from the card's label.
        Assert.Equal(1, Granted(log));
        Assert.Contains("Toast: [00c6ff]普通奖励 [ffffff]" + Card(1).Replace(" x", " *[ffff00]"), log);
        for (int i = 0; i < 6; i++)
        {
            // After the pick, all six cards show their fronts.
            Assert.True(Active(Lottery + "Cards/" + i + "/Front") && !Active(Lottery + "Cards/" + i + "/Back"));
        }
        Assert.True(Active(Lottery + "BtnAll") && !Active(Lottery + "Cards/5/Light"));

        // a member: an ordinary card also opens the member card; the member card puts the low reward on one of the first four
        for (int pick = 2; pick < 6; pick += 3)
        {
            WonBattle(Member, "20991231");
            Play.Click(Lottery + "Cards/" + pick);
            log = Play.Log();
            int low = pick;
            // For the member card, the low reward is the lit card among 0..3, so low must end up
            // other than 5.
            for (int i = 0; i < 4 && pick == 5; i++)
            {
                low = Active(Lottery + "Cards/" + i + "/Light") ? i : low;
            }
            Assert.NotEqual(5, low);
            // A member receives two rewards: the low reward and the member card.
            Assert.Equal(2, Granted(log));
            Assert.Contains("Toast: [ffde00]普通奖励 [ffffff]" + Card(low).Replace(" x", " x[ffff00]") + "\n[ffde00]月卡专属奖励 [ffffff]"
                + Card(5).Replace(" x", " x[ffff00]"), log);
        }
    }

    [Fact]
    public void TakeAllIsFreeBeforeEvent201AndThenGoesThroughPayment6()
    {
        // free: the four mid rewards (the low one came with the pick), not the member card
        WonBattle();
        Play.Click(Lottery + "Cards/0");
        Assert.Equal("button_purchaseAllFree", Play.Sprite(Lottery + "BtnAll"));
        Play.Log();
        Play.Click(Lottery + "BtnAll");
        string log = Play.Log();
        // The free take-all grants four rewards; the member card is not taken.
        Assert.Equal(4, Granted(log));
        Assert.Contains("Toast: [ffde00]获得[ffffff]" + Card(0) + "\n" + Card(1) + "\n" + Card(2) + "\n" + Card(3) + "\n" + Card(4) + "\n", log);
        Assert.True(Active(Lottery + "Cards/4/Taken") && !Active(Lottery + "Cards/5/Taken") && !Active(Lottery + "BtnAll"));

        // after event 201: unpaid changes nothing; paid, a member takes the member card too
        WonBattle("TutorialEvents", "201", Member, "20991231");
        Host.Run(2); // an order settles for 3 s
        Play.Click(Lottery + "Cards/0");
        Assert.Equal("button_purchaseAll", Play.Sprite(Lottery + "BtnAll"));
        Play.Log();
        Play.Click(Lottery + "BtnAll");
        log = Play.Log();
        Assert.Contains("PaySDK.Pay 6 -> not paid", log);
        // Unpaid, payment 6 grants nothing, and BtnAll stays available.
        Assert.Equal(0, Granted(log));
        Assert.True(Active(Lottery + "BtnAll") && !Active(Lottery + "Cards/0/Taken"));
        PaySDK.SetPaidForTest(true);
        try
        {
            Host.Run(3);
            Play.Click(Lottery + "BtnAll");
            log = Play.Log();
            Assert.Equal(4, Granted(log));
            // Paid, a member's take-all includes card 5 right after card 4.
            Assert.Contains(Card(4) + "\n" + Card(5), log);
            Assert.True(Active(Lottery + "Cards/0/Taken") && Active(Lottery + "Cards/5/Taken"));
        }
        finally
        {
            PaySDK.SetPaidForTest(false);
        }
    }

    [Fact]
    public void LuckyDrawIsFreeThenPricedTenCost98AndShortOfDiamondsDrawsNothing()
    {
        Play.NewGame("TutorialEvents", "180");
        Play.Click("Lobby/Main/BtnLuckyDraw");
        // Before any draw, the single draw is free, and the lucky draw panel switches the lobby
        // background.
        Assert.Equal("btn_DT1_free", Play.Sprite("Lobby/LuckyDraw/Step1/BtnOne"));
        Assert.Equal("BG_LevelScreen", Play.Sprite("Lobby/Background"));
        Play.Click("Lobby/LuckyDraw/Step1/BtnOne", 0.1f);
        Assert.False(Active(Step3 + "Btns"));
        // The 0.1 s click wait plus 0.7 s covers the buttons arriving at 0.2 s and the 0.5 s
        // before they take clicks.
        Host.Run(0.7f); // the buttons come at 0.2 s; named as the one clicked, they take clicks 0.5 s later
        Assert.True(Active(Step3 + "Btns") && Active(Step3 + "One"));
        Assert.Equal(1, Granted(Play.Log()));
        // 120 is the new player's diamonds; a drawn diamond reward adds to it.
        int diamonds = 120 + Diamonds("One/0");
        Assert.Equal(diamonds.ToString(), Play.Text("Lobby/Top/Diamond"));
        // saved: the server time of the draw, the boot's fetched time plus the real time since
        long boot = long.Parse(GameFixture.BootLog.Split("server time ")[1].Split('\n')[0]);
        // The saved free time is the boot's server time plus the real time since then, within 3 s.
        Assert.InRange(long.Parse(PlayerPrefs.GetString("lucky_draw_one_freetime")) - boot, (long)Time.realtimeSinceStartup - 3, (long)Time.realtimeSinceStartup);
        // Six hours start counting down from the free draw.
        Assert.StartsWith("05:59:", Play.Text(Step3 + "Btns/Hint/Time"));
        Assert.Equal("btn_DT1more_normal", Play.Sprite(Step3 + "Btns/BtnOne"));

        Play.Click(Step3 + "Btns/BtnOne", 1);
        Assert.Equal(1, Granted(Play.Log()));
        // The next single draw costs 10 diamonds.
        diamonds += Diamonds("One/0") - 10;
        Assert.Equal(diamonds.ToString(), Play.Text("Lobby/Top/Diamond"));

        // ten: the items come in 0.2 s apart after the old result is hidden (0.3 s), then the buttons
        Play.Click(Step3 + "Btns/BtnTen", 1.2f);
        Assert.False(Active(Step3 + "One") || Active(Step3 + "Btns"));
        Assert.Equal(new float[] { 1, 0 }, new float[] { Play.Find(Step3 + "Ten/0").GetComponent<UIWidget>().alpha,
            Play.Find(Step3 + "Ten/9").GetComponent<UIWidget>().alpha });
        Host.Run(1.6f);
        Assert.True(Active(Step3 + "Btns") && Play.Find(Step3 + "Ten/9").GetComponent<UIWidget>().alpha == 1);
        string log = Play.Log();
        Assert.Equal(10, Granted(log));
        int items = 0;
        // Ten draws cost 98.
        diamonds -= 98;
        for (int i = 0; i < 10; i++)
        {
            items += Play.Text(Step3 + "Ten/" + i + "/Reward").StartsWith("金币") || Diamonds("Ten/" + i) > 0 ? 0 : 1;
            diamonds += Diamonds("Ten/" + i);
        }
        // Each reward that is neither gold nor diamonds logs one "DCItem.buy" line.
        Assert.Equal(items, log.Split(new string[] { "DCItem.buy" }, StringSplitOptions.None).Length - 1);
        Assert.Equal(diamonds.ToString(), Play.Text("Lobby/Top/Diamond"));

        // what is left (12 and any drawn) is short of 98
        Play.Click(Step3 + "Btns/BtnTen");
        log = Play.Log();
        Assert.Contains("Toast: [ff0000]钻石不足！", log);
        Assert.DoesNotContain("goods", log);

        Play.Click(Step3 + "Btns/BtnClose");
        Assert.True(Active("Lobby/LuckyDraw/Step1") && !Active("Lobby/LuckyDraw/Step3"));
    }

    [Fact]
    public void FreeDrawSavedTwoHoursAgoLeavesFourHoursCountingDown()
    {
        long now = GameData.Singleton.STime.time;
        // Saved 7200 s ago, the free draw leaves 21600 − 7200 = 14400 s, less the seconds that
        // passed in between.
        Play.NewGame("TutorialEvents", "180", "lucky_draw_one", 1, "lucky_draw_one_freetime", (now - 7200).ToString());
        Play.Click("Lobby/Main/BtnLuckyDraw");
        int left = (int)TimeSpan.Parse(Play.Text("Lobby/LuckyDraw/Step1/Hint/Time")).TotalSeconds;
        Assert.InRange(left, 14390, 14399);
        Assert.True(Active("Lobby/LuckyDraw/Step1/Hint"));
        Assert.Equal("btn_DT1more_normal", Play.Sprite("Lobby/LuckyDraw/Step1/BtnOne"));
        Host.Run(3);
        // The countdown drops by the 3 s run.
        Assert.Equal(left - 3, (int)TimeSpan.Parse(Play.Text("Lobby/LuckyDraw/Step1/Hint/Time")).TotalSeconds);

        // six hours up two seconds from now: the free draw is back
        Play.NewGame("TutorialEvents", "180", "lucky_draw_one", 1, "lucky_draw_one_freetime", (now - 21600 + 2).ToString());
        // Saved 21600 − 2 s ago, the six hours run out during the 3 s wait, so the free draw
        // returns and the hint hides.
        Play.Click("Lobby/Main/BtnLuckyDraw", 3);
        Assert.Equal("btn_DT1_free", Play.Sprite("Lobby/LuckyDraw/Step1/BtnOne"));
        Assert.False(Active("Lobby/LuckyDraw/Step1/Hint"));

        // without server time the countdown starts from the device clock
        ServerTime keep = GameData.Singleton.STime;
        int errors = Host.Exceptions.Count;
        try
        {
            // STime is restored in finally so later tests keep their server time.
            GameData.Singleton.STime = null;
            Play.NewGame("TutorialEvents", "180");
            Play.Click("Lobby/Main/BtnLuckyDraw");
        }
        finally
        {
            GameData.Singleton.STime = keep;
        }
        // No new exceptions are recorded, and the free time saved comes from the device's UTC
        // clock, within 5 s.
        Assert.Equal(errors, Host.Exceptions.Count);
        Assert.InRange(long.Parse(PlayerPrefs.GetString("lucky_draw_one_freetime")), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 5, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    }
}
