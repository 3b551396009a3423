/*
 * Draws a red debug ray, rayRange long, along the object's forward axis every frame.
 */
using UnityEngine;

public class DebugRayDrawPross : MonoBehaviour {

	public float rayRange = 3;
	bool draw = true;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (draw) {
			Vector3 fwd = transform.TransformDirection(Vector3.forward)* rayRange;
			Debug.DrawRay(transform.position,fwd,Color.red);
		}
	}
}
