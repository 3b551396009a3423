/*
 * On entry, enables the MegaPathFollow component on the animator's object; nothing here disables
 * it.
 */
using UnityEngine;

public class HCameraStand : StateMachineBehaviour {

   override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
       MegaPathFollow megapath = animator.gameObject.GetComponent<MegaPathFollow>();
       megapath.enabled = true;
   }
}
