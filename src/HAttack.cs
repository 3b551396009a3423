/*
 * On entering its animator state, makes the PlayerCtrl on this object or a parent run
 * AttackProcess.
 */
using UnityEngine;

public class HAttack : StateMachineBehaviour {

    PlayerCtrl ctrl;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.transform.GetComponentInParent<PlayerCtrl>();
        ctrl.AttackProcess();

    }

}
