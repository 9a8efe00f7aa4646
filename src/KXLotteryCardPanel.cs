/*
 * Runs a pick-a-card reward panel laid out as six cards in a 3x2 grid, where the last card is the
 * VIP (monthly card) slot and the other five are normal slots. UIStart builds the cards once and
 * sends their touch events to OnTouchCallback. PanelShow calls GameData.Singleton.Lottery(),
 * resets every card and sets midIndex to 0. A state 0 touch locks all cards and fills each one
 * through SetCardData from the LotteryContainer's low, VIP and middle rewards. A state 1 touch
 * opens every card and can show the collect-all button. Purchase then leads to GetAll, which
 * caches every reward and marks the cards as taken.
 */
using UnityEngine;
using System.Collections.Generic;
public class KXLotteryCardPanel : KXPanel
{
    public GameObject GoItems;
    public GameObject GoLabel1;
    public GameObject GoLabel2;
    public GameObject BtnGo;
    public UISprite BtnSprite;
    public UILabel Price;
    public UILabel PriceLabel;
    public GameObject fingerGo;
    /// <summary>
    /// Local grid positions, row by row: x of -191, 0 and 191, with y of 0 for the top row and -277
    /// for the bottom row. The array length decides how many cards UIStart builds, and index
    /// Length-1 becomes the VIP card.
    /// </summary>
    private Vector3[] ItemPositions = new Vector3[] {
		new Vector3(-191,0),
		new Vector3(0,0),
		new Vector3(191,0),
		new Vector3(-191,-277),
		new Vector3(0,-277),
		new Vector3(191,-277)
	};
    /// <summary>
    /// Indexes match ItemPositions only when every built prefab has a KXLotteryCardItem, because
    /// items without one are skipped rather than added.
    /// </summary>
    List<KXLotteryCardItem> LotteryCardItems = new List<KXLotteryCardItem>();
    private LotteryContainer mLotteryContainer;
    /// <summary>
    /// Next unused entry of MidlotteryRewardResut. It is reset only in PanelShow, so each shown
    /// panel consumes middle rewards from the start.
    /// </summary>
    private int midIndex = 0;
    /// <summary>
    /// Index in 0..3 of the normal card that is revealed with the low reward when the player picks
    /// the VIP card.
    /// </summary>
    private int mRanCard = 0;
    protected override void UIStart()
    {
        // Tutorial event 201 decides between the paid collect-all button with a visible price and
        // the free variant; Purchase checks the same event.
        if (KXTutorial.Singleton.IsEventFinished(201, true))
        {
            Game.Singleton.SetSpriteName(BtnSprite, "button_purchaseAll");
            Price.gameObject.SetActive(true);
            // Popup config 19 can resize the button's click area, show the finger hint and change
            // the button sprite.
            SetTheKeyGetAll(GameData.Singleton.PopContainer.GetPCById(19));
        }
        else
        {
            Game.Singleton.SetSpriteName(BtnSprite, "button_purchaseAllFree");
            Price.gameObject.SetActive(false);
        }

        this.mLotteryContainer = GameData.Singleton.LotteryCard;
        LotteryCardItems.Clear();
        int Count = ItemPositions.Length;
        for (int i = 0; i < Count; i++)
        {
            GameObject go = KXUI.BuildAndAddChild(this.GoItems, KXItemUIStruct.PREFAB_UI_ITEM_LOTTERY_CARD);
            go.transform.localPosition = ItemPositions[i];
            KXLotteryCardItem its = go.GetComponent<KXLotteryCardItem>();
            if (its != null)
            {
                bool isvip = false;
                // Only the final card built, index 5 with six positions, is marked VIP.
                if (i == Count - 1)
                {
                    isvip = true;
                }
                its.SetVip(isvip, i);
                // Every card reports back through OnTouchCallback with its own index and a state
                // of 0, 1 or 2.
                its.OnStateCallback = OnTouchCallback;
                LotteryCardItems.Add(its);
            }
        }
    }
    #region Function
    /// <summary>
    /// Prepares a fresh round each time the panel is shown: it hides the collect-all button, draws
    /// new lottery results and turns every card face down.
    /// </summary>
    protected override void PanelShow()
    {
        ShowUI((int)KXLobbyUIStruct.Common_Title, new Title(false, "title_LVCReward", false));
        mLobby.HideCombatPower();
        mLobby.SwitchArmorDemoEnum(ArmorDemo.DemoType.AllStarSkyBgPanel);
        SetGOActive(BtnGo, false);
        mLobby.BackId = (int)KXLobbyUIStruct.Buy_Gift_Level;
        ShowUI((int)KXLobbyUIStruct.Common_Return);
        HideUI((int)KXLobbyUIStruct.Common_Tab);
        // Must be zeroed before any card is touched, since SetCardData reads middle rewards from
        // this index onward.
        midIndex = 0;
        // Draws the round's rewards before the cards are reset, so SetCardData later reads results
        // that belong to this showing.
        GameData.Singleton.Lottery();
        for (int i = 0, Count = LotteryCardItems.Count; i < Count; i++)
        {
            LotteryCardItems[i].Reset();
        }
        // The monthly VIP gift popup is offered only after tutorial event 430 is finished and
        // CheckPopup3 allows it.
        if (KXTutorial.Singleton.IsEventFinished(430, true))
        {
            if (GameData.Singleton.PopContainer.CheckPopup3())
            {
                mLobby.ShowGift(GameData.Singleton.PopContainer.GetPCById((int)PopupContainer.MonthlyVipType));
            }
        }
        GoLabel1.SetActive(true);
        GoLabel2.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 回调
    /// </summary>
    /// <param name="cardIndex"></param>
    public void OnTouchCallback(int cardIndex, int state)
    {
        // State 0 is the first pick. Every card is locked so no second pick can happen, and each
        // card gets its reward in index order.
        if (state == 0)
        {
            int Count = LotteryCardItems.Count;
            // The int overload of Random.Range excludes its upper bound, so the result is 0, 1, 2
            // or 3 and never the VIP index 5.
            mRanCard = UnityEngine.Random.Range(0, 4);
            for (int i = 0; i < Count; i++)
            {
                LotteryCardItems[i].IsCanTouch = false;
                SetCardData(i, cardIndex);
            }
        }
        else if (state == 1)
        {
            // State 1 reveals the whole board. The labels switch from the pick prompt to the
            // result prompt.
            for (int i = 0, Count = LotteryCardItems.Count; i < Count; i++)
            {
                GoLabel1.SetActive(false);
                GoLabel2.SetActive(true);
                LotteryCardItems[i].OpenCard();
                // Once BtnGo is active, later iterations skip this block, so the title and button
                // are set up only once per reveal.
                if (!BtnGo.activeSelf)
                {
                    // When IsDianxin is true and the current stage ID is odd, the collect-all
                    // button stays hidden and only the title changes.
                    if (Game.Singleton.IsDianxin() && GameData.Singleton.CurrentStage.StageID % 2 != 0)
                    {
                        ShowUI((int)KXLobbyUIStruct.Common_Title, new Title(false, "title_LVCReward", true));
                    }
                    else
                    {
                        SetGOActive(BtnGo, true);
                        ShowUI((int)KXLobbyUIStruct.Common_Title, new Title(false, "title_GetAllRewards", true));
                    }
                }
            }
        }
        else if (state == 2)
        {
            // State 2 comes from the VIP card. Without an enabled VipConfig, a toast tells the
            // player they lack the monthly card and should buy it in the shop.
            if (GameData.Singleton.PopContainer.VipConfig == null || !GameData.Singleton.PopContainer.VipConfig.Enabled)
            {
                ShowToast("你还不是月卡用户，请去商店购买月卡礼包。");
            }
            else
            {
                mLobby.ShowGift(GameData.Singleton.PopContainer.VipConfig);
            }
        }
    }

    /// <summary>
    /// 设置卡片奖品
    /// </summary>
    /// <param name="i"></param>
    /// <param name="cardIndex"></param>
    private void SetCardData(int i, int cardIndex)
    {
        // SetCardData is called once for each card i, for the same cardIndex. The picked card's
        // index decides which cards get the low, VIP and middle rewards.
        if (cardIndex == LotteryCardItems.Count - 1)//点击的是月卡
        {
            if (i == cardIndex)
            {
                // Caching both rewards here is what grants them. The toast lists the normal reward
                // and the monthly-card reward with their quantities.
                this.mLotteryContainer.CacheVipAndLow();
                this.LotteryCardItems[i].SetReward(this.mLotteryContainer.VipReward);
                KXDebug.Log("翻牌 :" + this.mLotteryContainer.VipReward.Name + "===" + this.mLotteryContainer.VipReward.Qty);
                mLobby.ShowToast("[ffde00]普通奖励 [ffffff]" + this.mLotteryContainer.LowReward.Name
                    + " x[ffff00]" + this.mLotteryContainer.LowReward.Qty
                    + "\n[ffde00]月卡专属奖励 [ffffff]" + this.mLotteryContainer.VipReward.Name
                    + " x[ffff00]" + this.mLotteryContainer.VipReward.Qty
                );
            }
            else if (i == mRanCard)
            {
                // The randomly chosen normal card shows the low reward straight away and is
                // highlighted, so the VIP pick visibly includes the normal prize.
                this.LotteryCardItems[i].SetReward(this.mLotteryContainer.LowReward);
                this.LotteryCardItems[i].LightEffectEnable = true;
                this.LotteryCardItems[i].OpenCard();
            }
            else
            {
                // Example with the VIP card picked and mRanCard 2: cards 0, 1, 3 and 4 get middle
                // results 0, 1, 2 and 3, in that order.
                this.LotteryCardItems[i].SetReward(this.mLotteryContainer.MidlotteryRewardResut[midIndex++] as RewardModel);
            }
        }
        else//点击普通奖励
        {
            if (i == cardIndex)
            {
                this.LotteryCardItems[i].SetReward(this.mLotteryContainer.LowReward);
                KXDebug.Log("翻牌 :" + this.mLotteryContainer.LowReward.Name + "===" + this.mLotteryContainer.LowReward.Qty);
                // VIP players also receive the VIP reward on a normal pick: the VIP card is
                // highlighted and opened, and both rewards are cached. Non-VIP players cache only
                // the low reward.
                if (PlayerInfo.Singleton.IsVip())
                {
                    this.LotteryCardItems[this.LotteryCardItems.Count - 1].LightEffectEnable = true;
                    this.LotteryCardItems[this.LotteryCardItems.Count - 1].OpenCard();
                    mLotteryContainer.CacheVipAndLow();
                    mLobby.ShowToast("[ffde00]普通奖励 [ffffff]" + this.mLotteryContainer.LowReward.Name
                        + " x[ffff00]" + this.mLotteryContainer.LowReward.Qty
                        + "\n[ffde00]月卡专属奖励 [ffffff]" + this.mLotteryContainer.VipReward.Name
                        + " x[ffff00]" + this.mLotteryContainer.VipReward.Qty
                    );
                }
                else
                {
                    mLotteryContainer.CacheLow();
                    mLobby.ShowToast("[00c6ff]普通奖励 [ffffff]" + this.mLotteryContainer.LowReward.Name
                        + " *[ffff00]" + this.mLotteryContainer.LowReward.Qty);
                }
            }
            else if (i == this.LotteryCardItems.Count - 1)
            {
                // When a normal card is picked, the VIP card still shows the VIP reward, but it is
                // cached only in the VIP-player branch above.
                this.LotteryCardItems[i].SetReward(this.mLotteryContainer.VipReward);
            }
            else
            {
                // Example with card 1 picked: cards 0, 2, 3 and 4 take middle results 0 to 3, and
                // card 5 gets the VIP reward.
                this.LotteryCardItems[i].SetReward(this.mLotteryContainer.MidlotteryRewardResut[midIndex] as RewardModel);
                midIndex++;
            }
        }
    }

    /// <summary>
    /// 一键购买
    /// </summary>
    public void Purchase()
    {
        // After tutorial event 201, collecting everything costs purchase 6, and GetAll runs only
        // when the pay callback reports 0. Before that event it is free.
        if (KXTutorial.Singleton.IsEventFinished(201, true))
        {
            mLobby.GamePurchase(6, delegate(int payResult, BigGiftBag b)
            {
                if (payResult == 0)
                {
                    GetAll();
                }
            });
        }
        else
        {
            GetAll();
        }
    }

    /// <summary>
    /// Applies popup config settings to the collect-all button. A null config leaves the button
    /// unchanged.
    /// </summary>
    private void SetTheKeyGetAll(PopupConfig p)
    {
        if (p != null)
        {
            BoxCollider bc = this.BtnSprite.transform.GetComponent<BoxCollider>();
            // The normal click area matches the sprite size. The big area is 1.5 times each side,
            // so a 200x80 sprite gets a 300x120 collider.
            if (p.ClickRect == (int)PopupConfig.ClickArea.Nomal)
            {
                bc.size = this.BtnSprite.localSize;
            }
            else if (p.ClickRect == (int)PopupConfig.ClickArea.Big)
            {
                bc.size = new Vector2(1.5f * this.BtnSprite.localSize.x, 1.5f * this.BtnSprite.localSize.y);
            }

            SetGOActive(this.fingerGo, p.IsFinger);
            // VIPCard and StageADPack both show the purchase sprite with Price. VipPack shows the
            // take-reward sprite with PriceLabel. Any other type keeps the sprite set in UIStart.
            if (p.PopType == (int)PopupConfig.PopupType.VIPCard)
            {
                Game.Singleton.SetSpriteName(this.BtnSprite, "button_purchaseAll");
                SetGOActive(this.Price.gameObject, true);
                SetGOActive(this.PriceLabel.gameObject, false);
            }
            else if (p.PopType == (int)PopupConfig.PopupType.StageADPack)
            {
                Game.Singleton.SetSpriteName(this.BtnSprite, "button_purchaseAll");
                SetGOActive(this.Price.gameObject, true);
                SetGOActive(this.PriceLabel.gameObject, false);
            }
            else if (p.PopType == (int)PopupConfig.PopupType.VipPack)
            {
                Game.Singleton.SetSpriteName(this.BtnSprite, "button_TakeReward");
                SetGOActive(this.Price.gameObject, false);
                SetGOActive(this.PriceLabel.gameObject, true);
            }
        }
    }

    /// <summary>
    /// Grants every reward of the round and marks the cards as taken. The button is hidden first so
    /// it cannot be pressed twice.
    /// </summary>
    private void GetAll()
    {
        DCEvent.onEvent("点击一键全得按钮");
        SetGOActive(this.BtnGo, false);
        // CacheAll stores the rewards, and GetString builds the summary used for both the toast
        // and the log.
        mLotteryContainer.CacheAll();
        mLobby.ShowToast(mLotteryContainer.GetString());
        KXDebug.Log(mLotteryContainer.GetString());
        int Count = LotteryCardItems.Count;
        // Non-VIP players skip the last card, the VIP slot, so with six cards only indexes 0 to 4
        // are marked.
        if (!PlayerInfo.Singleton.IsVip())
        {
            Count = Count - 1;
        }
        for (int i = 0; i < Count; i++)
        {
            KXLotteryCardItem kxlci = LotteryCardItems[i];
            kxlci.SetCardState(true);
        }
    }

    public override string GetBackgroundSpriteName()
    {
        return "BG_LevelScreen";
    }
}
