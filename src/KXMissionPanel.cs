/*
 * Hosts four mission tabs (main, daily, achievement, event), each backed by a KXMissionContent.
 * UIStart finds each tab's "Notification" badge and, for daily and event, the "Select" sprite and
 * UIToggle. It then links every content back to this panel. UpdateNotification uses those badges,
 * so it needs UIStart to have run. Show and UpdateList refresh the badges and rebind all four
 * lists. SwitchPanel is where row "go" buttons land.
 */
using UnityEngine;

public class KXMissionPanel : KXPanel
{
    public KXMissionContent MainMC;
    public KXMissionContent DailyMC;
    public KXMissionContent AchieveMC;
    public KXMissionContent EventMC;

    public GameObject MainGO;
    public GameObject DailyGO;
    public GameObject AchieveGO;
    public GameObject EventGO;

    private UISprite MainNotification;
    private UISprite DailyNotification;
    private UISprite AchieveNotification;
    private UISprite EventNotification;


    private UISprite DailyUISprite;
    private UISprite EventUISprite;

    private UIToggle DailyToggle;
    private UIToggle EventToggle;

    protected override void UIStart()
    {
        if (MainGO != null)
        {
            MainNotification = MainGO.transform.FindChild("Notification").GetComponent<UISprite>();
        }
        if (DailyGO != null)
        {
            DailyNotification = DailyGO.transform.FindChild("Notification").GetComponent<UISprite>();
            DailyUISprite = DailyGO.transform.FindChild("Select").GetComponent<UISprite>();
            DailyToggle = DailyGO.GetComponent<UIToggle>();
        }
        if (AchieveGO != null)
        {
            AchieveNotification = AchieveGO.transform.FindChild("Notification").GetComponent<UISprite>();
        }
        if (EventGO != null)
        {
            EventNotification = EventGO.transform.FindChild("Notification").GetComponent<UISprite>();
            EventUISprite = EventGO.transform.FindChild("Select").GetComponent<UISprite>();
            EventToggle = EventGO.GetComponent<UIToggle>();
        }
        MainMC.SetMissionPanel(this);
        DailyMC.SetMissionPanel(this);
        AchieveMC.SetMissionPanel(this);
        EventMC.SetMissionPanel(this);

        // When CheckEventMissionTime fails, the event tab gets the locked sprite and its toggle is
        // disabled, so it cannot be selected.
        if (!GameData.Singleton.MissionContainer.CheckEventMissionTime())
        {
            Game.Singleton.SetSpriteName(EventUISprite, "tag_Task-Event_locked");
            EventToggle.enabled = false;
        }
    }

    protected override void PanelShow()
    {
        mLobby.HideCombatPower();
        mLobby.SwitchArmorDemoEnum(ArmorDemo.DemoType.Null, 0, 0);
        // BackId 1 sets where the return button leads from this panel.
        mLobby.BackId = 1;
        
        ShowUI((int)KXLobbyUIStruct.Common_Title, new Title(true, "title_TaskList", false));
        ShowUI((int)KXLobbyUIStruct.Common_Return);
        HideUI((int)KXLobbyUIStruct.Common_Tab);

        UpdateNotification();
        MainMC.UpdateData();
        DailyMC.UpdateData();
        AchieveMC.UpdateData();
        EventMC.UpdateData();
    }

    public void UpdateList()
    {
        UpdateNotification();
        MainMC.UpdateData();
        DailyMC.UpdateData();
        AchieveMC.UpdateData();
        EventMC.UpdateData();
    }

    /// <summary>
    /// Each badge mirrors the matching MissionContainer flag. Without server time, the daily and
    /// event badges are hidden whatever their flags say.
    /// </summary>
    public void UpdateNotification()
    {
        MainNotification.gameObject.SetActive(GameData.Singleton.MissionContainer.MainNotification);
        DailyNotification.gameObject.SetActive(GameData.Singleton.MissionContainer.DailyNotification);
        AchieveNotification.gameObject.SetActive(GameData.Singleton.MissionContainer.AchieveNotification);
        EventNotification.gameObject.SetActive(GameData.Singleton.MissionContainer.EventNotification);
        if (GameData.Singleton.STime == null)
        {
            SetGOActive(DailyNotification.gameObject, false);
            SetGOActive(EventNotification.gameObject, false);
        }

        // Refreshes the lobby's player properties when the panel is registered with a lobby.
        if (mLobby != null)
        {
            mLobby.RefreshPlayerProperty();
        }
    }

    /// <summary>
    /// Ids 23, 14 and 13 go through the main panel's story, boss and endless entries, so their
    /// unlock and tutorial checks still apply. Any other id is a plain lobby UI switch.
    /// </summary>
    public void SwitchPanel(int id)
    {
        if (id == 23)
        {
            mLobby.MainPanel.GetComponent<KXMainPanel>().Go2StoryMode();
        }
        else if (id == 14)
        {
            mLobby.MainPanel.GetComponent<KXMainPanel>().Go2BossMode();
        }
        else if (id == 13)
        {
            mLobby.MainPanel.GetComponent<KXMainPanel>().Go2EndlessMode();
        }
        else
        {
            SwitchUI(id);
        }
    }

}
