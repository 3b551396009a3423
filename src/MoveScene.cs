/*
 * Plays a click sound and loads sceneName after a 0.1 s delay.
 */
using UnityEngine;

public class MoveScene : MonoBehaviour {
    
    public string sceneName = "Main";

	public void MoveSceneCall(){
		GameSound.Instance.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.BtnClick);
		// Invoke waits in scaled time, so timeScale is reset first; while paused at 0 the load
		// would never fire.
		Time.timeScale = 1.0f;
		Invoke("move", 0.1f);
	}

	void move(){
		Application.LoadLevel(sceneName);
	}

}
