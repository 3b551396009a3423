/*
 * Turns this object about its local up axis at 5 degrees per second, but only while PlayManager's
 * game state is Intro.
 */
using UnityEngine;

public class CameraIntroCtrl : MonoBehaviour {
	public PlayManagerController playManagerCtrl;
	
	private float rotateSpeed = 5.0f;

	private void Start() {
		GameObject playManagerObj = GameObject.Find("PlayManager");
		playManagerCtrl = playManagerObj.GetComponent<PlayManagerController>();
	}

	void Update () {
		if(playManagerCtrl.gameState == GameStatement.Intro){
			transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed, Space.Self);
		}
	}
}
