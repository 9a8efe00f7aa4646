// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class ServerConfig
{
    public static string GiftCodeUrl(string giftCode, string uid) { return default(string); }
}
