/*
 * Drives the lobby's main panel, which shows the current gang's super man, skill, pet and VIP
 * status and offers entries to story, endless, boss and the other lobby screens. UIStart must run
 * before the panel is shown, because it registers the per-second extreme-gift countdown callback
 * with Game and hooks the finish events of the lucky-draw and pray fade tweens. PanelShow rebuilds
 * the screen on every show from GameData, PlayerInfo and KXTutorial. Navigation goes through
 * SwitchUI with lobby UI ids, and gift purchases go through mLobby.ShowGift. Mode entries check
 * whether the mode is unlocked and whether tutorial event 430 is finished before switching.
 */
using UnityEngine;

public class KXMainPanel : KXPanel
{
	[Tooltip("寻宝")]
	public GameObject LuckyDrawGo;
	[Tooltip("祈福")]
	public GameObject PrayGo;
	public GameObject VipGroup;
	public UILabel VipLabel;
	public GameObject VipName;
	public UISprite SuperManSprite;
	public UISprite PetSprite;
	public UISprite PetAddSprite;
	public TweenPosition OptionTp;
	public UISprite EndlessSprite;
	public UISprite BossSprite;
	public GameObject ExtremeGo;
	public UILabel ExtremeTime;
	public UISprite SmNameSprite;
	public UISprite VipMarkSprite;
	public UISprite SkillSprite;
	public UILabel SmLevel;
	public UILabel SmHp;
	public UILabel SmAttack;
	public UILabel SmDef;
	public UILabel PetName;
	public UILabel PetLevel;
	public UILabel SkillLevel;
	public UILabel SkillName;
	public UIProgressBar ExpProgressBar;
	public UILabel FreeTimeLabel;
	
	/// <summary>
	/// Anchor positions for OptionTp: vOFF (0, 360) is the collapsed spot and vON (0, 0) the
	/// expanded one; Option tweens between them.
	/// </summary>
	private Vector2 vOFF = new Vector2(0, 360);
	
	private Vector2 vON = new Vector2(0, 0);

	/// <summary>
	/// Whether the option menu is expanded; Option flips it before choosing the tween direction.
	/// </summary>
	private bool optionState = false;
	/// <summary>
	/// When set, the next PanelShow starts the matching sprite at alpha 0 and enables its
	/// TweenAlpha; the tween's finish handler clears the flag, so later shows skip the tween.
	/// </summary>
	public bool IsLuckyTweenAlpha = false;
	public bool IsPrayTweenAlpha = false;
	public delegate void OnClickDelegate();
	public event OnClickDelegate OnClickSkillPanel;

	protected override void UIStart ()
	{
		// Game calls SCallback3 with the remaining extreme-gift time text, or with null once the
		// countdown ends, which hides the gift entry.
		Game.Singleton.SCallback3 = new Game.SecondCallback (ExtremeTimeCallback);
		// OnFinished handlers clear the tween flags, so each fade plays only once per time its
		// flag is set.
		LuckyDrawGo.transform.GetComponent<TweenAlpha> ().AddOnFinished (LuckyTweenAlphaFinished);
		PrayGo.transform.GetComponent<TweenAlpha> ().AddOnFinished (PrayTweenAlphaFinished);
	}

	private void ExtremeTimeCallback (string time)
	{
		if (time != null) {
			ExtremeTime.text = time;
		} else {
			SetGOActive (ExtremeGo, false);
		}
	}

	public void PurchaseExtremeGift ()
	{
		// The callback is set before ShowGift so the purchase result from the gift panel comes
		// back here.
		mLobby.GiftPackagePanel.PurchaseStateCallback = ExtremeConfigCallback;
		mLobby.ShowGift (GameData.Singleton.PopContainer.ExtremeConfigMain);
	}

	private void ExtremeConfigCallback (bool f)
	{
		if (f) {
			SetGOActive (ExtremeGo, false);
		}

		// Cleared whether the purchase succeeded or not, so the shared gift panel does not call
		// back into this panel for a later, unrelated gift.
		mLobby.GiftPackagePanel.PurchaseStateCallback = null;
	}

