/*
 * Shows the gift packages listed in a PopupConfig one at a time and handles buying them. PanelShow
 * reads the config, saves the lobby BackId and sizes the click collider, then calls UpdateGift.
 * UpdateGift advances giftIndex, skips missing or sold-out entries, and lays out the close
 * controls and buy button according to PopType and CloseStyle. Purchase sends the payment through
 * Game.Singleton.RMBPay, and its callback grants rewards by product id. Close moves on to the next
 * gift. GiftClose runs once the list is used up and hides the panel, after which PanelHide
 * restores the saved BackId.
 */
using System;
using UnityEngine;

public class KXGiftPackagePanel : KXPanel
{
	public KXGiftbagitem gItem;

	public GameObject closeGo;

	public GameObject closeCloseGo;

	public GameObject closeButtonGo;

	public GameObject fingerGo;

	public UISprite getItSprite;

	public BoxCollider bCollider;

	public UILabel priceButtonLabel;

	public UILabel priceLabel;

	private PopupConfig p;

	/// <summary>
	/// Index into p.PackageList of the next gift to consider. It is incremented before a gift is
	/// displayed, so it reads 1 while the first gift is on screen.
	/// </summary>
	private int giftIndex;

	private string CurrentPanel;

	public Action<bool> PurchaseStateCallback;

	/// <summary>
	/// Lobby BackId saved here so PanelHide can restore it, because PanelShow overwrites it with
	/// -1000 while a valid config is shown.
	/// </summary>
	private int cacheId;

	public delegate void GiftCloseDelegate();

	public event GiftCloseDelegate GiftCloseEvent;

	protected override void PanelShow()
	{
		// Reset so every showing starts from the first listed package.
		giftIndex = 0;
		if (mLobby != null)
		{
			cacheId = mLobby.BackId;
		}
		if (PanelParams != null)
		{
			p = PanelParams as PopupConfig;
			if (p != null)
			{
				if (mLobby != null)
				{
					mLobby.BackId = -1000;
				}
				// ClickRect 0 matches the collider to the button sprite, and 1 enlarges it by 1.5,
				// so a 100x40 sprite gets a 150x60 collider. Any other value keeps the current
				// collider size.
				if (p.ClickRect == 0)
				{
					bCollider.size = getItSprite.localSize;
				}
				else if (p.ClickRect == 1)
				{
					bCollider.size = new Vector2(1.5f * getItSprite.localSize.x, 1.5f * getItSprite.localSize.y);
				}
				SetGOActive(fingerGo, p.IsFinger);
				UpdateGift();
			}
			else
			{
				// The "as" cast yields null when the params are of another type, so the panel
				// closes at once instead of showing.
				GiftClose();
				Game.Singleton.LogError("弹窗错误2 : 参数为空");
			}
		}
		else
		{
			GiftClose();
			Game.Singleton.LogError("弹窗错误1 : 参数为空");
		}
	}

	public void SetfingerGoPosition(Vector3 pos)
	{
		// Places the finger 40 right of and 10 below the target, so a button at (-10,-268) puts it
		// at (30,-278). The Vector2 conversion sets z to 0.
		pos = new Vector2(pos.x + 40f, pos.y - 10f);
		fingerGo.transform.localPosition = pos;
	}

	private void ShowClose()
	{
		SetGOActive(closeGo, true);
	}

	private void ShowCloseButton()
	{
		SetGOActive(closeButtonGo, true);
	}

