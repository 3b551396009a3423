/*
 * On entering the game-end state, has the GameController's info UI open the game result dialog.
 */
using UnityEngine;

public class HGameEnd : StateMachineBehaviour 
{

    private GameController ctrl;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.GetComponent<GameController>();
        ctrl.infoui.OpenGameResultDig();

    }
}
