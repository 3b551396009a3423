/*
 * Restarts every tween on an object's direct children with one shared duration and then shows the
 * object. The timing mark plays itself on Awake and again on each stroke input, and hit effects
 * reuse the same routine.
 */
using UnityEngine;

public class SwingTimingMark : MonoBehaviour {
	private float playTime = 1f;
	public GameObject[] HitEffect = new GameObject[5];

	public SwingTimingMark() {
	}

	void Awake() {
		StartAniMation(gameObject);
	}

	void Start () {
	
	}

	public void InputStrokeButtonCall(float tplayTime) {
		// The duration is stored before replaying, so it also applies to later hit effects.
		playTime = tplayTime;
		StartAniMation(gameObject);
	}

	private void StartAniMation(GameObject obj) {
		for(int i=0;i<obj.transform.GetChildCount();i++){
			GameObject child = obj.transform.GetChild(i).gameObject;
			var tween = child.GetComponents<UITweener>();
			if (tween.Length>0) {
				for(int j=0;j<tween.Length;j++) {
					tween[j].duration = playTime;
					tween[j].ResetToBeginning();
					tween[j].PlayForward();
				}
			}
		}
		obj.SetActive( true );
	}

	public void EndAnimation( GameObject obj ) {
		obj.SetActive( false );
	}

	public void PlayEffect(BallAniCtrl.FOWER_TYPE fowerType) {
		// The power type's integer value is used as the array index, so it must fall within
		// HitEffect.
		StartAniMation( HitEffect[(int)fowerType] );
	}
}
