/*
 * Plays the ball through path[0] to path[3] in order, advancing alpha by value1 × Time.deltaTime
 * times 1, 4, 0.5 and 4. With value1 at 10 these paths take about 0.1, 0.025, 0.2 and 0.025 s.
 * After each of the first three paths it calls rotateBallSpline.RotateAngleSeq.
 */
using UnityEngine;

public class BallTranslateCtrl : MonoBehaviour {
	public int pathNum;

	public MegaShape[] path;
	private bool splinePlay = true;

	public float alpha;
	
	public Vector3 cursorPos = Vector3.zero;
	public float value1 = 10f;

	public RotateBallSpline rotateBallSpline;

	void Update () {
		Vector3 fwd = transform.TransformVector(Vector3.forward) * 10;
		Debug.DrawRay(transform.position , fwd ,Color.green);

		// The path checks are separate ifs, so the frame that finishes one path also runs the next
		// path's block and places the ball at its start; path needs at least four entries.
		if(splinePlay){
			if(pathNum == 0){
				Vector3 splinepos = path[pathNum].transform.TransformPoint(path[pathNum].InterpCurve3D(0 ,alpha , true));
				alpha += value1 * Time.deltaTime;
				gameObject.transform.position = splinepos;
				if(alpha > 1f){
					alpha = 0f;
					pathNum = 1;
					rotateBallSpline.RotateAngleSeq();
				}
			}
			if(pathNum == 1){
				Debug.Log("스프라인: 1");
				Vector3 splinepos = path[pathNum].transform.TransformPoint(path[pathNum].InterpCurve3D(0 ,alpha , true));
				alpha += value1 * Time.deltaTime * 4f;
				gameObject.transform.position = splinepos;
				if(alpha > 1f){
					alpha = 0f;
					pathNum = 2;
					rotateBallSpline.RotateAngleSeq();
				}
			}
			if(pathNum == 2){
				Debug.Log("스프라인: 2");
				Vector3 splinepos = path[pathNum].transform.TransformPoint(path[pathNum].InterpCurve3D(0 ,alpha , true));
				alpha += value1 * Time.deltaTime * 0.5f;
				gameObject.transform.position = splinepos;
				if(alpha > 1f){
					alpha = 0f;
					pathNum = 3;
					rotateBallSpline.RotateAngleSeq();
				}
			}

			if(pathNum == 3){
				Vector3 splinepos = path[pathNum].transform.TransformPoint(path[pathNum].InterpCurve3D(0 ,alpha , true));
				alpha += value1 * Time.deltaTime * 4f;
				gameObject.transform.position = splinepos;
				// After the last path, movement stops at its end point.
				if(alpha > 1f){
					gameObject.transform.position = path[pathNum].transform.TransformPoint(path[pathNum].InterpCurve3D(0 ,1f , true));
					splinePlay = false;
				}
			}
		}
	}
}
