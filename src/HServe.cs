/*
 * On entering the serve state, makes the PlayerCtrl on this object or a parent run ServeProcess.
 */
using UnityEngine;

public class HServe : StateMachineBehaviour {

    PlayerCtrl ctrl;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.transform.GetComponentInParent<PlayerCtrl>();
        ctrl.ServeProcess();
    }
}
