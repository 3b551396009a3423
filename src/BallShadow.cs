/*
 * Keeps a shadow under a ball. Each frame it shows its mesh only while the collision checker's
 * table check returns true, shrinks with the ball's height above it, and follows the ball's x and
 * z.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour {

	public Transform ballobj;

	public BallCollisionChecker coollisionCheck;

	private Vector3 oriScale;

	private readonly float shadowHeight = 10;

	void Awake() {

		oriScale = gameObject.transform.localScale;

	}
		
	void Update () {
		var cbool = false;
		if (false == coollisionCheck.TableInBallCheck(ref cbool,this.gameObject)) {
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
		} else {
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
		}

		float dis = ballobj.position.y - gameObject.transform.position.y;
		float scale = 1;

		if (dis != 0) {
			// The shadow shrinks linearly with height, e.g. a ball 5 units up gives scale 0.5, and
			// 10 or more units up clamps to 0.
			scale = 1 - dis / shadowHeight;
		}

		if (scale < 0) {
			scale = 0;
		}


		gameObject.transform.localScale = oriScale * scale;

		gameObject.transform.position = new Vector3 (ballobj.position.x, gameObject.transform.position.y, ballobj.position.z);
	}


}
