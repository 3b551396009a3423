/*
 * On entering its state, asks the GameController whether the attack failed, passing false. A
 * failure schedules the fail step after delayShowTime seconds; otherwise the attacker switches and
 * play resumes through AgainPlay.
 */
using UnityEngine;

public class HAttackDecision : StateMachineBehaviour {

    GameController ctrl;
    float delayShowTime = 2.0f;
   

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.GetComponent<GameController>() ;

        if (ctrl.DecisionAttackFailed(false))
        {
            // Fault
            ctrl.DelayGoAttackFailed( delayShowTime);
        }
        else
        {
            ctrl.OnChangeAttacker();
            ctrl.OnChangeState(GameController.GameStageParmiterName.AgainPlay);
        }
    }

}
