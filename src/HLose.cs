/*
 * On entering the losing state, sends the player's own state machine toward its play position.
 * Only when a GameInput sits on the player's object, it resets gesture skipping on entry and then
 * calls SkipGestureProcess every frame.
 */
using UnityEngine;

public class HLose : StateMachineBehaviour {

    PlayerCtrl ctrl;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.transform.GetComponentInParent<PlayerCtrl>();
        ctrl.OnChangeState(PlayerCtrl.PlayerStageParmiterName.MovePlayposition);

        if(ctrl.GetComponent<GameInput>())
        {
            ctrl.GetComponent<GameInput>().initSkipGesture();
        }
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (ctrl.GetComponent<GameInput>())
        {
            ctrl.GetComponent<GameInput>().SkipGestureProcess();
        }
    }
}
