/// <summary>
/// Lobby UI ids; the values are the raw ids the panels also use.
/// </summary>
public enum KXLobbyUIStruct
{
    Common_Title = -2,
    Common_Return = -4,
    Common_Tab = -6,
    Buy_Gift_Maps = 1,
    Buy_Gift_Mission = 17,
    Buy_Gift_Level = 23,
    Buy_Gift_Ranking = 30,
    Buy_Gift_Shop = 31
}
