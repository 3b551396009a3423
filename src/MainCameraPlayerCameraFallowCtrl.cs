using UnityEngine;

public class MainCameraPlayerCameraFallowCtrl : MonoBehaviour {

    public Transform targetPositon;

	// Use this for initialization
	void Start () {
        targetPositon = GameObject.Find("PlayerCameraFallowPoint").transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
        // Runs in LateUpdate so the follow point has already moved this frame. Only position is
        // copied.
        gameObject.transform.position = targetPositon.position;
	}
}
