/// <summary>
/// Message from a panel to Lobby.UIInvoke: the UI id, what to do with it and an optional parameter.
/// </summary>
public class UIParams
{
    public int Id;
    public UICallbackStatus Status;
    public object Param;

    public UIParams(int id, UICallbackStatus status, object param)
    {
        Id = id;
        Status = status;
        Param = param;
    }
}
