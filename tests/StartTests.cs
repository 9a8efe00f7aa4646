/*
 * Checks what the fixture recorded while booting: the loaded level, the main panel's figures for
 * fighter 1001, and the analytics and server-time log lines.
 */
using Xunit;

[Collection("Game")]
public class StartTests
{
    [Fact]
    public void BootsIntoTheLobbyWithTheCurrentFighter()
    {
        Play.NewGame();
        Gang gang = GameData.Singleton.GangContainer.GetGangById(1001);
        // Count computes the final stats that are compared with the boot record.
        gang.Count();
        Assert.Equal(new string[] { "Lobby", "0", "1", ((int)gang.FinalHp).ToString(), ((int)gang.FinalAtk).ToString(),
            ((int)gang.FinalDef).ToString(), gang.SkillM.Name }, GameFixture.BootMain);
        Assert.Contains("DCAgent.initWithAppIdAndChannelId YOUR_APP_ID TEST", GameFixture.BootLog);
        Assert.Contains("server time ", GameFixture.BootLog);
    }
}
