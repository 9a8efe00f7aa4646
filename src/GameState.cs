/// <summary>
/// States of the game; Game keeps the current one (Battle runs from "Ready Go" to the end of a battle).
/// </summary>
public class GameState
{
	public enum States
	{
		Lobby,
		Loading,
		Battle,
		End
	}
}
