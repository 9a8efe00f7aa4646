/*
 * Runs a treasure draw panel with a single draw and a ten-draw at 98. The single draw is free
 * again six hours after the last free use. Two PlayerPrefs keys track this: lucky_draw_one is 1
 * while the countdown runs and 0 when it ends, and lucky_draw_one_freetime holds when the
 * countdown started. The flow goes from step 1 (choose) to LuckDrawPurchase, then Step2 and Step3.
 * Step3 builds reward slots once, and Play draws rewards into them, records them and fades them in
 * one at a time before ShowClose shows the repeat buttons. OneMore and TenMore run further draws
 * through ResetStep3 and a delayed Step3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class KXLuckyDrawPanel : KXPanel
{
    public GameObject mScrollArrow;
    public GameObject mStep1;
    public GameObject mStep2;
    public GameObject mStep3;
    public UILabel mFreeTime;
    public UILabel mFreeTime2;
    public UISprite mBtnOne;
    public UISprite mBtnOne2;
    public UILabel mHintText;
    public UILabel mHintText2;

    /// <summary>
    /// Position of the repeat buttons under the single reward.
    /// </summary>
    private Vector3 OneBtnPosition = new Vector3(0, -212, 0);//小
    /// <summary>
    /// Position of the repeat buttons under the ten-reward grid.
    /// </summary>
    private Vector3 TenBtnPosition = new Vector3(0, -387, 0);//大

    private Vector3 OneItemPosition = new Vector3(0, 67);
    /// <summary>
    /// Ten reward slots in rows of 4, 4 and 2. ResetAnimation assigns drawn rewards in child order,
    /// which follows this order.
    /// </summary>
    private Vector3[] TenitemPositions = new Vector3[] {
		new Vector3(-225,194),
		new Vector3(-75,194),
		new Vector3(75,194),
		new Vector3(225,194),

		new Vector3(-225,-15),
		new Vector3(-75,-15),
		new Vector3(75,-15),
		new Vector3(225,-15),

		new Vector3(-75,-223),
		new Vector3(75,-223)
	};

    private Transform mTop;
    private Transform mBottom;
    public float mScrollSpeed = 0.2f;
    public float boundary = 656;
    private Vector2 mTopStartPosition;
    private Vector2 mBottomStartPosition;
    private SkeletonAnimation mTreasureBoxSpine;//宝箱精灵

    private GameObject mStep3One;
    private GameObject mStep3Ten;
    private GameObject mStep3Btns;

    private List<GameObject> GoList = new List<GameObject>();
    /// <summary>
    /// Cleared while a purchase is in progress, and set again by ShowClose, Reset or a rejected
    /// action.
    /// </summary>
    private bool isCanHander = true;
    /// <summary>
    /// Holds ONE or TEN. It decides which result layout Step3 uses, which price SaveLuckDrawResult
    /// reports and how much the event counter grows.
    /// </summary>
    private int mCurrentAction;

    private int ONE = 1;
    private int TEN = 10;
    /// <summary>
    /// Seconds left until the single draw is free. It is decremented once per second by
    /// LuckyDrawTimeRepeating.
    /// </summary>
    private int mNeddTime;
    /// <summary>
    /// Cooldown in hours. It is multiplied by 3600 wherever seconds are needed.
    /// </summary>
    private int Luck_Draw_One_NeddTime = 6;
    /// <summary>
    /// Countdown text shown by UIUpdate. It is empty until the countdown first ticks.
    /// </summary>
    private string mTimeClock = string.Empty;

    /// <summary>
    /// Records the arrow children's start positions and restores the countdown from server time
    /// when it is available.
    /// </summary>
    protected override void UIStart()
    {
        if (this.mScrollArrow != null)
        {
            Transform tf = this.mScrollArrow.transform;
            mTop = tf.FindChild("Top");
            mBottom = tf.FindChild("Bottom");
            mTopStartPosition = mTop.localPosition;
            mBottomStartPosition = mBottom.localPosition;
        }
        // Updates stay off until PanelShow, so UIUpdate does not run before the panel is shown.
        this.UpdateEnable = false;

        if (GameData.Singleton.STime != null)
        {
            GetServerTime();
        }
        else
        {
            // Without server time the device clock starts the countdown.
            PlayerPrefs.SetInt("lucky_draw_one", 1);
            PlayerPrefs.SetString("lucky_draw_one_freetime", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString());
        }
    }

    #region Function

    protected override void PanelShow()
    {
        mLobby.HideCombatPower();
        mLobby.SwitchArmorDemoEnum(ArmorDemo.DemoType.AllStarSkyBgPanel);
        mLobby.BackId = (int)KXLobbyUIStruct.Buy_Gift_Maps;
        ShowUI((int)KXLobbyUIStruct.Common_Return);
        HideUI((int)KXLobbyUIStruct.Common_Tab);
        ShowUI((int)KXLobbyUIStruct.Common_Title, new Title(true, "title_DrawTreasures", false));
        this.UpdateEnable = true;
        Reset();
    }

    /// <summary>
    /// Rebuilds the remaining cooldown from the stored start time and the server's current time. It
    /// starts the once-per-second tick only when a start time has been saved.
    /// </summary>
    private void GetServerTime()
    {
        string str = PlayerPrefs.GetString("lucky_draw_one_freetime");
        if (!StringUtil.IsNull(str))
        {
            DateTime ago = DateUtil.GetTime(str.Trim());
            DateTime now = GameData.Singleton.STime.DateTime;
            mNeddTime = DateUtil.DateDiffOfSecond(now, ago);
            // Example: if 3600 seconds have passed, 6 * 3600 - 3600 gives 18000 seconds left. A
            // value of zero or less marks the draw free on the next tick.
            mNeddTime = Luck_Draw_One_NeddTime * 3600 - mNeddTime;

            // Called by name, so renaming LuckyDrawTimeRepeating breaks the countdown. The first
            // tick runs at once and then every second.
            InvokeRepeating("LuckyDrawTimeRepeating", 0, 1);


        }
        else
        {
            KXDebug.Log("第一次登陆");
        }
    }

    /// <summary>
    /// Ticks the cooldown down and keeps lucky_draw_one in step: 0 once time runs out and 1 while
    /// time remains.
    /// </summary>
    void LuckyDrawTimeRepeating()
    {
        mNeddTime--;
        mTimeClock = DateUtil.TransTimeSecondIntToString(mNeddTime);
        if (mNeddTime <= 0)
        {
            PlayerPrefs.SetInt("lucky_draw_one", 0);
        }
        else
        {
            PlayerPrefs.SetInt("lucky_draw_one", 1);
        }
    }

    protected override void PanelHide()
    {
        this.UpdateEnable = true;
    }

    /// <summary>
    /// Returns to step 1 with every step 3 element hidden and input allowed.
    /// </summary>
    private void Reset()
    {
        this.isCanHander = true;
        SetGOActive(this.mStep1, true);
        SetGOActive(this.mStep2, false);
        SetGOActive(this.mStep3, false);
        SetGOActive(this.mStep3One, false);
        SetGOActive(this.mStep3Ten, false);
        SetGOActive(this.mStep3Btns, false);
    }
    /// <summary>
    /// Each frame, it shows the free single-draw sprites when KXPrice.LUCKY_DRAW_ONE is 0 and stops
    /// the countdown. Otherwise it shows the paid sprites with the countdown text.
    /// </summary>
    protected override void UIUpdate()
    {
        if (KXPrice.LUCKY_DRAW_ONE == 0)
        {
            Game.Singleton.SetSpriteName(mBtnOne, "btn_DT1_free");
            Game.Singleton.SetSpriteName(mBtnOne2, "btn_DT1_free");
            mHintText.gameObject.SetActive(false);
            mHintText2.gameObject.SetActive(false);
            CancelInvoke("LuckyDrawTimeRepeating");
        }
        else
        {
            Game.Singleton.SetSpriteName(mBtnOne, "btn_DT1more_normal");
            Game.Singleton.SetSpriteName(mBtnOne2, "btn_DT1more_normal");
            mHintText.gameObject.SetActive(true);
            mHintText2.gameObject.SetActive(true);
            this.mFreeTime.text = mTimeClock;
            this.mFreeTime2.text = mTimeClock;
        }
    }
    #endregion

    #region UI事件
    /// <summary>
    /// Step 2 is entered only if the purchase went through. A failed or refused purchase leaves the
    /// panel on step 1.
    /// </summary>
    public void OneStep2()
    {
        if (LuckDrawPurchase(ONE))
        {
            mCurrentAction = ONE;
            Step2();
        }
    }

    public void TenStep2()
    {
        if (LuckDrawPurchase(TEN))
        {
            mCurrentAction = TEN;
            Step2();
        }
    }

    private void Step2()
    {
        // Step 3 sets this back to Buy_Gift_Maps right away, so -1000 applies only between these
        // calls.
        mLobby.BackId = -1000;
        HideUI((int)KXLobbyUIStruct.Common_Title);
        SetGOActive(mStep1, false);
        Step3();
    }
    /// <summary>
    /// Shows the result view for mCurrentAction. It finds the Btns, One and Ten children and builds
    /// their reward slots only on first use, and later calls reuse them. It is called through
    /// Invoke by name from OneMore and TenMore.
    /// </summary>
    private void Step3()
    {
        mLobby.BackId = (int)KXLobbyUIStruct.Buy_Gift_Maps;
        if (this.mStep3 != null)
        {
            mStep3.SetActive(true);
            Transform tf = this.mStep3.transform;
            if (mStep3Btns == null)
            {
                mStep3Btns = tf.Find("Btns").gameObject;
            }
            if (mCurrentAction == ONE)
            {
                if (mStep3One == null)
                {
                    mStep3One = tf.Find("One").gameObject;
                    GameObject go = KXUI.BuildAndAddChild(mStep3One, KXItemUIStruct.PREFAB_UI_ITEM_REWARD);
                    go.transform.localPosition = OneItemPosition;
                }
                Play(this.mStep3One.transform);
                mStep3Btns.transform.localPosition = OneBtnPosition;
            }
            else if (mCurrentAction == TEN)
            {
                if (mStep3Ten == null)
                {
                    mStep3Ten = tf.Find("Ten").gameObject;
                    // The count of 10 must match the length of TenitemPositions, or the indexing
                    // goes out of range.
                    for (int i = 0; i < 10; i++)
                    {
                        GameObject go = KXUI.BuildAndAddChild(mStep3Ten, KXItemUIStruct.PREFAB_UI_ITEM_REWARD);
                        go.transform.localPosition = TenitemPositions[i];
                    }
                }

                Play(this.mStep3Ten.transform);
                mStep3Btns.transform.localPosition = TenBtnPosition;
            }
        }
        // Refreshes the player's displayed properties after the purchase and the drawn goods have
        // been applied.
        mLobby.RefreshPlayerProperty();
    }
    #endregion

    #region 数据
    /// <summary>
    /// Reveals the items in GoList one by one, 0.2 seconds apart, by restarting their alpha and
    /// scale tweens. Ten items take about 2 seconds before ShowClose re-enables the buttons.
    /// </summary>
    IEnumerator PlayAnim()
    {
        mLobby.HideLoading();
        int i = 0, count = GoList.Count;
        while (i < count)
        {
            yield return new WaitForSeconds(0.2f);
            GameObject go = GoList[i];
            TweenAlpha ta = go.GetComponent<TweenAlpha>();
            TweenScale ts = go.GetComponent<TweenScale>();
            ResetTweenAnimAndPlay(ta);
            ResetTweenAnimAndPlay(ts);
            i++;
        }
        ShowClose();
    }

    /// <summary>
    /// 抽奖结果统计计算
    /// </summary>
    /// <param name="list"></param>
    private void SaveLuckDrawResult(ArrayList list)
    {
        // Each reward is added to the material package. Items not named gold coin (金币) or diamond
        // (钻石) are also reported with the draw's diamond price: the single-draw price or 98 for
        // ten.
        foreach (RewardModel m in list)
        {
            //DCITem上报
            if (mCurrentAction == ONE)
            {
                if (m.Name != "金币" && m.Name != "钻石")
                {
                    DCItem.buy(m.Name, "道具", m.Qty, KXPrice.LUCKY_DRAW_ONE, "钻石", "寻宝一次");
                }
            }
            else if (mCurrentAction == TEN)
            {
                if (m.Name != "金币" && m.Name != "钻石")
                {
                    DCItem.buy(m.Name, "道具", m.Qty, 98, "钻石", "寻宝十次");
                }
            }

            GameData.Singleton.MaterialPackage.CheckGoods(m, null);
        }// end foreach

        //DCTalkingData 活动统计
        if (PlayerInfo.Singleton.Total_EventTime_JudgeIsAdd())
        {
            if (mCurrentAction == ONE)
            {
                PlayerInfo.Singleton.TotalLuckyDrawCountEventTime++;
            }
            if (mCurrentAction == TEN)
            {
                PlayerInfo.Singleton.TotalLuckyDrawCountEventTime += 10;
            }
        }
    }

    /// <summary>
    /// 展示动画运行
    /// </summary>
    /// <param name="tf"></param>
    private void Play(Transform tf)
    {
        // Rewards are drawn and assigned before the container is activated and before they are
        // recorded. The coroutine then animates what was assigned.
        ArrayList list = ResetAnimation(tf);
        tf.gameObject.SetActive(true);
        SaveLuckDrawResult(list);
        StartCoroutine(PlayAnim());
    }

    /// <summary>
    /// Draws one reward for each child of tf, and the child count is 1 or 10 after Step3 builds the
    /// slots. LuckDraw must return at least that many entries, because reward i is read by child
    /// index. Children without a KXRewardItem still join GoList.
    /// </summary>
    private ArrayList ResetAnimation(Transform tf)
    {
        GoList.Clear();
        int count = tf.childCount;
        ArrayList list = GameData.Singleton.LuckDraw.LuckDraw(count);//抽奖
        for (int i = 0; i < count; i++)
        {
            Transform childTf = tf.GetChild(i);
            KXRewardItem rc = childTf.GetComponent<KXRewardItem>();
            if (rc != null)
            {
                rc.ResetAlpha();
                RewardModel model = (RewardModel)list[i];
                rc.SetReward(model);
            }
            GoList.Add(childTf.gameObject);
        }
        return list;
    }

    /// <summary>
    /// Ends the reveal: it shows the result title and the repeat buttons and allows input again.
    /// </summary>
    public void ShowClose()
    {
        ShowUI((int)KXLobbyUIStruct.Common_Title, new Title(false, "title_DTResult_", true));
        SetGOActive(this.mStep3Btns, true);
        isCanHander = true;
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
        Reset();
    }
    #endregion

    #region 点击取消
    /// <summary>
    /// Hides the previous result and its buttons and shows loading. PlayAnim hides the loading
    /// again once the next Step3 starts it.
    /// </summary>
    void ResetStep3()
    {
        mLobby.ShowLoading();
        HideUI((int)KXLobbyUIStruct.Common_Title);
        if (mCurrentAction == ONE)
        {
            SetGOActive(mStep3One, false);
        }
        else if (mCurrentAction == TEN)
        {
            SetGOActive(mStep3Ten, false);
        }
        SetGOActive(mStep3Btns, false);
    }
    #endregion

    #region 武器抽奖的一次，和十次
    public void OneMore()
    {
        if (LuckDrawPurchase(ONE))
        {
            DCEvent.onEvent("寻宝内，寻宝1次点击");
            ResetStep3();
            mCurrentAction = ONE;
            // The 0.3 second delay separates hiding the old result from drawing the new one. Step3
            // is called by name, so it must keep that name.
            Invoke("Step3", 0.3f);
        }
    }

    public void TenMore()
    {
        if (LuckDrawPurchase(TEN))
        {
            DCEvent.onEvent("寻宝内，寻宝10次点击");
            ResetStep3();
            mCurrentAction = TEN;
            Invoke("Step3", 0.3f);
        }
    }

    /// <summary>
    /// 寻宝购买
    /// </summary>

    private bool LuckDrawPurchase(int action)
    {
        // Input is blocked until ShowClose or Reset. Only an unknown action unblocks it here.
        this.isCanHander = false;

        bool flag = false;
        int price = 0;
        if (action == ONE)
        {
            price = KXPrice.LUCKY_DRAW_ONE;
            flag = true;
        }
        else if (action == TEN)
        {
            price = 98;
            flag = true;
        }
        else
        {
            flag = false;
            Game.Singleton.LogError("只有抽一次和抽十次");
        }
        if (flag)//真的购买吗？
        {
            // mLobby.Purchase decides the result. It is given the draw mission ID, the price and
            // the label for the spend.
            flag = mLobby.Purchase((int)MissionStruct.LuckyDrawWeaponCount, price, "寻宝");
            if (flag && action == ONE)
            {
                PlayerPrefs.SetInt("lucky_draw_one", 1);
                // A zero price means this was the free single draw. Its server time is stored as
                // the new start, and a full 6 * 3600 = 21600 second countdown begins.
                if (price == 0)
                {
                    PlayerPrefs.SetString("lucky_draw_one_freetime", GameData.Singleton.STime.time.ToString());
                    mNeddTime = Luck_Draw_One_NeddTime * 3600;
                    InvokeRepeating("LuckyDrawTimeRepeating", 0, 1);
                }
            }
        }
        else
        {
            this.isCanHander = true;
        }
        return flag;
    }

    #endregion



    public override string GetBackgroundSpriteName()
    {
        return "BG_LevelScreen";
    }
}
