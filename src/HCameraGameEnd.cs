/*
 * Empty state behaviour for the camera's game-end state.
 */
using UnityEngine;

public class HCameraGameEnd : StateMachineBehaviour {

}
