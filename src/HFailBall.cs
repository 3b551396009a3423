/*
 * On entering the fail-ball camera state, switches the GameCameraController on the same object to
 * its fail-ball camera. The update and exit hooks are empty.
 */
using UnityEngine;

public class HFailBall : StateMachineBehaviour 
{
    private GameCameraController cameraController;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        cameraController = animator.gameObject.GetComponent<GameCameraController>();
        cameraController.SetFailBallCamera();
    }


    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
    }
}
