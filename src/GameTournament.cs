/*
 * Empty component whose Awake does no work.
 */
using UnityEngine;

public class GameTournament : MonoBehaviour {

	void Awake()
	{
	}
}
