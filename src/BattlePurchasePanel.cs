using UnityEngine;

/// <summary>
/// The battle shop, opened when a battle offer cannot be paid in diamonds.
/// </summary>
public class BattlePurchasePanel : MonoBehaviour
{
	public void Show()
	{
		KXDebug.Log("battle shop");
		gameObject.SetActive(true);
	}
}
