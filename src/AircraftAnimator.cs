/// <summary>
/// Animator of the hero and plain aircraft (the skeleton starts the clip its view names).
/// </summary>
public class AircraftAnimator : ActorAnimator
{
}
