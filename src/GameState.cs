using UnityEngine;
using UnityEngine.SocialPlatforms;

public enum GameState
{
	Wait,
	Serve,
	Start,
	Play,
	Clear,	// Win
	End,	// Lose
	Gameover, // 게임이 끝나서 포기하고 들어온경우
	/// <summary>
	/// SideA and SideB name player sides, not match phases.
	/// </summary>
	SideA,
    SideB
};   // 플레이어
