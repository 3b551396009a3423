/*
 * Runs the failed-point replay. Entry scores the failure, starts a slow ball replay, sends the
 * camera to the fail view and blocks touch input. Each frame then advances the timer until
 * replayTime passes and the game moves to the gesture stage.
 */
using UnityEngine;

public class HAttackFail : StateMachineBehaviour 
{

    private GameController ctrl;
    private bool isUpdatePlayer;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.GetComponent<GameController>();
        ctrl.currentReplayTime = 0.0f;
        isUpdatePlayer = false;
        ctrl.CaculPlayPointInFailProcess();
        // With exactly two table hits, the replay starts from the second hit's recorded frame; any
        // other count replays from frame 0.
        if(ctrl.ballaniCreater.crosspath.tbCollisionCount == 2 )
        {
            ctrl.ballctrl.RePlaySlowly(3.0f ,  ctrl.ballaniCreater.crosspath.tableHitframeInfos[1] , 9.0f);
        }
        else
        {
            ctrl.ballctrl.RePlaySlowly(3.0f , 0, 9.0f);
        }

        ctrl.cameracontroller.OnChangeState(GameCameraController.GameCameraParmiterName.GoFailBall) ;
        
        
        ctrl.ClearInput();
        ctrl.m_touchHandler.m_isCutInput = true;
    }


    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl.currentReplayTime += Time.deltaTime;
        ctrl.ClearInput();

        // After half a second, SkipRePlay is called every frame until the stage change below.
        if(!isUpdatePlayer && ctrl.currentReplayTime > 0.5f)
        {
            ctrl.gameInputProcess.SkipRePlay();
        }

        // isUpdatePlayer makes the GoGesture change fire only once while the state stays active.
        if (ctrl.currentReplayTime > ctrl.replayTime && !isUpdatePlayer)
        {
            isUpdatePlayer = true;
            ctrl.OnChangeState(GameController.GameStageParmiterName.GoGesture);
        }
    }

    /// <summary>
    /// Touch input stays blocked for the whole replay and is restored only here.
    /// </summary>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl.m_touchHandler.m_isCutInput = false;
    }
}