	public void UpdateGift()
	{
		if (gItem != null)
		{
			// With PopSequence 0, only the first listed entry is ever considered. Otherwise the
			// panel closes once every entry has been consumed, and in both cases the callback
			// receives false.
			if ((p.PopSequence == 0 && giftIndex == 1) || p.PackageList.Count == giftIndex)
			{
				GiftClose();
				if (PurchaseStateCallback != null)
				{
					PurchaseStateCallback(false);
				}
				return;
			}
			// The index moves forward before the check, so a null or sold-out gift (CanBuyCount 0)
			// is skipped by the recursive call below. Recursion ends once the list runs out.
			BigGiftBag giftByProductId = BigGiftBag.GetGiftByProductId(p.PackageList[giftIndex]);
			giftIndex++;
			if (giftByProductId != null && giftByProductId.CanBuyCount != 0)
			{
				gItem.SetBigGiftBag(giftByProductId);
				// PopType 0 uses sprite style 1 and closeButtonGo, while types 1 and 2 use style 2
				// and closeGo. When CloseStyle is 1, the close control is hidden and revealed
				// after 3 seconds, but free gifts never schedule the reveal.
				if (p.PopType == 0)
				{
					gItem.SetBigGiftSprite(giftByProductId, 1);
					SetGOActive(closeGo, false);
					if (p.CloseStyle == 1)
					{
						SetGOActive(closeButtonGo, false);
						if (!giftByProductId.IsFree)
						{
							Invoke("ShowCloseButton", 3f);
						}
					}
					else
					{
						ShowCloseButton();
					}
					closeGo.transform.localPosition = new Vector2(250f, 180f);
					closeButtonGo.transform.localPosition = new Vector2(closeButtonGo.gameObject.transform.localPosition.x, -226f);
					getItSprite.gameObject.transform.localPosition = new Vector2(80f, -268f);
					SetfingerGoPosition(getItSprite.transform.localPosition);
					Game.Singleton.SetSpriteName(getItSprite, "button_purchaseAll");
					SetGOActive(priceButtonLabel.gameObject, true);
					SetGOActive(priceLabel.gameObject, false);
				}
				else if (p.PopType == 1)
				{
					gItem.SetBigGiftSprite(giftByProductId, 2);
					SetGOActive(closeButtonGo, false);
					if (p.CloseStyle == 1)
					{
						SetGOActive(closeGo, false);
						if (!giftByProductId.IsFree)
						{
							Invoke("ShowClose", 3f);
						}
					}
					else
					{
						ShowClose();
					}
					closeGo.transform.localPosition = new Vector2(250f, 180f);
					closeButtonGo.transform.localPosition = new Vector2(closeButtonGo.gameObject.transform.localPosition.x, -226f);
					getItSprite.gameObject.transform.localPosition = new Vector2(-10f, -268f);
					SetfingerGoPosition(getItSprite.transform.localPosition);
					Game.Singleton.SetSpriteName(getItSprite, "button_purchaseAll");
					SetGOActive(priceButtonLabel.gameObject, true);
					SetGOActive(priceLabel.gameObject, false);
				}
				else if (p.PopType == 2)
				{
					// Unlike types 0 and 1, PopType 2 shows priceLabel and the take-reward button
					// instead of the price on the button.
					gItem.SetBigGiftSprite(giftByProductId, 2);
					SetGOActive(closeButtonGo, false);
					if (p.CloseStyle == 1)
					{
						SetGOActive(closeGo, false);
						if (!giftByProductId.IsFree)
						{
							Invoke("ShowClose", 3f);
						}
					}
					else
					{
						ShowClose();
					}
					closeGo.transform.localPosition = new Vector2(250f, 180f);
					closeButtonGo.transform.localPosition = new Vector2(closeButtonGo.gameObject.transform.localPosition.x, -226f);
					getItSprite.gameObject.transform.localPosition = new Vector2(-10f, -268f);
					SetfingerGoPosition(getItSprite.transform.localPosition);
					Game.Singleton.SetSpriteName(getItSprite, "button_TakeReward");
					SetGOActive(priceButtonLabel.gameObject, false);
					SetGOActive(priceLabel.gameObject, true);
				}
				// For free gifts, both close controls are hidden, so the take button is the only
				// way forward. The y position from the PopType layout is kept and x is set to -10.
				if (giftByProductId.IsFree)
				{
					DynamicReplaceFreeSprite(giftByProductId);
					SetGOActive(closeGo, false);
					SetGOActive(closeButtonGo, false);
					SetGOActive(priceLabel.gameObject, false);
					getItSprite.gameObject.transform.localPosition = new Vector2(-10f, getItSprite.gameObject.transform.localPosition.y);
					SetfingerGoPosition(getItSprite.transform.localPosition);
					SetGOActive(priceButtonLabel.gameObject, false);
					Game.Singleton.SetSpriteName(getItSprite, "button_TakeReward");
				}
			}
			else
			{
				UpdateGift();
			}
		}
	}

