using UnityEngine;

public class HCameraCharGesture : StateMachineBehaviour {

    

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Camera cam = null;

        cam = animator.gameObject.GetComponent<Camera>() ;
        // Fixed camera pose for the gesture shot, set once on entry and not moved again here.
        cam.transform.position = new Vector3(33.11f, 13.3f   , 2.49f);
       

        Quaternion qr = new Quaternion();
        qr.eulerAngles = new Vector3(5.061484f , -126.778f , -2.1f);

        cam.transform.rotation = qr;


    }

}