	public void HideExtremeGift ()
	{
		SetGOActive (ExtremeGo, false);
	}

	protected override void PanelShow ()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so the endless-mode open action runs
		// only after the key has been stored as 1.
		if (PlayerPrefs.GetInt ("IS_BATTLE_ENDLESSOPEN") == 1) {
			GameData.Singleton.MissionContainer.EndlessModeOpenAction ();
		}

		LuckyDrawGo.SetActive (PlayerInfo.Singleton.LuckyDrawIsOpen);
		PrayGo.SetActive (PlayerInfo.Singleton.PrayIsOpen);

		// While a flag is set the sprite starts at alpha 0 and its tween is enabled; otherwise the
		// tween stays disabled.
		LuckyDrawGo.transform.GetComponent<UISprite> ().alpha = IsLuckyTweenAlpha ? 0 : 255;
		PrayGo.transform.GetComponent<UISprite> ().alpha = IsPrayTweenAlpha ? 0 : 255;
		LuckyDrawGo.transform.GetComponent<TweenAlpha> ().enabled = IsLuckyTweenAlpha;
		PrayGo.transform.GetComponent<TweenAlpha> ().enabled = IsPrayTweenAlpha;
		// The extreme gift counts down and shows only once tutorial event 430 is finished and
		// IsByGangById(1005) is false; otherwise the countdown is stopped, so no time callbacks
		// arrive while it is hidden.
		if (KXTutorial.Singleton.IsEventFinished (430, true) && !GameData.Singleton.GangContainer.IsByGangById (1005)) {
			Game.Singleton.StartCountDownExtremeTime ();
			SetGOActive (ExtremeGo, true);
		} else {
			Game.Singleton.StopCountDownExtremeTime ();
			SetGOActive (ExtremeGo, false);
		}

		// BackId tells the lobby where the return button leads from this panel.
		mLobby.BackId = -1003;
		HideUI ((int)KXLobbyUIStruct.Common_Title);
		ShowUI ((int)KXLobbyUIStruct.Common_Return);
		ShowUI ((int)KXLobbyUIStruct.Common_Tab);

		// Every value below is read from the currently selected gang.
		Gang superMan = GameData.Singleton.CurrentGang;

		Game.Singleton.SetSpriteName (SmNameSprite, "charname_" + superMan.SuperManId);
		Game.Singleton.SetSpriteName (SuperManSprite, ResourceNameUtil.BuildResourceName (superMan.SuperManId, ResourceCatelog.SUPERMAN, ResourceDetail.FRONT));

		if (PlayerInfo.Singleton.IsVip ()) {
			VipMarkSprite.gameObject.SetActive (true);
		}

		SmLevel.text = superMan.ArmorM.Level.ToString ();
		SmHp.text = ((int)superMan.FinalHp).ToString ();
		SmAttack.text = ((int)superMan.FinalAtk).ToString ();
		SmDef.text = ((int)superMan.FinalDef).ToString ();

		// Rows of the armor upgrade table, indexed by armor level.
		System.Collections.ArrayList list = CsvHelper.CsvMgr.GetInstance ().CsvParserCollection ["Base-ArmorUp.csv"] as System.Collections.ArrayList;

		// Below max level, the row at the current level gives the experience needed for the next
		// level, and ExpLeft over that amount fills the bar. For example, at level 3 with
		// ExpRequired 200 and ExpLeft 50, the bar is 50 / 200 = 0.25. At max level the bar is 0.
		if (superMan.ArmorM.Level < superMan.ArmorM.MaxLevel) {
			ArmorUpgRequirement armorUpgRequirement = list [superMan.ArmorM.Level] as ArmorUpgRequirement;
			float totalExp = armorUpgRequirement.ExpRequired;
			float extExp = GameData.Singleton.CurrentGang.ExpLeft;
			ExpProgressBar.value = extExp / totalExp;
		} else {
			ExpProgressBar.value = 0;
		}


		SkillName.text = superMan.SkillM.Name;
		SkillLevel.text = "等级 " + superMan.SkillM.Level;
		Game.Singleton.SetSpriteName (SkillSprite, ResourceNameUtil.BuildResourceName (superMan.SkillId, ResourceDetail.ICON));
	
