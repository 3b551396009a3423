/*
 * Runs the serve toss. Entry starts the ball on the toss path, passing false to InsertSart for an
 * AI player and true otherwise, and sets the player's countdown to the path's perfect stroke time.
 * Each frame the countdown drops, the timing mark is shown once near zero, and TossUpdate is
 * polled until it returns false.
 */
using UnityEngine;

public class HToss : StateMachineBehaviour
{
    PlayerCtrl ctrl;
    float checkTime;
    bool ismark;

    private bool isUdpate = true;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.transform.GetComponentInParent<PlayerCtrl>();
        Vector3 vpos = ctrl.servePositionobj.transform.position;
        vpos.x = ctrl.gameObject.transform.position.x;

        if (ctrl.plyerType == GameController.PLAYER_TYPE.AI)
        {
            ctrl.gamecontrl.ballctrl.InsertSart(ctrl.gamecontrl.ballaniCreater.tosspath, false);
        }
        else
        {
            
            ctrl.gamecontrl.ballctrl.InsertSart(ctrl.gamecontrl.ballaniCreater.tosspath, true);
        }
        
        checkTime = ctrl.gamecontrl.ballaniCreater.tosspath.perfectStrokeTime;
        ismark = false;
        isUdpate = true;
        
        ctrl.currentserveGoodTime = checkTime;
        ctrl.ReSetReadyTossStart();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        //idle에서 검출
        ctrl.currentserveGoodTime -= Time.deltaTime;

        // Example: with a perfect stroke time of 1.2 s, the mark appears on the first frame the
        // countdown falls below 0.01, about 1.19 s after entry.
        if(!ismark && ctrl.currentserveGoodTime < 0.01f)
        {
            ismark = true;
            if (ctrl.swingTimeMark)
            {
                ctrl.swingTimeMark.InputStrokeButtonCall(0.7f);
            }
        }

        if (isUdpate)
        {
            isUdpate = ctrl.TossUpdate();
        }
    }

    /// <summary>
    /// Swing input is cleared on exit so it does not carry into the next state.
    /// </summary>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl.PlyaerClearSwingInput();
    }
}
