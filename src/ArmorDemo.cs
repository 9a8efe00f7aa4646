/// <summary>
/// The lobby's showcase behind the panels; the lobby remembers which one is asked for.
/// </summary>
public class ArmorDemo
{
    public enum DemoType
    {
        Null,
        SuperMan,
        SuperManNPet,
        AllStarSkyBgPanel
    }
}
