using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The start, kept across levels: loads the config tables and the player's state, asks the server for
/// the time, then runs the Lobby and Battle levels. Also the app-wide helpers the panels call.
/// </summary>
public class Game : MonoBehaviour
{
	public enum GameMode
	{
		Story,
		Endless,
		BossMode
	}

	public enum _GameVersion
	{
		Phone,
		TV
	}

	public delegate void SecondCallback(string time);

	// PlayerPrefs key: unix seconds at which the extreme gift offer ends (set 2 hours after its first show).
	private const string ExtremeEndKey = "ExtremeGiftEnd";
	private const float PaySettleTime = 3f;

	public static Game.GameMode _GameMode;
	public static Camera NGUICamera;
	// The play area seen by the battle camera: x from SceneZero.x to SceneWidth, z from SceneZero.y to SceneHeight.
	public static Vector2 SceneZero;
	public static float SceneWidth;
	public static float SceneHeight;
	public static Vector3 Up = Vector3.up;

	private static Game mSingleton;

	public int GameAreaW = 640;
	public float StandardAspectH = 960;
	public SecondCallback SCallback3;
	// Set at the end of a battle; the lobby opens the lottery card panel after a won one.
	public bool LastBattleWon;
	private GameState.States mState = GameState.States.Loading;
	private float mPaySettleEnd = -1;
	private bool mCountingDown;
	private long mStartUnix = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;

	public static Game Singleton
	{
		get { return mSingleton; }
	}

	public _GameVersion GameVersion
	{
		get { return _GameVersion.Phone; }
	}

	public string PurchaseCDTime
	{
		get { return Mathf.CeilToInt(mPaySettleEnd - Time.time) + "秒"; }
	}

	void Awake()
	{
		mSingleton = this;
		DontDestroyOnLoad(gameObject);
		DCUtils.Init(DCUtils.CHANNEL_ID);
		GameData.Singleton.Load();
		gameObject.AddComponent<GameScene>();
	}

	void Start()
	{
		StartCoroutine(FetchServerTime());
	}

	private IEnumerator FetchServerTime()
	{
		WWW www = new WWW(ServerConfig.TimeUrl);
		yield return www;
		long t;
		if (string.IsNullOrEmpty(www.error) && long.TryParse(www.text.Trim(), out t))
		{
			ServerTime st = new ServerTime();
			st.time = t;
			GameData.Singleton.STime = st;
			KXDebug.Log("server time " + t);
		}
		else
		{
			GameData.Singleton.STime = null;
			KXDebug.Log("server time unavailable");
		}
		Application.LoadLevel("Lobby");
	}

	void OnLevelWasLoaded(int level)
	{
		if (Application.loadedLevelName == "Lobby")
		{
			mState = GameState.States.Lobby;
			GameObject lobby = (GameObject)Instantiate(Resources.Load("UI/Lobby"));
			lobby.name = "Lobby";
		}
	}

	public bool IsInCurrentState(GameState.States state)
	{
		return mState == state;
	}

	public void SetState(GameState.States state)
	{
		mState = state;
	}

	/// <summary>
	/// Loads the level (at the end of the frame) after resetSignal; logs once signalCheck says it is ready.
	/// </summary>
	public void SwitchSceneAsyncWaitSignal(string sceneName, Action resetSignal, Func<bool> signalCheck, bool showLoading)
	{
		StopCountDownExtremeTime();
		SCallback3 = null;
		mState = GameState.States.Loading;
		resetSignal();
		Application.LoadLevel(sceneName);
		StartCoroutine(WaitSignal(sceneName, signalCheck));
	}

	private IEnumerator WaitSignal(string sceneName, Func<bool> signalCheck)
	{
		while (!signalCheck())
		{
			yield return null;
		}
		KXDebug.Log("level " + sceneName + " ready");
	}

	/// <summary>
	/// The play area from the battle camera's view.
	/// </summary>
	public void CalcViewSize()
	{
		Vector3 min = Camera.main.ScreenToWorldPoint(Vector3.zero);
		Vector3 max = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		SceneZero = new Vector2(min.x, min.z);
		SceneWidth = max.x;
		SceneHeight = max.z;
	}

	/// <summary>
	/// False while another order is still settling (PurchaseCDTime tells how long).
	/// </summary>
	public bool RMBPay(int productId, Action<int, BigGiftBag> callback)
	{
		// A free gift has nothing to pay: it is granted without an order.
		BigGiftBag bag = BigGiftBag.GetGiftByProductId(productId);
		if (bag != null && bag.IsFree)
		{
			callback(0, bag);
			return true;
		}
		if (Time.time < mPaySettleEnd)
		{
			return false;
		}
		mPaySettleEnd = Time.time + PaySettleTime;
		PaySDK.Pay(productId, delegate(bool paid)
		{
			callback(paid ? 0 : 1, bag);
		});
		return true;
	}

	public void StartCountDownExtremeTime()
	{
		if (string.IsNullOrEmpty(PlayerPrefs.GetString(ExtremeEndKey)))
		{
			PlayerPrefs.SetString(ExtremeEndKey, (UnixNow() + 7200).ToString());
		}
		if (mCountingDown)
		{
			return;
		}
		mCountingDown = true;
		InvokeRepeating("ExtremeTick", 0f, 1f);
	}

	public void StopCountDownExtremeTime()
	{
		mCountingDown = false;
		CancelInvoke("ExtremeTick");
	}

	private void ExtremeTick()
	{
		long left = long.Parse(PlayerPrefs.GetString(ExtremeEndKey)) - UnixNow();
		string text = null;
		if (left > 0)
		{
			text = DateUtil.TransTimeSecondIntToString((int)left);
		}
		else
		{
			StopCountDownExtremeTime();
		}
		if (SCallback3 != null)
		{
			SCallback3(text);
		}
	}

	// The clock at start plus the game's time since.
	private long UnixNow()
	{
		return mStartUnix + (long)Time.time;
	}

	public void SetSpriteName(UISprite sprite, string spriteName)
	{
		if (sprite != null)
		{
			sprite.spriteName = spriteName;
		}
	}

	public void LogError(string msg)
	{
		KXDebug.LogError(msg);
	}

	public bool IsDianxin()
	{
		return false;
	}

	/// <summary>
	/// Toggles the sound; true when it is now muted.
	/// </summary>
	public bool ChangeAudio()
	{
		AudioListener.pause = !AudioListener.pause;
		return AudioListener.pause;
	}

	public void ComplaintTel()
	{
		KXDebug.Log("complaint tel");
	}

	public void MoreGame()
	{
		KXDebug.Log("more games");
	}

	public void ExitGame()
	{
		Application.Quit();
	}
}