	/// <summary>
	/// Chooses the item sprite, quantity sprite and text by product id and stage difficulty. A
	/// difficulty outside the three handled values leaves the matching strings empty, and any id
	/// other than 100 or 101 blanks all three.
	/// </summary>
	private void DynamicReplaceFreeSprite(BigGiftBag b)
	{
		string sprieLabelName = string.Empty;
		string sprieName = string.Empty;
		string labelText = string.Empty;
		if (b.ProductId == 100)
		{
			sprieName = "FreeGift_100";
			labelText = string.Empty;
			StageDifficulty sDifficulty = GameScene.Singleton.GameMode.GetSDifficulty();
			if (sDifficulty == StageDifficulty.EASY)
			{
				sprieLabelName = "FreeGift_amount_100_1";
			}
			if (sDifficulty == StageDifficulty.NORMAL)
			{
				sprieLabelName = "FreeGift_amount_100_2";
			}
			if (sDifficulty == StageDifficulty.HARD)
			{
				sprieLabelName = "FreeGift_amount_100_3";
			}
		}
		else if (b.ProductId == 101)
		{
			sprieLabelName = "FreeGift_amount_101";
			StageDifficulty sDifficulty = GameScene.Singleton.GameMode.GetSDifficulty();
			if (sDifficulty == StageDifficulty.EASY)
			{
				sprieName = "FreeGift_101_1";
				labelText = "初级经验卡";
			}
			if (sDifficulty == StageDifficulty.NORMAL)
			{
				sprieName = "FreeGift_101_2";
				labelText = "中级经验卡";
			}
			if (sDifficulty == StageDifficulty.HARD)
			{
				sprieName = "FreeGift_101_3";
				labelText = "高级经验卡";
			}
		}
		else
		{
			Game.Singleton.LogError("FreeGift PID错误！PID只能为100和101！");
		}
		gItem.ItemSprite.spriteName = sprieName;
		gItem.QtySprite.spriteName = sprieLabelName;
		gItem.ItemText.text = labelText;
		gItem.ItemSprite.MakePixelPerfect();
		gItem.QtySprite.MakePixelPerfect();
		gItem.ItemText.MakePixelPerfect();
	}

