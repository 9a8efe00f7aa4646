/// <summary>
/// Tells Lobby.UIInvoke, through UIParams.Status, whether to switch to, show or hide a UI.
/// </summary>
public enum UICallbackStatus
{
    SWITCH,
    SHOW,
    HIDE
}
