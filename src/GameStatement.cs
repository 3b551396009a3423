/// <summary>
/// Phases of the first rally view, kept by PlayManagerController and BallMoveController.
/// </summary>
public enum GameStatement
{
	Intro,
	MatchStart,
	PlayerServeWait,
	PlayerServe,
	Play,
}
