/// <summary>
/// Whether the camera-turn cursor follows the touch.
/// </summary>
public enum MoveInputState
{
	Enable,
	Disable,
}
