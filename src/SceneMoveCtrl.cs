/*
 * Starts the main background music and loads sceneName after waitTime seconds.
 */
using UnityEngine;
using System.Collections;

public class SceneMoveCtrl : MonoBehaviour
{
    public float waitTime = 3.0f;
    public string sceneName = "Main";

	// Use this for initialization
	void Start () {

        // The coroutine runs at once up to its first wait, so its log comes before the audio calls
        // below.
        StartCoroutine("SceneMove");

        GameSound.Instance.LoadAudio();
        GameSound.Instance.PlayBgSound(GameSound.BG_SOUND_TYPE.MainBG);
    }

    IEnumerator SceneMove()
    {
        Debug.Log("SceneMoveCtrl!");
        yield return new WaitForSeconds(waitTime);

        Debug.Log("LoadScene!");
        Application.LoadLevel(sceneName);
        

        yield return null;
    }
}
