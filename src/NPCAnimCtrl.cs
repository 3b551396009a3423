/*
 * Holds an Animation component and a clip array; Start and Update do nothing.
 */
using UnityEngine;

public class NPCAnimCtrl : MonoBehaviour {
    public Animation m_anim;
    public AnimationClip[] m_arrClips;

	void Start () {
        
	}
	
	void Update () {
	}


}
