/*
 * On entering the set-serve stage, has the GameController assign the serving player and switches
 * the camera to follow the user.
 */
using UnityEngine;

public class HSetServe : StateMachineBehaviour {

    GameController ctrl;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.GetComponent<GameController>();
        ctrl.SetPlayerServe();
        ctrl.cameracontroller.OnChangeState(GameCameraController.GameCameraParmiterName.GoFollowUser);
    }
}
