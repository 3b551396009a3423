/*
 * On entering the serve decision, asks the GameController whether the attack failed, passing true.
 * A failure goes straight to AttackFail without delay; otherwise the attacker switches and play
 * moves to Observe.
 */
using UnityEngine;

public class HserveDecision : StateMachineBehaviour {

    GameController ctrl;


   override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
       ctrl = animator.gameObject.GetComponent<GameController>();

       if (ctrl.DecisionAttackFailed(true))
       {
           ctrl.OnChangeState(GameController.GameStageParmiterName.AttackFail);
       }
       else
       {
           ctrl.OnChangeAttacker();
           ctrl.OnChangeState(GameController.GameStageParmiterName.Observe);
       }

   }

}