	/// <summary>
	/// The callback acts only on payResult 0. If RMBPay returns false while in the lobby, a toast
	/// reports that another order is still settling.
	/// </summary>
	public void Purchase()
	{
		if (!Game.Singleton.RMBPay(gItem.GiftData.ProductId, delegate(int payResult, BigGiftBag b)
		{
			if (payResult == 0)
			{
				DCEvent.onEvent("点击弹窗礼包 : " + gItem.GiftData.ProductName + "购买按钮");
				// Cancels any pending delayed reveal so a close control does not pop up after the
				// purchase.
				CancelInvoke("ShowClose");
				CancelInvoke("ShowCloseButton");
				if (b.ProductId == 11)
				{
					b.Buy();
					PlayerInfo.Singleton.PurchaseVipSuc();
					mLobby.RefreshVipInfo();
					mLobby.ShowToast("[ffff00]恭喜你成为月卡用户，耶^_^");
				}
				else if (b.ProductId == 100)
				{
					StageInfo currentStage = GameData.Singleton.CurrentStage;
					if (currentStage != null)
					{
						StageDifficulty sDifficulty = GameScene.Singleton.GameMode.GetSDifficulty();
						// Gold amount by difficulty is 100, 200 or 500, and 500 is also the
						// default. Close advances to the next gift, and the return skips the
						// refresh, GiftClose and the callback.
						int increaseGoodsNum = 500;
						if (sDifficulty == StageDifficulty.EASY)
						{
							increaseGoodsNum = 100;
						}
						if (sDifficulty == StageDifficulty.NORMAL)
						{
							increaseGoodsNum = 200;
						}
						if (sDifficulty == StageDifficulty.HARD)
						{
							increaseGoodsNum = 500;
						}
						GameData.Singleton.MaterialPackage.CheckGoods(10003, increaseGoodsNum, "免费金币礼包");
						Close();
						b.BuySucString = "购买成功！\n获得金币[ffff00]*" + increaseGoodsNum + "[ffffff]";
						GameScene.Singleton.mBattle.ShowToast(b.BuySucString);
						return;
					}
					else
					{
						// With no current stage this only logs, then falls through to the shared
						// ending, which closes the panel and reports true.
						KXDebug.Log("购买失败！");
					}
				}
				else if (b.ProductId == 101)
				{
					StageInfo currentStage = GameData.Singleton.CurrentStage;
					if (currentStage != null)
					{
						StageDifficulty sDifficulty = GameScene.Singleton.GameMode.GetSDifficulty();
						// EASY and the default both grant item 30301. NORMAL grants 30302 and HARD
						// grants 30303, one card each.
						int goodid = 30301;
						if (sDifficulty == StageDifficulty.EASY)
						{
							goodid = 30301;
							b.BuySucString = "购买成功！\n获得 初级经验卡[ffff00]*1[ffffff]";
						}
						if (sDifficulty == StageDifficulty.NORMAL)
						{
							goodid = 30302;
							b.BuySucString = "购买成功！\n获得 中级经验卡[ffff00]*1[ffffff]";
						}
						if (sDifficulty == StageDifficulty.HARD)
						{
							goodid = 30303;
							b.BuySucString = "购买成功！\n获得 高级经验卡[ffff00]*1[ffffff]";
						}
						GameData.Singleton.MaterialPackage.CheckGoods(goodid, 1, "免费升级礼包");
						Close();
						GameScene.Singleton.mBattle.ShowToast(b.BuySucString);
						return;
					}
					else
					{
						KXDebug.Log("购买失败！");
					}
				}
				else if (b.ProductId == 102)
				{
					// Costs 10 diamonds and adds one bomb and one shield. With fewer diamonds, the
					// battle purchase panel opens and this panel stays up. Every path returns, so
					// the callback never fires for this product.
					SuperMan mSuperMan = GameScene.Singleton.mSuperMan;
					if (mSuperMan != null)
					{
						if (PlayerInfo.Singleton.TotalDiamond >= 10)
						{
							PlayerInfo.Singleton.TotalDiamond -= 10;
							mSuperMan.BombNum++;
							mSuperMan.ShieldNum++;
							GameScene.Singleton.mBattle.ShowToast(b.BuySucString);
							Close();
						}
						else
						{
							GameScene.Singleton.mBattle.BattlePurchase.Show();
						}
					}
					return;
				}
				else
				{
					// Any other product is bought directly, and the toast goes to the lobby if
					// present, otherwise to the battle scene.
					b.Buy();
					if (mLobby != null)
					{
						ShowToast(b.BuySucString);
					}
					else
					{
						GameScene.Singleton.mBattle.ShowToast(b.BuySucString);
					}
				}
				// Shared ending for product 11, other products, and free gifts without a current
				// stage: refresh lobby stats, hide, and report true.
				if (mLobby != null)
				{
					mLobby.RefreshCombatPower();
					mLobby.RefreshPlayerProperty();
				}
				GiftClose();
				if (PurchaseStateCallback != null)
				{
					PurchaseStateCallback(true);
				}
			}
		}) && mLobby != null)
		{
			ShowToast("其他订单还在结算中，" + Game.Singleton.PurchaseCDTime);
		}
	}

	/// <summary>
	/// Logs the click and advances to the next gift rather than hiding. The panel only hides when
	/// UpdateGift runs out of entries.
	/// </summary>
	public void Close()
	{
		DCEvent.onEvent("点击弹窗礼包 : " + gItem.GiftData.ProductName + "按钮");
		UpdateGift();
	}

	protected override void PanelHide()
	{
		// Undoes the BackId override set in PanelShow, and KXUIdelegate, if set, is then called
		// with null.
		if (mLobby != null)
		{
			mLobby.BackId = cacheId;
		}
		if (KXUIdelegate != null)
		{
			KXUIdelegate(null);
		}
	}

	public void GiftClose()
	{
		Hide();
		// A time scale of exactly 0 is treated as paused, so the game is resumed at 1 and the
		// global behavior parameters are restored.
		if (GameScene.Singleton.GameTimeScale == 0f)
		{
			GameScene.Singleton.SetGameTimeScale(1f);
			BasicSuperManBehaviors.RestoreGlobalBehaviorParams(true);
		}
		if (this.GiftCloseEvent != null)
		{
			this.GiftCloseEvent();
		}
	}

	public void GiftShow()
	{
		Show();
	}
}
