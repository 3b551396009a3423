/*
 * Runs the gesture window after a point. Entry rechecks the attack failure, zeroes the gesture
 * timer, plays a cheer, readies gesture skipping and blocks touch input. Each frame the timer
 * grows, and skipping is checked between 0.5 s and gestureTime. Once gestureTime passes, the
 * game-end check runs once and the cheer is ended. Exit unblocks touch.
 */
using UnityEngine;

public class HGameGestureTime : StateMachineBehaviour 
{
    GameController ctrl;
    bool  isGestureEnd;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.GetComponent<GameController>();
        ctrl.DecisionAttackFail();
        isGestureEnd = false;
        ctrl.gestureCurrentTime = 0.0f;
        
        GameSound.Instance.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.Cheer2);
        ctrl.gameInputProcess.initSkipGesture();
        ctrl.m_touchHandler.m_isCutInput = true;
    }


    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl.gestureCurrentTime += Time.deltaTime;
        

        // Both checks are guarded by isGestureEnd, so neither runs after ProcessDecisionGameEnd
        // has been called.
        if(!isGestureEnd && ctrl.gestureCurrentTime < ctrl.gestureTime && ctrl.gestureCurrentTime > 0.5f )
        {
            ctrl.gameInputProcess.SkipGestureProcess();
        }

        if (!isGestureEnd && ctrl.gestureCurrentTime > ctrl.gestureTime)
        {
            ctrl.ProcessDecisionGameEnd();
            isGestureEnd = true;

            // Stop Sound
            GameSound.Instance.PlayEffectSoundExitVolum(GameSound.EFFECT_SOUND_TYPE.Cheer2);
        }
        
       
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl.m_touchHandler.m_isCutInput = false;
    }
}
