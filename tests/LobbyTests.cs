/*
 * Drives the lobby scene through the shared Play and Host helpers and checks what the screen shows
 * after each click or timed run. Panels switch by moving their local x: the shown one sits at 0
 * and hidden ones are parked at 2000. Each test starts with Play.NewGame. Tests in the "Game"
 * collection do not run in parallel, so static state must be put back by the test that changed it.
 * That state includes Host.QuitRequested, AudioListener.pause, the server URL variable and
 * internet reachability.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class LobbyTests
{
    /// <summary>
    /// Reads the local x of the object at a scene path; a value of 0 means the panel is in view and
    /// 2000 means it is parked off screen.
    /// </summary>
    static float X(string path)
    {
        return Play.Find(path).transform.localPosition.x;
    }

    /// <summary>
    /// Reads the local y, used for the setting sheets that slide vertically between 1050 and 50.
    /// </summary>
    static float Y(string path)
    {
        return Play.Find(path).transform.localPosition.y;
    }

    [Fact]
    public void PanelsSwitchAndGoBack()
    {
        Play.NewGame();
        Assert.True(Play.Find("Lobby/Menu/BtnMission/Dot").activeSelf);
        Play.Click("Lobby/Main/Hero");
        // Opening the armor panel brings Armor to x 0 and parks Main at 2000; the title and power
        // bar appear only while a sub-panel is open.
        Assert.Equal(new float[] { 0, 2000 }, new float[] { X("Lobby/Armor"), X("Lobby/Main") });
        Assert.True(Play.Find("Lobby/Title").activeSelf && Play.Find("Lobby/Top/Power").activeSelf);
        Assert.Equal("title_ArmorInfo", Play.Sprite("Lobby/Title"));
        Play.Click("Lobby/Return");
        Assert.Equal(new float[] { 0, 2000 }, new float[] { X("Lobby/Main"), X("Lobby/Armor") });
        Assert.False(Play.Find("Lobby/Title").activeSelf || Play.Find("Lobby/Top/Power").activeSelf);

        Play.Click("Lobby/Menu/BtnMission");
        // The mission panel also moves the menu off, so returning from it has to bring the menu
        // back to 0 as well.
        Assert.Equal(new float[] { 0, 2000, 2000 }, new float[] { X("Lobby/Mission"), X("Lobby/Main"), X("Lobby/Menu") });
        Assert.Equal("title_TaskList", Play.Sprite("Lobby/Title"));
        Assert.Equal("Background4", Play.Sprite("Lobby/Background")); // the main panel's; the mission panel names none
        Assert.DoesNotContain("新的任务奖励", Play.Log());
        Play.Click("Lobby/Return");
        Assert.Equal(new float[] { 0, 0, 2000 }, new float[] { X("Lobby/Main"), X("Lobby/Menu"), X("Lobby/Mission") });

        // the pet screen is not in the game: logged, nothing changes
        Play.Click("Lobby/Main/PetAdd");
        // An id with no panel is only logged, and the main panel stays at x 0.
        Assert.Contains("no panel for UI id 21", Play.Log());
        Assert.Equal(0, X("Lobby/Main"));

        // a popup sets BackId -1000 (back does nothing); once closed, back from the main panel leaves the game
        Play.Click("Lobby/Main/BtnBoss");
        // The log is read and dropped here so that the next read holds only what Return wrote; an
        // empty read shows the back press did nothing while the popup was open.
        Play.Log();
        Play.Click("Lobby/Return");
        Assert.Equal("", Play.Log());
        Assert.Equal(0, X("Lobby/Gift"));
        Play.Click("Lobby/Gift/BtnClose");
        Play.Click("Lobby/Gift/BtnClose");
        Assert.Equal(2000, X("Lobby/Gift"));
        Assert.False(Host.QuitRequested);
        Play.Click("Lobby/Return");
        Assert.True(Host.QuitRequested);
        // The flag lives on the shared host, so it is cleared here to keep it from reaching later
        // tests.
        Host.QuitRequested = false;
    }

    [Fact]
    public void PurchasePaysInGameCurrencyOnly()
    {
        Play.NewGame();
        Play.Click("Lobby/Main/Hero");
        // enough: fighter 1002 for 3000 of the 5000 gold
        Play.Click("Lobby/Armor/List/1");
        // Fighter 1002 costs 3000, so gold goes from 5000 to 2000 and diamonds stay at 120; the
        // Buy button hides once the fighter is owned.
        Play.Click("Lobby/Armor/Buy");
        Assert.True(GameData.Singleton.GangContainer.IsByGangById(1002));
        Assert.False(Play.Find("Lobby/Armor/Buy").activeSelf);
        Assert.Equal(new string[] { "2000", "120" }, new string[] { Play.Text("Lobby/Top/Gold"), Play.Text("Lobby/Top/Diamond") });
        // short: fighter 1003 for 500 diamonds
        Play.Click("Lobby/Armor/List/2");
        Play.Click("Lobby/Armor/Buy");
        // The diamond shortage shows as a toast, and neither the ownership nor the diamond total
        // changes.
        Assert.Contains("Toast: [ff0000]钻石不足！", Play.Log());
        Assert.Equal("[ff0000]钻石不足！", Play.Text("Lobby/Toast"));
        Assert.False(GameData.Singleton.GangContainer.IsByGangById(1003));
        Assert.Equal(120, (int)PlayerInfo.Singleton.TotalDiamond);
        // real money: fighter 1005 goes to billing, which answers not paid
        Host.Run(3);
        Play.Click("Lobby/Armor/List/4");
        Play.Click("Lobby/Armor/Buy");
        // Billing id 12 answers not paid, so the fighter stays unowned, Buy stays visible and both
        // currencies keep their values.
        Assert.Contains("PaySDK.Pay 12 -> not paid", Play.Log());
        Assert.False(GameData.Singleton.GangContainer.IsByGangById(1005));
        Assert.True(Play.Find("Lobby/Armor/Buy").activeSelf);
        Assert.Equal(new string[] { "2000", "120" }, new string[] { Play.Text("Lobby/Top/Gold"), Play.Text("Lobby/Top/Diamond") });
    }

    [Fact]
    public void SoundAndSlidingPanels()
    {
        // Sound is paused before the game starts, so the sound button first shows its Off sprite.
        AudioListener.pause = true;
        Play.NewGame();
        Assert.Equal("Subtn_Sound_Off", Play.Sprite("Lobby/Menu/Setting/BtnSound"));
        // Running only 0.1 s after the click leaves the settings sheet partway through its slide,
        // strictly between 1050 and 50; another 0.5 s brings it to rest at 50.
        Play.Click("Lobby/Menu/BtnSetting", 0.1f);
        float y = Y("Lobby/Menu/Setting");
        Assert.True(Play.Find("Lobby/Menu/Setting").activeSelf && y > 50 && y < 1050);
        Host.Run(0.5f);
        Assert.Equal(50, Y("Lobby/Menu/Setting"));
        Play.Click("Lobby/Menu/Setting/BtnSound");
        Assert.False(AudioListener.pause);
        Assert.Equal("Subtn_Sound_On", Play.Sprite("Lobby/Menu/Setting/BtnSound"));
        Play.Click("Lobby/Menu/Setting/BtnSound");
        Assert.True(AudioListener.pause);
        Assert.Equal("Subtn_Sound_Off", Play.Sprite("Lobby/Menu/Setting/BtnSound"));
        // AudioListener.pause is global and is put back for the other tests.
        AudioListener.pause = false;

        Play.Click("Lobby/Menu/Setting/BtnFeedBack");
        Assert.Equal(50, Y("Lobby/Menu/FeedBack"));
        Play.Find("Lobby/Menu/FeedBack/Input").GetComponent<UIInput>().value = "hello";
        // Closing the feedback sheet hides it, parks it at y 1050 and empties its input.
        Play.Click("Lobby/Menu/FeedBack/BtnClose");
        Assert.False(Play.Find("Lobby/Menu/FeedBack").activeSelf);
        Assert.Equal(1050, Y("Lobby/Menu/FeedBack"));
        Assert.Equal("", Play.Find("Lobby/Menu/FeedBack/Input").GetComponent<UIInput>().value);
        Play.Click("Lobby/Menu/Setting/BtnComplain");
        Play.Click("Lobby/Menu/Complain/BtnCall");
        Assert.Contains("complaint tel", Play.Log());
        Play.Click("Lobby/Menu/Complain/BtnClose");
        Assert.False(Play.Find("Lobby/Menu/Complain").activeSelf);
        Play.Click("Lobby/Menu/Setting/BtnClose");
        Assert.False(Play.Find("Lobby/Menu/Setting").activeSelf);
    }

    /// <summary>
    /// Types a code, presses OK, notes whether the loading indicator showed after 0.1 s, waits 0.6
    /// s and requires the indicator gone. It returns "loading " (when it showed) followed by the
    /// drained log.
    /// </summary>
    static string Redeem(string code)
    {
        Play.Find("Lobby/Menu/Redeem/Input").GetComponent<UIInput>().value = code;
        Play.Click("Lobby/Menu/Redeem/BtnOk", 0.1f);
        bool loading = Play.Find("Lobby/Loading").activeSelf;
        Host.Run(0.6f);
        Assert.False(Play.Find("Lobby/Loading").activeSelf);
        return (loading ? "loading " : "") + Play.Log();
    }

    [Fact]
    public void RedeemCodeStatuses()
    {
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        GameServer.Start(url);
        Play.NewGame();
        Play.Click("Lobby/Menu/BtnSetting");
        Play.Click("Lobby/Menu/Setting/BtnRedeem");
        Assert.True(Play.Find("Lobby/Menu/Redeem").activeSelf);
        // The exact match, with no "loading " prefix, shows that an empty code is rejected before
        // any request is made.
        Assert.Equal("Toast: [ff0000]兑换码不能为空！", Redeem(""));
        string ok = Redeem("WELCOME");
        Assert.StartsWith("loading ", ok);
        Assert.Contains("Toast: [ffff00]兑换成功！", ok);
        // The first redeem of WELCOME adds 1000 gold (5000 to 6000) and 50 diamonds (120 to 170).
        Assert.Equal(new string[] { "6000", "170" }, new string[] { Play.Text("Lobby/Top/Gold"), Play.Text("Lobby/Top/Diamond") });
        Assert.Contains("Toast: [ff0000]该兑换码不可重复使用！", Redeem("WELCOME"));
        // Another player redeems ONLYONE through the server first, so this player then gets the
        // already-used toast.
        new WWW(ServerConfig.GiftCodeUrl("ONLYONE", "player2"));
        Assert.Contains("Toast: [ff0000]该兑换码已被使用！", Redeem("ONLYONE"));
        Assert.Contains("Toast: [ff0000]该兑换码错误！", Redeem("NOSUCHCODE"));
        Assert.Contains("Toast: [ff0000]该兑换码错误！", Redeem("OLDGIFT"));
        // None of the failed codes changed the gold.
        Assert.Equal(6000, (int)PlayerInfo.Singleton.TotalGold);

        // Port 1 on the loopback address refuses the request. The variable is restored before the
        // assertion, so a failure cannot leave it pointing there.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1");
        string down = Redeem("WELCOME");
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        Assert.Contains("Toast: [ff0000]兑换失败，网络连接出错啦！", down);
        Application.internetReachability = NetworkReachability.NotReachable;
        string offline = Redeem("WELCOME");
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The exact match shows that no loading indicator appeared: with no reachability the
        // request is never sent.
        Assert.Equal("Toast: [ff0000]兑换失败，网络连接出错啦！", offline);
    }

    [Fact]
    public void NicknameRules()
    {
        Play.NewGame();
        Play.Click("Lobby/Menu/BtnRanking");
        Assert.True(Play.Find("Lobby/Menu/PlayerName").activeSelf);
        // A new game has a default nickname, saved URL-escaped.
        Assert.Equal(WWW.EscapeURL("开心超人"), PlayerPrefs.GetString("PlayerName"));
        UIInput input = Play.Find("Lobby/Menu/PlayerName/Input").GetComponent<UIInput>();
        Play.Click("Lobby/Menu/PlayerName/BtnOk");
        Assert.Contains("Toast: 昵称不能为空", Play.Log());
        input.value = "我是笨蛋";
        Play.Click("Lobby/Menu/PlayerName/BtnOk");
        Assert.Contains("Toast: 昵称含有非法字符，请重新输入", Play.Log());
        // A rejected name is cleared from the input.
        Assert.Equal("", input.value);
        input.value = "小明 A";
        Play.Click("Lobby/Menu/PlayerName/BtnOk");
        string log = Play.Log();
        Assert.Contains("Toast: 昵称提交成功", log);
        Assert.Contains("no panel for UI id 30", log);
        Assert.False(Play.Find("Lobby/Menu/PlayerName").activeSelf);
        // An accepted name is saved URL-escaped. The game then switches to UI id 30, which has no
        // panel here.
        Assert.Equal(WWW.EscapeURL("小明 A"), PlayerPrefs.GetString("PlayerName"));
        // with a saved name the switch happens at once
        Play.Click("Lobby/Menu/BtnRanking");
        Assert.Contains("no panel for UI id 30", Play.Log());
        Assert.False(Play.Find("Lobby/Menu/PlayerName").activeSelf);
    }
}
