/*
 * While the observe stage is active, calls the GameController's ObserveUpdate every frame; entry
 * only caches the controller that the update uses.
 */
using UnityEngine;

public class HGameObserve : StateMachineBehaviour 
{
    GameController ctrl;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl = animator.gameObject.GetComponent<GameController>();
    }


    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ctrl.ObserveUpdate();
    }
}
