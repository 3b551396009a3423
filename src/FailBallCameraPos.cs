/*
 * Only holds a public ball object reference, with no behaviour.
 */
using UnityEngine;

public class FailBallCameraPos : MonoBehaviour {
	public GameObject ball;

}
