/*
 * Caches the TouchEvent component on the same object during Awake. Of the touch handlers, only
 * Toss has a visible effect.
 */
using UnityEngine;

public class TouchTest : MonoBehaviour {
	TouchEvent touchprocess;
	private float firstx = 0f;
	private float firsty = 0f; 
	private float lastx = 0f;
	private float lasty = 0f;
	private Vector2 delta;

	public UILabel output;
	
	void Awake() {
		touchprocess = gameObject.GetComponent<TouchEvent>();
	}

	public void initServeReady() {
	}

	public void Serveinput() {
	}

	public void strockeInput() {
	}

	/// <summary>
	/// The position and movement arguments are not read here.
	/// </summary>
	public void Toss(string type, int id, float x, float y, float dx, float dy) {
		output.text = "toss"; 
	}
	
	public void ServeMove(string type, int id, float x, float y, float dx, float dy) {
		if (delta.magnitude > 200 && delta.y > 0) {
		}
	}
}
