using UnityEngine;

/// <summary>
/// The battle HUD (root of the Battle view): combo counter, toast, battle shop, the battle's gift
/// panel for the offer at the end, the NGUI camera and the background.
/// </summary>
public class Battle : MonoBehaviour
{
	public static string LevelName;

	public ContinuousKill ComboKill;
	public UILabel Toast;
	public BattlePurchasePanel BattlePurchase;
	public KXGiftPackagePanel GiftPanel;
	public Camera UICamera;
	// The stage's background, set by GameScene from the game mode.
	public UISprite Background;

	public static void SetLevelName(string levelName)
	{
		LevelName = levelName;
	}

	public void ShowToast(string text)
	{
		KXDebug.Log("toast: " + text);
		Toast.text = text;
		Toast.gameObject.SetActive(true);
		CancelInvoke("HideToast");
		Invoke("HideToast", 2f);
	}

	private void HideToast()
	{
		Toast.gameObject.SetActive(false);
	}

	/// <summary>
	/// The offer at the end of a battle, with the game paused; closing it returns to the lobby.
	/// </summary>
	public void ShowBattleOffer()
	{
		GameScene.Singleton.SetGameTimeScale(0);
		GiftPanel.GiftCloseEvent += Return2Lobby;
		GiftPanel.SetParams(GameData.Singleton.PopContainer.BattleConfig);
		GiftPanel.GiftShow();
	}

	private void Return2Lobby()
	{
		GiftPanel.GiftCloseEvent -= Return2Lobby;
		GameScene.Singleton.OnGameUninitialize();
		Game.Singleton.SwitchSceneAsyncWaitSignal("Lobby", GameScene.Singleton.ResetSignal, GameScene.Singleton.SignalCheck, true);
	}
}
