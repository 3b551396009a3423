/*
 * On entering the camera's ready state, has the GameCameraController on the same object apply its
 * camera effect.
 */
using UnityEngine;

public class HCameraReady : StateMachineBehaviour {
    
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameCameraController controller = animator.gameObject.GetComponent<GameCameraController>();
        
        controller.SetCameraEffect();
    }

    
}
