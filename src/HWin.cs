/*
 * On entering the winning state, sends the player's state machine toward its play position and
 * plays a cheer. When a GameInput is on the player's object, gesture skipping is reset on entry
 * and SkipGestureProcess runs each frame.
 */
using UnityEngine;

public class HWin : StateMachineBehaviour {

    PlayerCtrl ctrl;
    float currentTime;
    float nextTime = 0.9f;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.transform.GetComponentInParent<PlayerCtrl>();
        ctrl.OnChangeState(PlayerCtrl.PlayerStageParmiterName.MovePlayposition);

        GameSound.Instance.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.Cheer2);

        if(ctrl.GetComponent<GameInput>())
        {
            ctrl.GetComponent<GameInput>().initSkipGesture();
        }
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (ctrl.GetComponent<GameInput>())
        {
            ctrl.GetComponent<GameInput>().SkipGestureProcess();
        }
    }
}