		// With a pet, the panel shows its sprite, name and level and passes its id to the lobby's
		// armor demo. Without one, it shows the add-pet sprite and passes id 0.
		if (GameData.Singleton.CurrentPetModel != null) {
			PetSprite.gameObject.SetActive (true);
			PetAddSprite.gameObject.SetActive (false);
			PetName.gameObject.SetActive (true);
			PetLevel.gameObject.SetActive (true);

			Game.Singleton.SetSpriteName (PetSprite, ResourceNameUtil.BuildResourceName (GameData.Singleton.CurrentPetModel.Id, ResourceCatelog.PET, ResourceDetail.FRONT));
			mLobby.SwitchArmorDemoEnum (ArmorDemo.DemoType.SuperManNPet, superMan.ArmorM.Id, GameData.Singleton.CurrentPetModel.Id);
			PetName.text = GameData.Singleton.CurrentPetModel.Name;
			PetLevel.text = "等级 " + GameData.Singleton.CurrentPetModel.Level;
		} else {
			PetSprite.gameObject.SetActive (false);
			PetAddSprite.gameObject.SetActive (true);
			mLobby.SwitchArmorDemoEnum (ArmorDemo.DemoType.SuperManNPet, superMan.ArmorM.Id, 0);
			PetName.gameObject.SetActive (false);
			PetLevel.gameObject.SetActive (false);
		}

		mLobby.HideCombatPower ();

		RefreshVipInfo ();
		mLobby.RefreshPlayerProperty ();

