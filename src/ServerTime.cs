using System;
using UnityEngine;

/// <summary>
/// The server's clock: time in unix seconds, DateTime the same instant (DateUtil.GetTime(time.ToString())).
/// Both count on from the fetch: the fetched time plus the real time elapsed since it was set.
/// </summary>
public class ServerTime
{
	private long mTime;
	private float mFetchedAt;

	public long time
	{
		get { return mTime + (long)(Time.realtimeSinceStartup - mFetchedAt); }
		set
		{
			mTime = value;
			mFetchedAt = Time.realtimeSinceStartup;
		}
	}

	public DateTime DateTime
	{
		get { return DateUtil.GetTime(time.ToString()); }
	}
}
