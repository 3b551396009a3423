using UnityEngine;

public class HCameraFollowBall : StateMachineBehaviour 
{
    private GameCameraController camctrl;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        camctrl = animator.gameObject.GetComponent<GameCameraController>();
        camctrl.SetPlayerCamera();
    }

    /// <summary>
    /// camctrl is cached on enter, so this relies on OnStateEnter having run first.
    /// </summary>
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        camctrl.UserFollow();
    }


}
