/// <summary>
/// Stroke kinds of the first rally view; BallMoveController picks one for each new stroke.
/// </summary>
public enum StrokeState
{
	StrokeMid,
	StrokeHigh,
	TossMid,
	TossHigh,
	MissLow,
	MissMid,
}
