using System;
using UnityEngine;

/// <summary>
/// Tutorial state. The finished event ids are kept in the save (PlayerPrefs "TutorialEvents", e.g. "180,430").
/// No tutorial steps are in this game's data, so no step is ever running.
/// </summary>
public class KXTutorial
{
	private static KXTutorial mSingleton;

	public static KXTutorial Singleton
	{
		get
		{
			if (mSingleton == null)
			{
				mSingleton = new KXTutorial();
			}
			return mSingleton;
		}
	}

	// Null while no step runs; set only by callers that stage a step.
	public TutorialEvent CurEvent { get; set; }

	public bool HasEvent
	{
		get { return false; }
	}

	public bool IsInputBlocked
	{
		get { return false; }
	}

	/// <summary>
	/// The second argument (true from the lobby panels) makes no difference here.
	/// </summary>
	public bool IsEventFinished(int eventId, bool unknown = false)
	{
		return Array.IndexOf(PlayerPrefs.GetString("TutorialEvents").Split(','), eventId.ToString()) >= 0;
	}
}
