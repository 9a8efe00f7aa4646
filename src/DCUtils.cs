/// <summary>
/// Holds identifiers and initializes the agent with them.
/// </summary>
public class DCUtils
{
    public static string APP_ID="YOUR_APP_ID";
    public static string CHANNEL_ID="TEST";

    public static void Init(string cId)
	{
		// Uses the caller's cId, not CHANNEL_ID.
		DCAgent.getInstance ().initWithAppIdAndChannelId(APP_ID,cId);
	}
   
}
