using UnityEngine;

public class test1 : StateMachineBehaviour {
	
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Only a state named test1 sets 1 on entry; other states skip it.
		if( stateInfo.IsName("test1") ) {
			animator.gameObject.GetComponent<playertest>().k = 1;
		}
	}
	
	// OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Runs every frame while the state is active, so k stays 2 until exit; a playertest must
		// be on the animator's object.
		animator.gameObject.GetComponent<playertest>().k = 2;
	}
	
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.gameObject.GetComponent<playertest>().k = 3;
	}
}
