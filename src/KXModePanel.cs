using UnityEngine;

/// <summary>
/// Mode screen for the endless (UI id 13) and boss (14) battles: shows what will be played and starts the
/// battle as KXMainPanel.Go2StoryMode does. Endless starts from round 1, boss with GameData.CurrentBC.
/// </summary>
public class KXModePanel : KXPanel
{
    public Game.GameMode Mode;
    public UILabel Info;

    protected override void PanelShow()
    {
        mLobby.BackId = 1;
        ShowUI((int)KXLobbyUIStruct.Common_Title, new Title(true, "title_" + Mode, false));
        ShowUI((int)KXLobbyUIStruct.Common_Return);
        HideUI((int)KXLobbyUIStruct.Common_Tab);
        if (Mode == Game.GameMode.BossMode)
        {
            BossConfig bc = GameData.Singleton.CurrentBC;
            Info.text = "Boss " + bc.BossId + " 推荐战力 " + bc.SuggestCF;
        }
        else
        {
            Info.text = "第 1 轮";
        }
    }

    public void StartBattle()
    {
        Game._GameMode = Mode;
        GameScene.Singleton.OnGameUninitialize();
        if (Mode == Game.GameMode.Endless)
        {
            GameScene.Singleton.CurrentRound = 1;
        }
        Game.Singleton.SwitchSceneAsyncWaitSignal("Battle", GameScene.Singleton.ResetSignal, GameScene.Singleton.SignalCheck, true);
    }
}
