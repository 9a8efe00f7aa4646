using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby: holds every panel under its UI id and answers the panels' requests: switch/show/hide, back,
/// the title, return and tab bars, toasts, dialogs, the loading cover, gifts, purchases and the top bar.
/// </summary>
public class Lobby : MonoBehaviour
{
    public static string LocationName;

    public KXPanel MainPanel;
    public KXPanel MenuPanel;
    public KXPanel MissionPanel;
    public KXPanel ArmorUpgradePanel;
    public KXPanel LotteryCardPanel;
    public KXPanel LuckyDrawPanel;
    public KXPanel TestUpgradePanel;
    public KXPanel EndlessPanel;
    public KXPanel BossPanel;
    public KXGiftPackagePanel GiftPackagePanel;

    public GameObject TitleGo;
    public UISprite TitleSprite;
    public GameObject ReturnGo;
    public UILabel GoldLabel;
    public UILabel DiamondLabel;
    public GameObject CombatPowerGo;
    public UILabel CombatPowerLabel;
    public GameObject LevelUpGo;
    public KXDialog Dialog;
    public UILabel ToastLabel;
    public GameObject LoadingGo;
    public UISprite BackgroundSprite;

    public int BackId { get; set; }

    private Dictionary<int, KXPanel> mPanels = new Dictionary<int, KXPanel>();
    private KXPanel mCurrent;

    void Awake()
    {
        Register(MainPanel, 1);
        Register(MenuPanel, (int)KXLobbyUIStruct.Common_Tab);
        Register(MissionPanel, (int)KXLobbyUIStruct.Buy_Gift_Mission);
        Register(ArmorUpgradePanel, 20);
        Register(LotteryCardPanel, 18);
        Register(LuckyDrawPanel, 16);
        Register(TestUpgradePanel, -5);
        Register(EndlessPanel, 13);
        Register(BossPanel, 14);
        Register(GiftPackagePanel, 28);
    }

    private void Register(KXPanel panel, int id)
    {
        panel.RegisterToLobby(this, id);
        mPanels[id] = panel;
    }

    void Start()
    {
        StartCoroutine(Enter());
    }

    /// <summary>
    /// One frame after start, so every panel has run its UIStart: the top bar, then the lottery cards after a
    /// won battle, else the main panel.
    /// </summary>
    private IEnumerator Enter()
    {
        yield return null;
        RefreshPlayerProperty();
        UIInvoke(new UIParams(Game.Singleton.LastBattleWon ? 18 : 1, UICallbackStatus.SWITCH, null));
    }

    /// <summary>
    /// SWITCH hides the panel in view and shows the one under the id; SHOW/HIDE show or hide the title (-2),
    /// the return button (-4) or a panel without changing the one in view. The gift panel (28) always opens
    /// over the panel in view; a switched-to panel's background sprite name, when it has one, goes on the lobby's
    /// background. An id with no panel is logged and changes nothing.
    /// </summary>
    public void UIInvoke(UIParams p)
    {
        bool show = p.Status != UICallbackStatus.HIDE;
        if (p.Id == (int)KXLobbyUIStruct.Common_Title)
        {
            TitleGo.SetActive(show);
            Title title = p.Param as Title;
            if (title != null)
            {
                TitleSprite.spriteName = title.SpriteName;
            }
            return;
        }
        if (p.Id == (int)KXLobbyUIStruct.Common_Return)
        {
            ReturnGo.SetActive(show);
            return;
        }
        KXPanel panel;
        if (!mPanels.TryGetValue(p.Id, out panel))
        {
            KXDebug.Log("Lobby: no panel for UI id " + p.Id);
            return;
        }
        if (!show)
        {
            panel.DoHide();
            return;
        }
        if (p.Status == UICallbackStatus.SWITCH && panel != GiftPackagePanel)
        {
            if (mCurrent != null && mCurrent != panel)
            {
                mCurrent.DoHide();
            }
            mCurrent = panel;
            string background = panel.GetBackgroundSpriteName();
            if (background != null)
            {
                BackgroundSprite.spriteName = background;
            }
        }
        panel.SetParams(p.Param);
        panel.gameObject.SetActive(true);
        panel.DoShow();
    }

