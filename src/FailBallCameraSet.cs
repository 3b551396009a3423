/*
 * Picks a camera position from a marker chosen by fail type and side; a timing fail returns the
 * zero vector.
 */
using UnityEngine;

public class FailBallCameraSet : MonoBehaviour 
{
	public GameObject[]  swinguserfail = new GameObject[4];

	void Awake()
	{
	}

	public Vector3 GetFailBallCameraPos(GameController.FAIL_BALL_TYPE type, int leftright)
	{
		if (type == GameController.FAIL_BALL_TYPE.TIMING_FAIL)
			return new Vector3 ();

		// Each type has two slots, e.g. type value 1 with leftright 1 gives index 3.
		int index = (int)type * 2 + leftright;

		return swinguserfail [index].transform.position;
	}
}
