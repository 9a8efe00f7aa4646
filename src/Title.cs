/// <summary>
/// Parameters of the common title bar (UI id -2): the title sprite, with the panel's two flags.
/// </summary>
public class Title
{
    public bool IsNormal;
    public string SpriteName;
    public bool IsResult;

    public Title(bool isNormal, string spriteName, bool isResult)
    {
        IsNormal = isNormal;
        SpriteName = spriteName;
        IsResult = isResult;
    }
}
