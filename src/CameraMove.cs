/*
 * Stores a player reference and follow speed; Start does nothing.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	public PlayerCtrl user;

	readonly float userfallowVellocity = 0.3f;

	void Start () {
		
	}
	
}
