/*
 * Moves the player toward the serve marker's full position each frame. On the first frame
 * AutoNormalMove reports arrival, it switches the player to InStartPosition and calls OnPlayReay.
 * isSetPosition keeps that from repeating, though the move call still runs every frame.
 */
using UnityEngine;

public class HSetPosition : StateMachineBehaviour {

    PlayerCtrl ctrl;
    bool isSetPosition ;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.transform.GetComponentInParent<PlayerCtrl>();
        isSetPosition = false;

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Vector3 vpos = ctrl.servePositionobj.transform.position;
        if(ctrl.AutoNormalMove(vpos) && isSetPosition == false)
        {
            isSetPosition = true;
            ctrl.OnChangeState(PlayerCtrl.PlayerStageParmiterName.InStartPosition);
            ctrl.OnPlayReay();
        }
    }
}
