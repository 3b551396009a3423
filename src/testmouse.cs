using UnityEngine;

public class testmouse : MonoBehaviour {

	int count = 0;
	// Use this for initialization
	void Start () {
	
	}

	BallAniCtrl.DIRCTION_TYPE check = BallAniCtrl.DIRCTION_TYPE.CENTER;

	// Update is called once per frame
	void Update () {
		// Passed by ref, so any direction SwingCheck writes carries into the next frame.
		gameObject.GetComponent<MouseMoveProcess>().SwingCheck(ref check);
	}
}
