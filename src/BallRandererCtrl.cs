/*
 * Hides or shows the ball by switching its two mesh renderers and its trail together, leaving the
 * object itself active.
 */
using UnityEngine;

public class BallRandererCtrl : MonoBehaviour {
	public MeshRenderer object1;
	public MeshRenderer object2;
	public TrailRenderer tr1;


	public void HideGameObject(){
		object1.enabled=false;
		object2.enabled=false;
		tr1.enabled=false;
	}

	public void UnhideGameObject(){
		object1.enabled=true;
		object2.enabled=true;
		tr1.enabled=true;
	}
}
