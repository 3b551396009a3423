/*
 * Walks the player to the serve marker. Each frame it reads the marker's x, plays the floor-move
 * sound and steps the player with AutoNormalMove. When that call reports arrival, the player state
 * switches to OnInServeposition.
 */
using UnityEngine;

public class HGoServPosition : StateMachineBehaviour {

    PlayerCtrl ctrl;


	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.transform.GetComponentInParent<PlayerCtrl>();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        float spos = ctrl.servePositionobj.transform.position.x ;

        // Sound - Move_Floor1
        GameSound.Instance.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.MoveFloor1);

        if (ctrl.AutoNormalMove(spos))
        {
            ctrl.OnChangeState(PlayerCtrl.PlayerStageParmiterName.OnInServeposition) ;
        }
    }
}
