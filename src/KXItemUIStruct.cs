// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public class KXItemUIStruct
{
    public const string PREFAB_UI_ITEM_LOTTERY_CARD = default;
    public const string PREFAB_UI_ITEM_MISSION = default;
    public const string PREFAB_UI_ITEM_REWARD = default;
    public const string PREFAB_UI_ITEM_UPGRADE = default;
}
