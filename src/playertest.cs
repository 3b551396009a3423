using UnityEngine;

public class playertest : MonoBehaviour {

	/// <summary>
	/// test1 sets this to 1, 2 or 3 on state enter, update and exit.
	/// </summary>
	public int k = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
