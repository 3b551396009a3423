/*
 * Plays the waiting-room background music when this component starts.
 */
using UnityEngine;

public class TournamentSelectScene : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		GameSound.Instance.PlayBgSound(GameSound.BG_SOUND_TYPE.WaitRoomBG);
	}

	void Update () 
	{

	}
}
