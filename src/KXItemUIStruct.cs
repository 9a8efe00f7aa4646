/// <summary>
/// Resources paths of the list item views built with KXUI.BuildAndAddChild.
/// </summary>
public class KXItemUIStruct
{
    public const string PREFAB_UI_ITEM_MISSION = "UI/Items/MissionItem";
    public const string PREFAB_UI_ITEM_LOTTERY_CARD = "UI/Items/LotteryCardItem";
    public const string PREFAB_UI_ITEM_REWARD = "UI/Items/RewardItem";
    public const string PREFAB_UI_ITEM_UPGRADE = "UI/Items/ArmorListItem";
}