		// The popup gift with id 1 shows only after tutorial event 430 and when CheckPopup1
		// passes. IsFirstInMain is cleared before the gift is shown.
		if (KXTutorial.Singleton.IsEventFinished (430, true) && GameData.Singleton.PopContainer.CheckPopup1 ()) {
			GameData.Singleton.PopContainer.IsFirstInMain = false;
			mLobby.ShowGift (GameData.Singleton.PopContainer.GetPCById (1));
		}
		RefreshMode ();
	}

	public void LuckyTweenAlphaFinished ()
	{
		IsLuckyTweenAlpha = false;
	}

	public void PrayTweenAlphaFinished ()
	{
		IsPrayTweenAlpha = false;
	}

	/// <summary>
	/// A VIP sees the mark and a label with the remaining days, using NGUI colour tags. A non-VIP
	/// sees VipName, and the label is hidden.
	/// </summary>
	public void RefreshVipInfo ()
	{
		if (PlayerInfo.Singleton.IsVip ()) {
			SetGOActive (VipName, false);
			SetGOActive (VipLabel.gameObject, true);
			SetGOActive (VipMarkSprite.gameObject, true);
			VipLabel.text = "剩余 [ffff00]" + PlayerInfo.Singleton.VipDueDate + " [ffffff]天";
		} else {
			SetGOActive (VipName, true);
			SetGOActive (VipLabel.gameObject, false);
		}
	}

	public override string GetBackgroundSpriteName ()
	{
		return "Background4";
	}

	/// <summary>
	/// The game mode is set to Story before the branch, so both paths start with it. Until tutorial
	/// event 180 is finished, the button skips the story screen: it loads the first easy stage into
	/// the Battle scene with level "Ep000". After that, it opens UI 23.
	/// </summary>
	public void Go2StoryMode ()
	{
		Game._GameMode = Game.GameMode.Story;
		if (!KXTutorial.Singleton.IsEventFinished (180, true)) {
			Lobby.LocationName = string.Empty;
			StageInfo stageData = GameData.Singleton.EasyStageContainer.StageList [0] as StageInfo;
			Battle.SetLevelName ("Ep000");
			GameData.Singleton.CurrentStage = stageData;
			GameScene.Singleton.OnGameUninitialize ();
			Game.Singleton.SwitchSceneAsyncWaitSignal ("Battle", GameScene.Singleton.ResetSignal, GameScene.Singleton.SignalCheck, true);
		} else {
			//故事模式
			SwitchUI (23, true);
		}
	}

	/// <summary>
	/// When the mode is unlocked it sets the game mode, but it opens UI 13 only after tutorial
	/// event 430. When locked, a non-VIP is also shown gift 10 before the toast.
	/// </summary>
	public void Go2EndlessMode ()
	{
		if (PlayerInfo.Singleton.EndlessModeIsOpen) {
			Game._GameMode = Game.GameMode.Endless;
			if (KXTutorial.Singleton.IsEventFinished (430, true)) {
				SwitchUI (13);
			}
		} else {
			if (!PlayerInfo.Singleton.IsVip ()) {
				mLobby.ShowGift (GameData.Singleton.PopContainer.GetPCById (10));
			}
			mLobby.ShowToast ("开心战机4级或拥有其他战机就可以进入啦！");
		}
	}

	/// <summary>
	/// Works the same way as Go2EndlessMode, using the boss-mode flag and UI 14.
	/// </summary>
	public void Go2BossMode ()
	{
		if (PlayerInfo.Singleton.BossModeIsOpen) {
			Game._GameMode = Game.GameMode.BossMode;
			if (KXTutorial.Singleton.IsEventFinished (430, true)) {
				SwitchUI (14);
			}
		} else {
			if (!PlayerInfo.Singleton.IsVip ()) {
				mLobby.ShowGift (GameData.Singleton.PopContainer.GetPCById (10));
			}
			mLobby.ShowToast ("通关故事模式第一章节就可以进入啦！");
		}
	}

	public void Go2GifiPackage ()
	{
		SwitchUI (28);
	}

	public void Go2LuckyDraw ()
	{
		if (PlayerInfo.Singleton.LuckyDrawIsOpen) {
			SwitchUI (16);
		}
	}

	public void Go2PrayPanel ()
	{
		SwitchUI (33);
	}

	/// <summary>
	/// Both upgrade entries open UI 20. IsRandomShowArmor is set on the upgrade panel first, so
	/// that panel knows which view to start in.
	/// </summary>
	public void Go2UpgradeArmor ()
	{
		KXArmorUpgradePanel armorUpgradePanel = mLobby.ArmorUpgradePanel.GetComponent<KXArmorUpgradePanel> ();
		armorUpgradePanel.IsRandomShowArmor = true;
		SwitchUI (20);
	}

	public void Go2UpgradeSkill ()
	{
		KXArmorUpgradePanel armorUpgradePanel = mLobby.ArmorUpgradePanel.GetComponent<KXArmorUpgradePanel> ();
		armorUpgradePanel.IsRandomShowArmor = false;
		SwitchUI (20);
		// SkillOnClick runs 0.05 seconds after the switch to UI 20, not in the same call.
		Timer.Singleton.SetSchedule (0.05f, _s => {
			armorUpgradePanel.SkillOnClick ();
		});
	}

	public void Go2UpgradePet ()
	{
		SwitchUI (21);
	}

	public void ShowTestUpgrade ()
	{
		SwitchUI (-5);
	}

	/// <summary>
	/// A VIP only gets a toast. A non-VIP is sent to the VIP gift when MainVipConfig exists and is
	/// enabled; otherwise they get a toast pointing to the shop.
	/// </summary>
	public void ShowVip ()
	{
		if (PlayerInfo.Singleton.IsVip ()) {
			ShowToast ("[ffff00]你已经是月卡用户了");
		} else if (GameData.Singleton.PopContainer.MainVipConfig == null || !GameData.Singleton.PopContainer.MainVipConfig.Enabled) {
			ShowToast ("你还不是月卡用户，请去商店购买月卡礼包。");
		} else {
			mLobby.ShowGift (GameData.Singleton.PopContainer.MainVipConfig);
		}
	}
	// 展开选项
	public void Option ()
	{
		// Expanding tweens from vOFF to vON, and collapsing swaps the ends. The tween is reset
		// before it plays, so it restarts even if it is still running.
		optionState = !optionState;
		if (optionState == true) {
			OptionTp.from = vOFF;
			OptionTp.to = vON;
		} else {
			OptionTp.from = vON;
			OptionTp.to = vOFF;
		}

		ResetTweenAnimAndPlay (OptionTp);
	}

	public void RefreshMode ()
	{
	}
}
