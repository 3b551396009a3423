using UnityEngine;

/// <summary>
/// Finds the object tagged "BALL" at start; the field stays null if no such object exists.
/// </summary>
public class BallPositionChecker : MonoBehaviour {
	public GameObject ball;
	// Use this for initialization
	void Start () {
		ball = GameObject.FindGameObjectWithTag("BALL");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
