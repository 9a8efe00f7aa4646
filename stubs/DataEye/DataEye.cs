// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class DCAccount
{
    public static void setLevel(int level) { }
}
public class DCAgent : MonoBehaviour
{
    public static DCAgent getInstance() { return default(DCAgent); }
    public static string getUID() { return default(string); }
    public void initWithAppIdAndChannelId(string appId, string channelId) { }
}
public class DCEvent
{
    public static void onEvent(string eventId) { }
}
public class DCItem
{
    public static void buy(string itemId, string itemType, int itemCount, long virturalCurrency, string currencyType, string consumePoint) { }
    public static void consume(string itemId, string itemType, int itemCount, string reason) { }
}
