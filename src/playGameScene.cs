/*
 * Fills the AI character stat list during Awake, so it is ready before any Start runs.
 */
using UnityEngine;


public class playGameScene : MonoBehaviour {


	public playGameScene() {

	}

	void Awake() {
		AiCharStatFactory.Instance.SetStatlist();
	}
	
	void Start () {
		
	}
	

}

public struct AiCharStat {
	public int knowledgeleve;
	public int speedlevel;
	public int staminalevel;
	public int concentrationlevel;
}