    /// <summary>
    /// The return button: closes an open dialog, else goes to BackId (-1000: nothing, -1003: leave the game,
    /// an id with no panel: the main panel).
    /// </summary>
    public void Back()
    {
        if (Dialog.gameObject.activeSelf)
        {
            DismissDialog();
        }
        else if (BackId == -1003)
        {
            Game.Singleton.ExitGame();
        }
        else if (BackId != -1000)
        {
            UIInvoke(new UIParams(mPanels.ContainsKey(BackId) ? BackId : 1, UICallbackStatus.SWITCH, null));
        }
    }

    public void ShowToast(string text)
    {
        KXDebug.Log("Toast: " + text);
        ToastLabel.text = text;
        ToastLabel.gameObject.SetActive(true);
        CancelInvoke("HideToast");
        Invoke("HideToast", 2f);
    }

    private void HideToast()
    {
        ToastLabel.gameObject.SetActive(false);
    }

    public void ShowDialog(KXDialog.Style style)
    {
        ShowDialog(style, null, null);
    }

    public void ShowDialog(KXDialog.Style style, Action<KXDialog.State, object> callback)
    {
        ShowDialog(style, null, callback);
    }

    public void ShowDialog(KXDialog.Style style, object param, Action<KXDialog.State, object> callback)
    {
        Dialog.Open(style, param, callback);
    }

    public void DismissDialog()
    {
        Dialog.Close();
    }

    public void ShowLoading()
    {
        LoadingGo.SetActive(true);
    }

    public void HideLoading()
    {
        LoadingGo.SetActive(false);
    }

    public void ShowGift(PopupConfig config)
    {
        UIInvoke(new UIParams(28, UICallbackStatus.SHOW, config));
    }

    /// <summary>
    /// Pays price in gold (10003) or diamonds from the player's state. Real money (10002) and a short purse
    /// (with a toast) answer false.
    /// </summary>
    public bool Purchase(int purchaseUnitId, float price, string reason)
    {
        if (purchaseUnitId == 10002)
        {
            return false;
        }
        bool gold = purchaseUnitId == 10003;
        if ((gold ? PlayerInfo.Singleton.TotalGold : PlayerInfo.Singleton.TotalDiamond) < price)
        {
            ShowToast(gold ? "[ff0000]金币不足！" : "[ff0000]钻石不足！");
            return false;
        }
        GameData.Singleton.MaterialPackage.CheckGoods(purchaseUnitId, -(int)price, reason);
        RefreshPlayerProperty();
        return true;
    }

    public void GamePurchase(int rmbPurchaseId, Action<int, BigGiftBag> callback)
    {
        if (!Game.Singleton.RMBPay(rmbPurchaseId, callback))
        {
            ShowToast("其他订单还在结算中，" + Game.Singleton.PurchaseCDTime);
        }
    }

    public void RefreshPlayerProperty()
    {
        GoldLabel.text = PlayerInfo.Singleton.TotalGold.ToString();
        DiamondLabel.text = PlayerInfo.Singleton.TotalDiamond.ToString();
    }

    public void RefreshCombatPower()
    {
        CombatPowerLabel.text = ((int)GameData.Singleton.CurrentGang.CombatPower).ToString();
    }

    public void ShowCombatPower()
    {
        RefreshCombatPower();
        CombatPowerGo.SetActive(true);
    }

    public void HideCombatPower()
    {
        CombatPowerGo.SetActive(false);
    }

    public void RefreshVipInfo()
    {
        ((KXMainPanel)MainPanel).RefreshVipInfo();
    }

    public void ShowLevelUp()
    {
        KXDebug.Log("Lobby: level up");
        LevelUpGo.SetActive(true);
        CancelInvoke("HideLevelUp");
        Invoke("HideLevelUp", 1f);
    }

    private void HideLevelUp()
    {
        LevelUpGo.SetActive(false);
    }

    public void SwitchArmorDemoEnum(ArmorDemo.DemoType type, int armorId = 0, int petId = 0)
    {
        KXDebug.Log("ArmorDemo: " + type + " " + armorId + " " + petId);
    }
}
