/*
 * On entering the start stage, sets the players up for a game, sends the camera to its ready view,
 * starts point tracking in GamePointSys and resets the score UI.
 */
using UnityEngine;

public class HGameStart : StateMachineBehaviour {

    private GameController controller;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
        controller = animator.gameObject.GetComponent<GameController>();
        controller.GameStartPlayerSetting();
        controller.cameracontroller.OnChangeState(GameCameraController.GameCameraParmiterName.GoReady);

        GamePointSys.Instance.PlayStart();
        controller.infoui.ScoreReSetPlay();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
