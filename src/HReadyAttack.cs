/*
 * Prepares a return stroke. Entry takes the ball path's ideal stroke x and keeps the player still
 * if that is already within reach, otherwise picking a move target; it then resets attack
 * readiness. Each frame it moves after a short delay, shows the swing timing mark once and polls
 * ReadyAttackUpdate.
 */
using UnityEngine;

public class HReadyAttack : StateMachineBehaviour {

    PlayerCtrl ctrl;
    bool isGoalMove;
    float attackeffeciverang;
    bool isMark;
    float movetime = 0.3f;
    bool isUpdate = true;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        isGoalMove = false;
        isMark = false;
        isUpdate = true;
        // Resetting here makes each entry wait 0.3 s before the player starts moving.
        movetime = 0.3f;
        ctrl = animator.gameObject.transform.GetComponentInParent<PlayerCtrl>();

        attackeffeciverang = ctrl.gamecontrl.ballaniCreater.crosspath.perfectStrokexpos.x;

         if(ctrl.IsMoveStrokeFeffecitve(attackeffeciverang))
         {
             isGoalMove = true;
         }
         else
         {
             attackeffeciverang = ctrl.CalculateMoveposition(attackeffeciverang);
         }

         ctrl.ReSetReadyAttackStart();
    }
  

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        movetime -= Time.deltaTime;
        if(!isGoalMove && movetime  < 0.0f)
        {
            ctrl.AutoNormalMove(attackeffeciverang);
        }

        // isMark limits the timing mark to the first frame the controller reports stroke-effect
        // time.
        if (!isMark && ctrl.gamecontrl.isUserStrockeEffectTime())
        {
            if (ctrl.swingTimeMark)
            {
                ctrl.swingTimeMark.InputStrokeButtonCall(ctrl.gamecontrl.UserStrokceEffectTime());
            }
            isMark = true;
        }


        // Once ReadyAttackUpdate returns false, it is not called again until the state is
        // re-entered.
        if( isUpdate )
        {
           isUpdate = ctrl.ReadyAttackUpdate();
        }
    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl.PlyaerClearSwingInput();
      
    }
}
