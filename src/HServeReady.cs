/*
 * Serve wind-up. Entry finds the PlayerCtrl, clears isToss and resets serve readiness. Each frame
 * it then polls ServeReayUpdate until the first true result, after which polling stops for the
 * rest of the state.
 */
using UnityEngine;

public class HServeReady : StateMachineBehaviour {

    PlayerCtrl ctrl;
    float time;
    public bool isToss = false;



    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.transform.GetComponentInParent<PlayerCtrl>();
        isToss = false;
        ctrl.ReSetReadyServeStart();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!isToss)
        {
            isToss = ctrl.ServeReayUpdate();
        }
    }



    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
