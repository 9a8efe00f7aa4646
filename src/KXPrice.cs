using UnityEngine;

public class KXPrice
{
	/// <summary>
	/// Diamonds for one lucky draw: 0 while the free draw is ready (PlayerPrefs "lucky_draw_one" is 0), else 10.
	/// </summary>
	public static int LUCKY_DRAW_ONE
	{
		get { return PlayerPrefs.GetInt("lucky_draw_one") == 0 ? 0 : 10; }
	}
}
