/*
 * Shows every available gang as a scrollable row of items and lets the player view, buy, deploy
 * and level up the selected one. UIAwake builds one item per available gang, naming each after its
 * GangList index. OnClickSwitchArmor parses that name back into CurrentIndex and calls
 * SetGangParams to fill the stat, skill, pet, price and exp views. Buy, Upgrade, UpgradeMax,
 * CheckClick and the skill dialog all fetch their gang through CurrentIndex. Exp cards live in
 * ExpList: RefreshExpSelect chooses CurrentExp, and UpgradeArmror spends it, carrying surplus exp
 * across levels through ResumeExpToUpgradeGang.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KXArmorUpgradePanel : KXPanel
{
	public GameObject ItemParent;
	public GameObject mUIDragScrollView;
		//属性
	public GameObject SkillGo;
	public GameObject PetGo;
	//默认值
	public UISprite SuperManSprite;
	public UISprite SmNameSprite;
	public UISprite SkillSprite;
	public UISprite PetSprite;
	public UISprite PetAddSprite;
	//属性值
	public UILabel SmLevel;
	public UILabel SmHp;
	public UILabel SmAttack;
	public UILabel SmDef;
	
	public UILabel PetName;
	public UILabel PetLevel;
	public UILabel SkillLevel;
	public UILabel SkillName;
	public UIProgressBar ExpProgressBar;
	
	public GameObject ExpCardGo;
	public GameObject ExpCard1;
	public GameObject ExpCard2;
	public GameObject ExpCard3;
	public UILabel ExpCard1Num;
	public UILabel ExpCard2Num;
	public UILabel ExpCard3Num;
	public UILabel PetCombatPowerLabel;
	
	public GameObject Purchase;
	/// <summary>
	/// Children of Purchase, looked up by child name in UIAwake; they stay null if Purchase is
	/// unassigned.
	/// </summary>
	private UISprite mPurchaseUnit;
	private UILabel mPriceText;
	private UISprite mPurchaseRMB;
	//升级
	public GameObject UpgradePanel;
	public GameObject UpgradeEventGo;
	
	
	
	/// <summary>
	/// The card Upgrade spends. RefreshExpSelect sets it, and it stays null until some card has
	/// been seen in stock.
	/// </summary>
	private Exp CurrentExp;
	private GameObject CurrentExpGo;
	/// <summary>
	/// The card picked in the choice dialog. RefreshExpSelect clears it once its Qty reaches zero.
	/// </summary>
	private Exp mChosenExp;
	/// <summary>
	/// Rows of Base-ArmorUp.csv indexed by armor level; the row at level L gives the exp needed to
	/// leave level L.
	/// </summary>
	private ArrayList ExpRequirementList;
	private int mMove;
	
	/// <summary>
	/// GangList index of the gang on display; it is -1 until UIAwake sets it.
	/// </summary>
	private int CurrentIndex = -1;
	private List<Exp> ExpList = new List<Exp>();
	/// <summary>
	/// Holds one entry per GangList entry, so the two lists share indices.
	/// </summary>
	private List<GameObject> ArmorItemList = new List<GameObject>();
	
	private string soundName;
	/// <summary>
	/// True when the displayed gang is the deployed one; SetGangParams, CheckClick and
	/// BuySucSelcetArmor keep it current.
	/// </summary>
	private bool FightStrikeStatus;
	

	
	
	// Use this for initialization
	protected override void UIAwake ()
	{
		base.UIAwake ();

		if (Purchase != null) {
			var transform = Purchase.transform;
			mPurchaseUnit = transform.FindChild ("Unit").GetComponent<UISprite> ();
			mPriceText = transform.FindChild ("PriceText").GetComponent<UILabel> ();
			mPurchaseRMB = transform.FindChild ("RMB").GetComponent<UISprite> ();
		}
		
		// This local shadows the field while the loop compares against it, and is copied into the
		// field after the loop.
		int CurrentIndex = GameData.Singleton.GangContainer.GetCurrentGangIndexById();
		
		for(int i=0, len=GameData.Singleton.GangContainer.GangList.Count;i<len;i++){
			
			Gang temp = GameData.Singleton.GangContainer.GangList[i] as Gang;
			
			if(temp.IsAvailability)
			{
				GameObject go = KXUI.BuildAndAddChild(ItemParent, KXItemUIStruct.PREFAB_UI_ITEM_UPGRADE);
				// The name carries the GangList index, and OnClickSwitchArmor reads it back with
				// int.Parse, so it must stay numeric.
				go.name = i.ToString ();
				
				// The x position comes from the GangList index, not from the count of built items,
				// so an unavailable gang leaves a gap. For example, i=0 gives -252 and i=2 gives
				// 18.
				go.transform.localPosition = new Vector2(-252+135*i,0);
				
				// The click is bound by method name, so renaming OnClickSwitchArmor breaks it; the
				// item itself is passed as the only argument.
				EventDelegate itemClick = new EventDelegate(this, "OnClickSwitchArmor");
				itemClick.parameters[0] = new EventDelegate.Parameter(go, "GameObject");
				go.transform.GetComponent<KXButton>().onSpineClick.Add(itemClick);
				
				// Lets a drag that starts on an item scroll the parent list.
				UIDragScrollView dragScrollView = go.AddComponent<UIDragScrollView>();
				dragScrollView.scrollView = ItemParent.GetComponent<UIScrollView>();
				KXArmorListItem Goitem = go.GetComponent<KXArmorListItem>();
				Goitem.SetData(temp.SuperManM);
				if(i == CurrentIndex){
					Goitem.IsAttack=true;
					Goitem.IsSelect=true;
				}
				
				// ArmorItemList is indexed by GangList index elsewhere (PanelShow,
				// RandomShowArmor, BuySucSelcetArmor), so an unavailable gang holds null there.
				ArmorItemList.Add(go);
			}
			else
			{
				ArmorItemList.Add(null);
			}
		}
		
		
		this.CurrentIndex = CurrentIndex;
		
		// Loaded once; every later lookup indexes it by the gang's current armor level.
		ExpRequirementList = CsvHelper.CsvMgr.GetInstance().CsvParserCollection["Base-ArmorUp.csv"] as ArrayList;
		

		// The order matters: RefreshExpSelect maps index 0 to ExpCard3, 1 to ExpCard2 and 2 to
		// ExpCard1.
		ExpList.Add(Exp.Build(Exp.Type.SMALL));
		ExpList.Add(Exp.Build(Exp.Type.MEDIUM));
		ExpList.Add(Exp.Build(Exp.Type.LARGE));
		RefreshExpSelect();
		
	}
	
	protected override void PanelShow ()
	{
		mLobby.BackId = 1;
		ShowUI((int)KXLobbyUIStruct.Common_Return);
		ShowUI((int)KXLobbyUIStruct.Common_Tab);
		ShowUI((int)KXLobbyUIStruct.Common_Title, new Title(true,"title_ArmorInfo", false));
		//刷新出战值
		RefreshCombatPower();
		//刷新经验卡
		RefreshExpSelect();
		mLobby.ShowCombatPower();
		// Right after UIAwake, CurrentIndex already equals this index, so only SetGangParams runs
		// rather than a reselection.
		OnClickSwitchArmor(ArmorItemList[GameData.Singleton.GangContainer.GetCurrentGangIndexById()]);
		
		// The gift popup and the random armor preview both wait until tutorial event 480 is
		// finished.
		if(KXTutorial.Singleton.IsEventFinished(480) == true)
		{
			if(GameData.Singleton.PopContainer.CheckPopup6()){
				mLobby.ShowGift(GameData.Singleton.PopContainer.GetPCById(6));
			}
			RandomShowArmor();
		}
	}
	
	public bool IsRandomShowArmor=true;
	
	private void RandomShowArmor(){
		if(IsRandomShowArmor==false){
			return;	
		}
		//一半的可能不弹出
		int isShow = Random.Range (0, 2);
		if(isShow==0){
			return;	
		}
		
		// Collects the GangList indices of available gangs not yet bought; these match
		// ArmorItemList indices, and their items are non-null.
		List<int> noBuyList = new List<int>();
		ArrayList temp = GameData.Singleton.GangContainer.GangList;
		for(int i= 0;i<temp.Count;i++){
			Gang gang = temp[i] as Gang;
			if(gang.IsBuy==false && gang.IsAvailability){
				noBuyList.Add(i);	
			}
		}
		if(noBuyList.Count==0){
			return;
		}
		// With three candidates this picks 0, 1 or 2, each mapped back to a GangList index.
		int randomIndex = Random.Range (0, noBuyList.Count);
		
		GameObject go = ArmorItemList[noBuyList[randomIndex]];
		OnClickSwitchArmor(go);
		
	}
	
	private void RefreshCombatPower ()
	{
		mLobby.RefreshCombatPower();
	}
	
	
	
	public void OnClickSwitchArmor(GameObject go)
	{
		int index = int.Parse(go.name);
		Gang temp = GameData.Singleton.GangContainer.GangList[index] as Gang;

		// Selecting a new gang moves the select marker. Only a bought gang also takes the attack
		// marker and becomes deployed through CheckClick; an unbought one is only previewed.
		if (index != CurrentIndex) {
			CurrentIndex = index;
			//容器中当前出战的机甲外观改换
			SetGangParams (temp, true);

			
			//先全部设为false
			for(int i=0;i<ArmorItemList.Count;i++){
				if(ArmorItemList[i]!=null)
					ArmorItemList[i].GetComponent<KXArmorListItem>().IsSelect = false;
			}
			//然后将当前选中设为true
			go.transform.GetComponent<KXArmorListItem>().IsSelect = true;
			
			if (temp.IsBuy) {
				//先全部设为false
				for (int i = 0; i < ArmorItemList.Count; i++) {
					if (ArmorItemList [i] != null)
						ArmorItemList [i].GetComponent<KXArmorListItem> ().IsAttack = false;
				}
				//然后将当前选中设为true
				go.transform.GetComponent<KXArmorListItem> ().IsAttack = true;
				
				// CheckClick reads CurrentIndex, so CurrentIndex must already be updated above.
				CheckClick ();
			}
		} else {
			//容器中当前出战的机甲外观改换
			SetGangParams (temp, true);
		}
		
		
	}
	
	//刷新经验卡显示并选中当前卡
	private void RefreshExpSelect ()
	{
		// The checks run small, medium, large, and each hit overwrites CurrentExp, so the largest
		// card in stock is picked unless the chosen card is still in stock (below). If all are
		// zero, CurrentExp keeps its previous value.
		if (ExpList [0].Qty > 0) {
			ExpCard3.SetActive (true);
			ExpCard3Num.text = ExpList[0].Qty.ToString ();
			CurrentExp = ExpList[0];
			CurrentExpGo = ExpCard3;
		} else {
			ExpCard3.SetActive (false);
		}

		if (ExpList [1].Qty > 0) {
			ExpCard2.SetActive (true);
			ExpCard2Num.text = ExpList[1].Qty.ToString ();
			CurrentExp = ExpList[1];
			CurrentExpGo = ExpCard2;
			
		} else {
			ExpCard2.SetActive (false);
		}

		if (ExpList [2].Qty > 0) {
			ExpCard1.SetActive (true);
			ExpCard1Num.text = ExpList[2].Qty.ToString ();
			CurrentExp = ExpList[2];
			CurrentExpGo = ExpCard1;
		} else {
			ExpCard1.SetActive (false);
		}

		// A chosen card stays current until it runs out; then the pick above stands.
		if (mChosenExp != null && mChosenExp.Qty > 0) {
			CurrentExp = mChosenExp;
			// Maps the chosen card's ExpList index onto its widget, using the same order as the
			// checks above.
			CurrentExpGo = new GameObject[] { ExpCard3, ExpCard2, ExpCard1 } [ExpList.IndexOf (mChosenExp)];
		} else {
			mChosenExp = null;
		}
	}

	private void RefreshExpProgress (Gang g)
	{
		// The bar shows ExpLeft divided by the requirement for the current level; for example, 30
		// of 120 gives 0.25.
		ArmorUpgRequirement config = ExpRequirementList [g.ArmorM.Level] as ArmorUpgRequirement;
		//所需经验
		float expRequired = config.ExpRequired;

		//已有经验
		float exp = g.ExpLeft;
		ExpProgressBar.value = exp / expRequired;
	}
	
	
	
	
	/**
	 * 选中当前战机
	 */ 
	private void BuySucSelcetArmor(Gang g){
		//先全部设为false,当然等于CurrentIndex的不管
		for(int i=0;i<ArmorItemList.Count;i++){
			// Every other item loses both markers; the item at CurrentIndex must exist, because it
			// is marked next.
			if(i!=CurrentIndex && ArmorItemList[i]!=null){
				ArmorItemList[i].GetComponent<KXArmorListItem>().IsSelect = false;
				ArmorItemList[i].GetComponent<KXArmorListItem>().IsAttack = false;
			}
		}
		//然后将当前选中设为true
		ArmorItemList[CurrentIndex].GetComponent<KXArmorListItem>().IsSelect = true;
		ArmorItemList[CurrentIndex].GetComponent<KXArmorListItem>().IsAttack = true;
		
		// Deploys the newly bought gang straight away.
		GameData.Singleton.GangContainer.SelectGang(g);
		mLobby.ShowToast("选中了[ffff00]"+g.ArmorM.Name);
		DCEvent.onEvent("点击已出击按钮,选中"+g.ArmorM.Name);
		SetFightStatus(true);

	}
	
	
	
	public void CheckClick ()
	{
		Gang currentGang = GameData.Singleton.GangContainer.GangList[CurrentIndex] as Gang;
		// Switches only when the displayed gang differs from the deployed one. SetGangParams has
		// just set the status to false for such a gang, so the error branch runs only if the
		// status is already true.
		if (currentGang.Id != GameData.Singleton.CurrentGang.Id) {
			
			if(FightStrikeStatus==false){
				GameData.Singleton.GangContainer.SelectGang (currentGang);
				mLobby.ShowToast ("选中了[ffff00]" + currentGang.ArmorM.Name);

				SetFightStatus(true);
				DCEvent.onEvent ("点击已出击按钮,选中" + currentGang.ArmorM.Name);
				
			}else{
				Game.Singleton.LogError("逻辑错误，不应该出现2");
			}
		}
		//不管有没有切换都要刷新

		RefreshCombatPower ();
	}

	/// <summary>
	/// 设置机甲各大属性。
	/// </summary>
	/// <param name="gang">Gang.</param>
	private void SetGangParams (Gang gang,bool isPlaySound = false)
	{
		// Refreshes the lobby power before the labels, which read the gang's own CombatPower.
		RefreshCombatPower();
		PetCombatPowerLabel.text = ((int)gang.CombatPower).ToString();
		Game.Singleton.SetSpriteName(SmNameSprite,"charname_"+gang.SuperManId);
		Game.Singleton.SetSpriteName (SuperManSprite, ResourceNameUtil.BuildResourceName(gang.SuperManM.Id, ResourceCatelog.SUPERMAN, ResourceDetail.FRONT));
		SkillName.text = gang.SkillM.Name;
		SkillLevel.text = "等级 " + gang.SkillM.Level.ToString ();
		Game.Singleton.SetSpriteName (SkillSprite, ResourceNameUtil.BuildResourceName(gang.SkillId,ResourceDetail.ICON));
		
		// The pet views come from the global current pet, so they show the same pet for every
		// gang.
		if (GameData.Singleton.CurrentPetModel != null) {
			PetSprite.gameObject.SetActive (true);
			PetAddSprite.gameObject.SetActive (false);
			PetName.gameObject.SetActive (true);
			PetLevel.gameObject.SetActive (true);
			Game.Singleton.SetSpriteName (PetSprite, ResourceNameUtil.BuildResourceName (GameData.Singleton.CurrentPetModel.Id, ResourceCatelog.PET, ResourceDetail.FRONT));
			// This demo choice is replaced later in this method by the SuperMan-only demo, which
			// is the last one set.
			mLobby.SwitchArmorDemoEnum(ArmorDemo.DemoType.SuperManNPet,gang.ArmorM.Id,GameData.Singleton.CurrentPetModel.Id);	
			PetName.text = GameData.Singleton.CurrentPetModel.Name;
			PetLevel.text = "等级 " + GameData.Singleton.CurrentPetModel.Level.ToString ();
		} else {
			PetSprite.gameObject.SetActive (false);
			PetAddSprite.gameObject.SetActive (true);
			mLobby.SwitchArmorDemoEnum(ArmorDemo.DemoType.SuperManNPet,gang.ArmorM.Id,0);
			PetName.gameObject.SetActive (false);
			PetLevel.gameObject.SetActive (false);
		}
		
		//判断状态
		if(gang.Id == GameData.Singleton.CurrentGang.Id){
			SetFightStatus(true);
		}else{
			SetFightStatus(false);
		}
		
		
		SmLevel.text = gang.ArmorM.Level.ToString ();
		SmHp.text = ((int)gang.FinalHp).ToString ();
		SmAttack.text = ((int)gang.FinalAtk).ToString ();
		SmDef.text = ((int)gang.FinalDef).ToString ();
		//满级不显示升级
		if(gang.ArmorM.Level>=gang.ArmorM.MaxLevel){
			UpgradeEventGo.SetActive(false);
		}else{
			UpgradeEventGo.SetActive(true);
		}
		
		
		mPriceText.text = gang.Price.ToString ();
		// For unit 10002 the price is shown with a ¥ sign and two decimals, so 6 becomes ¥6.00,
		// and the unit icon is hidden; any other unit shows its icon.
		if(gang.PurchaseUnitId==10002){
			mPriceText.text = "¥"+gang.Price.ToString ("#0.00");
			SetGOActive(mPurchaseUnit.gameObject, false); //不显示钻石 符号
		}else{
			SetGOActive(mPurchaseUnit.gameObject, true);
			Game.Singleton.SetSpriteName(mPurchaseUnit, ResourceNameUtil.BuildPurchaseID(gang.PurchaseUnitId));
		}
		
		// An unbought gang shows only the purchase block, and a bought one shows only the exp,
		// upgrade, skill and pet views.
		ExpCardGo.SetActive(gang.IsBuy);
		UpgradePanel.SetActive(gang.IsBuy);
		Purchase.SetActive(!gang.IsBuy);
		SkillGo.SetActive(gang.IsBuy);
		PetGo.SetActive(gang.IsBuy);
		
		// At max level there is no next requirement row to read, so the progress bar is left as it
		// is.
		if (gang.ArmorM.Level < gang.ArmorM.MaxLevel) {
			RefreshExpProgress (gang);
		}

		mLobby.SwitchArmorDemoEnum(ArmorDemo.DemoType.SuperMan,gang.ArmorM.Id,0);
		
		// The previous voice is stopped before the new one starts, and soundName is kept so that
		// PanelHide can stop it too.
		if(isPlaySound){
			//加载语音
			if(soundName!=null){
				SoundEffectManager.Singleton.EndSoundEffect(soundName);
			}
			
			soundName = "SE_Presence_"+gang.ArmorM.Id;
			SoundEffectManager.Singleton.PlaySoundEffect(soundName);
		}

		
	}
	
	/// <summary>
	/// Removes any existing stage effect first, then attaches a new one to the item at CurrentIndex
	/// with a fixed scale and offset.
	/// </summary>
	private void ArmorAddEffect(){
		ArmorDesEffect();
		GameObject go = AssetsManager.Singleton.LoadGameObjectByResType("PS_CharacterStage",AssetsManager.RestType2PathName(AssetsManager.ResType.Effect), AssetsManager.ResType.Effect, true);
		go.transform.parent = ArmorItemList[CurrentIndex].transform;
		go.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		go.transform.localPosition = new Vector3(-6f,-81f,0);
	}
	
	private void ArmorDesEffect(){
		// Unity names an instantiated prefab with a "(Clone)" suffix, and this lookup relies on
		// that name.
		Transform go = ArmorItemList[CurrentIndex].transform.FindChild("PS_CharacterStage(Clone)");
		if(go!=null){
			GameObject.Destroy(go.gameObject);
		}
	}
	
	
	protected override void PanelHide ()
	{
		//结束 语音播放
		if(soundName!=null){
			SoundEffectManager.Singleton.EndSoundEffect(soundName);
		}
	}
	
	public void Buy ()
	{
		Gang currentGang = GameData.Singleton.GangContainer.GangList[CurrentIndex] as Gang;
		// A true result from Purchase means the payment is done; otherwise gangs priced in unit
		// 10002 fall through to the paid flow below.
		if (mLobby.Purchase (currentGang.PurchaseUnitId, currentGang.Price,"购买战机 : "+currentGang.Id)) {

			GameData.Singleton.GangContainer.PurchaseGang (currentGang);

			UpgradePanel.SetActive (currentGang.IsBuy);
			ExpCardGo.SetActive(currentGang.IsBuy);
			Purchase.SetActive (!currentGang.IsBuy);
			SkillGo.SetActive (currentGang.IsBuy);
			
			// Marks and deploys the bought gang and sets the fight status.
			BuySucSelcetArmor(currentGang);
			DCItem.buy(currentGang.ArmorM.Name,"战机",1,(int)currentGang.Price,KXMaterial.GetName(currentGang.PurchaseUnitId),"购买战机");

		} else if (currentGang.PurchaseUnitId == 10002) {
			
			mLobby.GamePurchase(currentGang.RmbPurchaseId,
			                    delegate(int payResult, BigGiftBag b) {
				// The purchase steps run only when payResult is 0.
				if(payResult==0){
					b.Buy();
					
					UpgradePanel.SetActive (true);
					Purchase.SetActive (false);
					ExpCardGo.SetActive(currentGang.IsBuy);
					SkillGo.SetActive (true);
					ShowToast(b.BuySucString);

					BuySucSelcetArmor(currentGang);
					DCItem.buy(currentGang.ArmorM.Name,"战机",1,(int)currentGang.Price,"人民币","购买战机");
				}
			});
		}
	}
	
	private void ResumeExpToUpgradeGang (Gang g, float totalExp)
	{
		// Recurses while the exp covers the current level's requirement. For example, if L needs
		// 100 and L+1 needs 150, then 300 exp gives two level-ups with 50 left over. Each
		// UpgradeArmorLevel raises the level, so the next call reads the next row.
		ArmorUpgRequirement config = ExpRequirementList [g.ArmorM.Level] as ArmorUpgRequirement;
		float expRequired = config.ExpRequired;
		if (totalExp >= expRequired) {
			//升到下一级
			g.UpgradeArmorLevel ();
			PlayerInfo.Singleton.QtyUpgradeArmor++;
			
			totalExp -= expRequired;
			ResumeExpToUpgradeGang (g, totalExp);
		} else {
			g.UpdateExpLeft (totalExp);
		}
	}
	
	public void Upgrade ()
	{
		Gang currentGang = GameData.Singleton.GangContainer.GangList[CurrentIndex] as Gang;
		DCEvent.onEvent ("点击升级" + currentGang.ArmorM.Name + "按钮");
		// Checks for max level first, then whether a card is in stock; otherwise the player is
		// offered the purchase dialog.
		if (currentGang.ArmorM.Level < currentGang.ArmorM.MaxLevel) {
			//判断经验卡是否足够
			if (CurrentExp != null && CurrentExp.Qty > 0) {
				UpgradeArmror (currentGang, CurrentExp);
				UpgradeExpAni ();
				//1,2,3 主机等级
				if (GameData.Singleton.GangContainer.GetOwnMaxArmorId () == currentGang.Id) {
					DCAccount.setLevel(currentGang.ArmorM.Level);
				}
			} else {
				mLobby.ShowToast ("经验卡不足。");
				ShowPurchaseExpDialog ();
			}
		} else {
			mLobby.ShowToast ("你已经满级了，耶~");
		}
	}
	
	public void UpgradeMax ()
	{
		Gang currentGang = GameData.Singleton.GangContainer.GangList[CurrentIndex] as Gang;
		
		DCEvent.onEvent ("点击一键满级" + currentGang.ArmorM.Name + "按钮");
		if (currentGang.ArmorM.Level < currentGang.ArmorM.MaxLevel) {

			// Max level is set only inside the callback, when payResult is 0.
			mLobby.GamePurchase(7,delegate(int payResult, BigGiftBag b) {
				if(payResult == 0)
				{
					// The daily counter grows by the full MaxLevel, not by the number of levels
					// actually gained.
					PlayerInfo.Singleton.DailyUpgradeArmor += currentGang.ArmorM.MaxLevel;
					currentGang.SetArmorLevel(currentGang.ArmorM.MaxLevel);
					// Count runs before SetGangParams so the labels show the recalculated stats.
					currentGang.Count();
					SetGangParams (currentGang);
					UpgradeEventGo.SetActive (false);
					RefreshCombatPower ();
					ShowToast(b.BuySucString);
					if (GameData.Singleton.GangContainer.GetOwnMaxArmorId () == currentGang.Id) {
						DCAccount.setLevel (currentGang.ArmorM.Level);
					}
				}
			});
			
			
		} else {
			mLobby.ShowToast ("你已经满级了，耶~");
		}
	}
	
	
	public void SkillOnClick ()
	{
		DCEvent.onEvent ("点击弹出战机必杀技升级对话框按钮");
		
		mLobby.ShowDialog (KXDialog.Style.UPGRADE_SKILL, 
		                             GameData.Singleton.GangContainer.GangList[CurrentIndex] as Gang,delegate(KXDialog.State s, System.Object d) {
			KXDialog dialog = (KXDialog)d;
			if(s == KXDialog.State.REFRESH_UI){
				KXDialogItemUpgradeSkill itemUI = dialog.CurrentChild.GetComponent<KXDialogItemUpgradeSkill>();
				if(itemUI!=null){
					itemUI.SetGang(dialog.Params as Gang);
					itemUI.KXUIdelegate = UpgradeSkill;
				}
			}
			mLobby.BackId = 1;
		});
	}
	
	public void PetOnClick ()
	{
		SwitchUI (21);
	}
	
	
	//---弹出窗口事件--//
	
	private void UpgradeSkill (object o)
	{
		Gang currentGang = GameData.Singleton.GangContainer.GangList[CurrentIndex] as Gang;
		// At max level the skill level is only pinned to its maximum and an error is logged, with
		// no purchase.
		if (currentGang.SkillM.Level >= currentGang.SkillM.MaxLevel) {
			//这里数据设为最高，然后容器update一下
			currentGang.SetSkillLevel (currentGang.SkillM.MaxLevel);
			Game.Singleton.LogError("必杀技满级了,理论上不会进入这里");
		} else if (mLobby.Purchase (currentGang.UpgradeSkillUnit, currentGang.UpgradeSkillPrice,"升级必杀技 : "+currentGang.Id)) {
			

			// Runs only after Purchase returns true for the skill price.
			UpgradeSkillSaveToDb (currentGang);
			
		}
	}






	//ChoiceExp

	public void ChoiceExp ()
	{
		// A null CurrentExp means no card has been in stock, so the purchase prompt is shown.
		if (CurrentExp != null) {
		mLobby.ShowDialog (KXDialog.Style.CHOICE_EXP, 
		                             delegate(KXDialog.State s, System.Object d) {
			KXDialog dialog = (KXDialog)d;
			if(s == KXDialog.State.REFRESH_UI){
				KXDialogItemExpCardSelect itemUI = dialog.CurrentChild.GetComponent<KXDialogItemExpCardSelect>();
				if(itemUI!=null){
					itemUI.SetExpCardList(ExpList);
					//设置选中
					itemUI.UpdateState(CurrentExp);
					itemUI.KXUIdelegate = ChoiceExpDelegate;
				}
			}
		});
		}else{
			//弹出购买提示
			ShowPurchaseExpDialog();
		}
	}
	
	private void ChoiceExpDelegate(object o){
		// A null result from the dialog means no card could be chosen.
		if(o==null){
			mLobby.ShowToast ("经验卡不足。");
			ShowPurchaseExpDialog ();
		}else{
			Exp exp = o as Exp;
			mLobby.ShowToast ("选择"+exp.Name);
			// RefreshExpSelect applies the choice only while that card is in stock.
			mChosenExp = exp;
			RefreshExpSelect();
			mLobby.DismissDialog();
		}
	}

	private void UpgradeSkillSaveToDb (Gang g)
	{
		// Counts the upgrade before raising the skill level, then recalculates and redraws.
		PlayerInfo.Singleton.QtyUpgradeBomb ++;
		g.UpgradeSkillLevel ();
		g.Count();
		RefreshCombatPower ();
		SetGangParams (g);
		
		mLobby.ShowToast ("必杀技升级成功。");

	}
	
	private void UpgradeExpAni ()
	{
		// The two tweens run back to back: 1 to 1.3 over 0.1s, then, after a 0.1s delay, back to
		// 1.
		TweenScale t1 = CurrentExpGo.AddComponent<TweenScale>();
		t1.from = new Vector3(1, 1, 1);
		t1.to = new Vector3(1.3f, 1.3f, 1.3f);
		t1.duration = 0.1f;
		
		TweenScale t2 = CurrentExpGo.AddComponent<TweenScale>();
		t2.from = new Vector3(1.3f, 1.3f, 1.3f);
		t2.to = new Vector3(1, 1, 1);
		t2.duration = 0.1f;
		t2.delay = 0.1f;
	}

	private void UpgradeArmror (Gang g, Exp exp)
	{
		// The card is spent before the exp is applied.
		exp.Qty--;
		DCItem.consume(exp.Name,"道具",1,"升级战机消耗经验卡");
		//这个更安全，刚好是最大升级经验
		ArmorUpgRequirement config = ExpRequirementList [g.ArmorM.Level] as ArmorUpgRequirement;
		//剩余的经验
		float originalExp = g.ExpLeft;
		//原始经验加上新加的经验,相等就直接升级
		float requireExp = config.ExpRequired;
		// For example, with ExpLeft 80, a card worth 50 and a requirement of 120, the total of 130
		// levels up once with 10 carried over; below 120 the sum is simply stored.
		if (originalExp + exp.ExpValue >= requireExp) {
			mLobby.ShowLevelUp ();
			ResumeExpToUpgradeGang (g, originalExp + exp.ExpValue);
			g.Count();
			GameData.Singleton.MissionContainer.CheckUpgradeArmor ();
			SetGangParams (g);
			if(g.ArmorM.Level>=g.ArmorM.MaxLevel){
				UpgradeEventGo.SetActive (false);
			}
			RefreshCombatPower();
		} else {
			g.UpdateExpLeft (originalExp + exp.ExpValue);
		}
		// At max level after upgrading there is no requirement row to read, as in SetGangParams.
		if (g.ArmorM.Level < g.ArmorM.MaxLevel) {
			RefreshExpProgress (g);
		}
		// Runs after the decrement, so an emptied card is hidden and the next card in stock
		// becomes current.
		RefreshExpSelect ();
	}

	#region 自定义的方法

	private void ShowPurchaseExpDialog ()
	{
		// Styled as LUCKY_DRAW: choice 1 switches to UI 16, and any other value logs an error and
		// shows a toast.
		mLobby.ShowDialog (KXDialog.Style.BUTTON_TIPS,
			delegate(KXDialog.State s, System.Object d) {
			KXDialog dialog = (KXDialog)d;
			if(s == KXDialog.State.REFRESH_UI){
				KXDialogItemButtonTips itemUI = dialog.CurrentChild.GetComponent<KXDialogItemButtonTips>();
				if(itemUI!=null){
					itemUI.SetStyle(KXDialogItemButtonTips.Style.LUCKY_DRAW);
					itemUI.KXUIdelegate = delegate(object o) {
						mLobby.DismissDialog();
						int choice = (int)o;
						if(choice==1){
							SwitchUI (16);
						}else{
							Game.Singleton.LogError("战机升级界面去寻宝弹出框,逻辑错误 : "+choice);
							mLobby.ShowToast("出错啦~");
						}
					};
				}
			}
		});
	}

	#endregion
	
	/// <summary>
	/// The only setter of FightStrikeStatus.
	/// </summary>
	private void SetFightStatus(bool s){
		FightStrikeStatus = s;
	}



	/// <summary>
	/// The sprite name this panel supplies for its background.
	/// </summary>
	public override string GetBackgroundSpriteName ()
	{
		return "Background4";
	}

}
