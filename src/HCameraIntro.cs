/*
 * Camera intro state behaviour whose entry hook does nothing.
 */
using UnityEngine;

public class HCameraIntro : StateMachineBehaviour 
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

}
