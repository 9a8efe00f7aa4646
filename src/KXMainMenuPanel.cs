/*
 * Drives the main menu's settings area. Settings, complaint and feedback subpanels slide in and
 * out vertically with DOTween. The panel toggles sound, opens redeem codes and a nickname prompt,
 * and routes to the mission, shop and ranking panels. Go2Ranking prepares the word filter used by
 * SetPlayerName, so the nickname prompt depends on that call order. Redeem codes go to a server
 * through a WWW coroutine, and a toast reports the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;

public class KXMainMenuPanel : KXPanel
{
    const float ShowTime = 0.3f;
    [Tooltip("任务红点")]
    public GameObject MissionNotification;
    public GameObject MissionAnimationGo;
    public GameObject SettingGO;
    public GameObject RedeemCodeGO;
    public GameObject ComplainGo;
    public GameObject FeedBackGo;
    public GameObject PlayerNameGo;
    public Transform SettingTrf;
    public Transform ComplainTrf;
    public Transform FeedBackTrf;
    public UISprite SoundSprite;
    public UISprite AboutSprite;
    public UISprite MoreSprite;
    public UISprite ExitSprite;
    public UILabel RedeemCodeLabel;
    public UILabel PlayerNameLabel;
    public UIInput PlayerNameInput;
    public TextAsset WordFilterText;

    /// <summary>
    /// Panel most recently passed to DoMoveYAnimation. DelaySetActive hides whichever panel this
    /// holds when it fires.
    /// </summary>
    private GameObject CurrentGo;
    private string mWordFilterText;
    private WordFilter wf;

    protected override void UIStart()
    {
        SetGOActive(this.AboutSprite.gameObject, Game.Singleton.IsDianxin());
        SetGOActive(this.MoreSprite.gameObject, Game.Singleton.IsDianxin());
        SetSoundState(AudioListener.pause);
    }

    /// <summary>
    /// The mission red dot and its animation follow CheckNotication. The toast about new mission
    /// rewards appears only after tutorial event 430.
    /// </summary>
    protected override void PanelShow()
    {
        bool isnew = GameData.Singleton.MissionContainer.CheckNotication();
        if (KXTutorial.Singleton.IsEventFinished(430, true) && isnew)
        {
            ShowToast("[ffff00]你有新的任务奖励可领取！");
        }
        this.MissionNotification.SetActive(isnew);
        this.MissionAnimationGo.SetActive(isnew);
        SetGOActive(mLobby.MissionPanel.gameObject, true);
    }

    #region 设置面板
    public void ShowSetting()
    {
        DoMoveYAnimation(this.SettingTrf, this.SettingGO);
    }
    public void HideSetting()
    {
        DoMoveYAnimation(this.SettingTrf, this.SettingGO, false);
    }
    public void ShowComplain()
    {
        DoMoveYAnimation(ComplainTrf, ComplainGo);
    }
    public void HideComplain()
    {
        DoMoveYAnimation(ComplainTrf, ComplainGo, false);
    }
    public void StartComplain()
    {
        Game.Singleton.ComplaintTel();
    }
    public void ShowFeedBack()
    {
        DoMoveYAnimation(FeedBackTrf, FeedBackGo);
    }
    public void HideFeedBack()
    {
        DoMoveYAnimation(FeedBackTrf, FeedBackGo, false);
        // Hiding the feedback panel also resets its email form through InitUi.
        SendEmailMessage em = FeedBackGo.GetComponent<SendEmailMessage>();
        em.InitUi();
    }
    public void ShowRedeemCode()
    {
        // The redeem code dialog replaces the settings panel, and HideRedeemCode slides settings
        // back in.
        HideSetting();
        if (RedeemCodeLabel != null) RedeemCodeLabel.text = string.Empty;
        SetGOActive(RedeemCodeGO, true);
    }
    public void HideRedeemCode()
    {
        SetGOActive(RedeemCodeGO, false);
        ShowSetting();
    }
    public void HidePlayerName()
    {
        SetGOActive(PlayerNameGo, false);
        SwitchUI((int)KXLobbyUIStruct.Buy_Gift_Ranking);
    }
    public void About()
    {
        mLobby.ShowDialog(KXDialog.Style.ABOUT);
    }

    public void More()
    {
        Game.Singleton.MoreGame();
    }

    public void ChangeAudio()
    {
        SetSoundState(Game.Singleton.ChangeAudio());
    }

    private void SetSoundState(bool state)
    {
        // true means audio is paused, so the sound-off sprite is shown. The same mapping applies
        // to the value returned by ChangeAudio.
        string spriteName = state ? "Subtn_Sound_Off" : "Subtn_Sound_On";
        Game.Singleton.SetSpriteName(this.SoundSprite, spriteName);
    }

    public void Exit()
    {
        Game.Singleton.ExitGame();
    }

    public void GO2Mission()
    {
        SwitchUI((int)KXLobbyUIStruct.Buy_Gift_Mission);
    }

    public void Go2Shop()
    {
        SwitchUI((int)KXLobbyUIStruct.Buy_Gift_Shop);
    }

    /// <summary>
    /// The stored name is URL-escaped and is unescaped before the empty check. With no name yet,
    /// the word filter is loaded and the nickname prompt opens. Otherwise it goes straight to the
    /// ranking panel.
    /// </summary>
    public void Go2Ranking()
    {
        string name = PlayerPrefs.GetString("PlayerName");
        name = WWW.UnEscapeURL(name);
        if (name == string.Empty)
        {
            wf = this.PlayerNameInput.GetComponent<WordFilter>();
            mWordFilterText = WordFilterText.text;
            // The filter list is the text asset split on the Chinese enumeration comma '、'.
            wf.s_filters = mWordFilterText.Split(new char[] { '、' });
            // A default escaped name is stored right away, so the prompt opens only once even if
            // the player closes it.
            PlayerPrefs.SetString("PlayerName", WWW.EscapeURL("开心超人"));
            PlayerNameGo.SetActive(true);
        }
        else
        {
            SwitchUI((int)KXLobbyUIStruct.Buy_Gift_Ranking);
        }
    }

    /// <summary>
    /// Relies on wf being set by Go2Ranking. filter returns true when the input contains a filtered
    /// word, and in that case the input is cleared and rejected.
    /// </summary>
    public void SetPlayerName()
    {
        if (PlayerNameInput.value == string.Empty)
        {
            ShowToast("昵称不能为空");
        }
        else
        {
            string outstr = string.Empty;
            bool inputfilter = wf.filter(PlayerNameInput.value, out outstr, 1, false, false, "*");
            if (!inputfilter)
            {
                // The name is saved escaped, to match the unescape in Go2Ranking.
                PlayerPrefs.SetString("PlayerName", WWW.EscapeURL(PlayerNameInput.value));
                HidePlayerName();
                ShowToast("昵称提交成功");
                SwitchUI((int)KXLobbyUIStruct.Buy_Gift_Ranking);
            }
            else
            {
                PlayerNameInput.value = string.Empty;
                ShowToast("昵称含有非法字符，请重新输入");
            }
        }
    }

    public void doExchangeGift()
    {
        // Each check shows its own error toast: no network, a missing label component, then an
        // empty code.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (this.RedeemCodeLabel != null)
            {
                if (!StringUtil.IsNull(this.RedeemCodeLabel.text))
                {
                    StartCoroutine(ExchangeGift(this.RedeemCodeLabel.text));
                }
                else
                {
                    ShowToast("[ff0000]兑换码不能为空！");
                }
            }
            else
            {
                ShowToast("[ff0000]兑换失败，游戏安装包出错啦！");
            }
        }
        else
        {
            ShowToast("[ff0000]兑换失败，网络连接出错啦！");
        }
    }
    #endregion

    #region 兑换码
    /// <summary>
    /// Sends the code and the DCAgent UID to the gift-code URL. It reads status, giftId and other
    /// fields from the JSON reply and maps status to a message.
    /// </summary>
    private IEnumerator ExchangeGift(string giftCode)
    {
        mLobby.ShowLoading();
        string url = ServerConfig.GiftCodeUrl(giftCode, DCAgent.getUID());
        WWW www = new WWW(url);
        yield return www;
        string resultTips = null;
        if (StringUtil.IsNull(www.error) && www.isDone)
        {
            JsonData giftData = JsonMapper.ToObject(www.text);
            string cdk = (string)giftData["cdk"];
            int giftId = (int)giftData["giftId"];
            string mark = (string)giftData["mark"];
            int status = (int)giftData["status"];

            #region 兑换返回状态
            if (status == 1)//成功
            {
                // Status 1 counts as success only if giftId is also known locally. Otherwise the
                // code is reported as wrong.
                if (GameData.Singleton.GcContainer.IsExist(giftId))//是否是真的兑换码，可能发生客户端有配置但服务器没有的情况。
                {
                    resultTips = GameData.Singleton.GcContainer.RewardTips;
                    mLobby.RefreshPlayerProperty();//充值后要刷新玩家属性
                }
                else
                {
                    resultTips = "[ff0000]该兑换码错误！";
                }
            }
            else if (status == 0)
            {
                resultTips = "[ff0000]该兑换码错误！";
            }
            else if (status == 2)
            {
                resultTips = "[ff0000]该兑换码不可重复使用！";
            }
            else if (status == 3)
            {
                resultTips = "[ff0000]该兑换码已被使用！";
            }
            else
            {
                resultTips = "[ff0000]该兑换码错误！";
            }
            #endregion
        }//www.error
        else
        {
            resultTips = "[ff0000]兑换失败，网络连接出错啦！";
        }
        // The 0.5 second pause runs before the toast and before the loading overlay is removed.
        yield return new WaitForSeconds(0.5f);
        ShowToast(resultTips);
        mLobby.HideLoading();
    }
    #endregion

    /// <summary>
    /// When showing, it activates go, sets trs to a local y of 1050 and tweens it down 1000 to 50
    /// over ShowTime. When hiding, it tweens up by 1000 and deactivates after ShowTime through
    /// DelaySetActive.
    /// </summary>
    public void DoMoveYAnimation(Transform trs, GameObject go, bool isPositive = true)
    {
        CurrentGo = go;
        if (isPositive)
        {
            go.SetActive(true);
            Vector3 tempv = trs.localPosition;
            trs.localPosition = new Vector2(tempv.x, 1050);
            trs.DOLocalMoveY(trs.localPosition.y - 1000, ShowTime);
        }
        else
        {
            trs.DOLocalMoveY(trs.localPosition.y + 1000, ShowTime);
            // Called by name after the slide-out finishes, so the panel stays visible while it
            // moves.
            Invoke("DelaySetActive", ShowTime);
        }
    }

    private void DelaySetActive()
    {
        if (CurrentGo != null)
        {
            CurrentGo.SetActive(false);
        }
    }
}
