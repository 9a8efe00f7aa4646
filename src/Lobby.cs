// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class Lobby : MonoBehaviour
{
    public KXPanel ArmorUpgradePanel;
    public int BackId { get; set; }
    public void DismissDialog() { }
    public void GamePurchase(int rmbPurchaseId, Action<int, BigGiftBag> callback) { }
    public KXGiftPackagePanel GiftPackagePanel;
    public void HideCombatPower() { }
    public void HideLoading() { }
    public static string LocationName;
    public KXPanel MainPanel;
    public KXPanel MissionPanel;
    public bool Purchase(int purchaseUnitId, float price, string reason) { return default(bool); }
    public void RefreshCombatPower() { }
    public void RefreshPlayerProperty() { }
    public void RefreshVipInfo() { }
    public void ShowCombatPower() { }
    public void ShowDialog(KXDialog.Style style) { }
    public void ShowDialog(KXDialog.Style style, Action<KXDialog.State, object> callback) { }
    public void ShowDialog(KXDialog.Style style, object param, Action<KXDialog.State, object> callback) { }
    public void ShowGift(PopupConfig config) { }
    public void ShowLevelUp() { }
    public void ShowLoading() { }
    public void ShowToast(string text) { }
    public void SwitchArmorDemoEnum(ArmorDemo.DemoType type, int armorId = 0, int petId = 0) { }
    public void UIInvoke(UIParams p) { }
}
