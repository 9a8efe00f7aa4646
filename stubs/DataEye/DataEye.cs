// Stand-in for the DataEye analytics SDK (DCAgent, DCEvent, DCItem, DCAccount), written from its callers in this project.
using UnityEngine;

// Every report is one Debug.Log line.
public class DCAgent : MonoBehaviour
{
    private static DCAgent sInstance;

    public static DCAgent getInstance()
    {
        if (sInstance == null)
        {
            GameObject go = new GameObject("DCAgent");
            DontDestroyOnLoad(go);
            sInstance = go.AddComponent<DCAgent>();
        }
        return sInstance;
    }

    public static string getUID()
    {
        // Always the fixed "player1" in this stub; DataEye gives an id of its own for each device.
        return "player1";
    }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
        Debug.Log("DCAgent.initWithAppIdAndChannelId " + appId + " " + channelId);
    }
}

public class DCEvent
{
    public static void onEvent(string eventId)
    {
        Debug.Log("DCEvent.onEvent " + eventId);
    }
}

public class DCItem
{
    public static void buy(string itemId, string itemType, int itemCount, long virturalCurrency, string currencyType, string consumePoint)
    {
        Debug.Log("DCItem.buy " + itemId + " " + itemType + " " + itemCount + " " + virturalCurrency + " " + currencyType + " " + consumePoint);
    }

    public static void consume(string itemId, string itemType, int itemCount, string reason)
    {
        Debug.Log("DCItem.consume " + itemId + " " + itemType + " " + itemCount + " " + reason);
    }
}

public class DCAccount
{
    public static void setLevel(int level)
    {
        Debug.Log("DCAccount.setLevel " + level);
    }
}
