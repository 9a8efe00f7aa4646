/// <summary>
/// One tutorial step: whether its button press skips the press animation, and which input it blocks.
/// </summary>
public class TutorialEvent
{
	public enum InputBlock { None, ExceptSuperMan }

	public bool mClickWithoutUI;
	public InputBlock mInputBlockFlag;
}
