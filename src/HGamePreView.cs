/*
 * Drives the preview before play. Entry starts the play manager's demo, sends the camera to its
 * intro and starts the gallery background music. Each frame it updates the on-screen target; any
 * key moves the game to StartGame and seats the background NPC. Leaving the state sets music
 * volume to 0.2.
 */
using UnityEngine;

public class HGamePreView : StateMachineBehaviour {

    private GameController controller;
    public float previewTime = 3.0f;
    float currentTime;
    
    
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        controller = animator.gameObject.GetComponent<GameController>();
        controller.playmang.GameStart();
        currentTime = 0;
        controller.cameracontroller.OnChangeState(GameCameraController.GameCameraParmiterName.GoIntro);

        // Sound - Gallery BG
        GameSound.Instance.PlayBgSound(GameSound.BG_SOUND_TYPE.GalleryBG);
    }

    
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        controller.playmang.UITargetPlayProcess();
        currentTime += Time.deltaTime;
        if (currentTime > 3.0f)
        {
            // 시간 끝난
            currentTime = 0.0f;

            int ani = Random.Range(0, 2);
        }

        // 누르면 인게임 전으로 여
        if (Input.anyKey)
        {
            // Input.anyKey stays true while a key is held, so this call repeats every frame until
            // the stage actually changes.
            controller.OnChangeState(GameController.GameStageParmiterName.StartGame);
            
            // NPC SitDown
            if(controller.bgChar)
            {
                controller.bgChar.SetNPCAnimationEnd();
            }
            
        }
    }
    
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    { 
        DigitalRuby.SoundManagerNamespace.SoundManager.MusicVolume = 0.2f;
    }
}
