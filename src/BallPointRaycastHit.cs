/*
 * Draws a green debug ray, rayRange long, along the object's forward axis each frame while
 * raycastOn is set.
 */
using UnityEngine;

public class BallPointRaycastHit : MonoBehaviour {

	public bool raycastOn=true;

	public float rayRange=10;

	void Update () {
		if (raycastOn) {
			Vector3 fwd = transform.TransformDirection(Vector3.forward)* rayRange;
			Debug.DrawRay(transform.position,fwd,Color.green);
		}
	}
}
