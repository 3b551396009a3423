/// <summary>
/// Whether the stroke cursor follows the touch.
/// </summary>
public enum StrokeInputState
{
	Enable,
	Disable,
}
