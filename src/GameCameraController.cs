using UnityEngine;

/// <summary>
/// The main camera, on its own Animator's states: the intro, the ready shot, following the user,
/// the failed ball, the gestures and the game's end.
/// </summary>
public class GameCameraController : MonoBehaviour {
	/// <summary>
	/// Member names are the Animator's trigger names.
	/// </summary>
	public enum GameCameraParmiterName
	{
		GoIntro,
		GoReady,
		GoFollowUser,
		GoFailBall,
		GoGesture,
		GoGameEnd,
	}

	public GameController gamecontrl;
	public FailBallCameraSet failBallCameraSet;
	public Transform lookTarget;
	public float followVelocity = 20f;

	Transform followPoint;
	Animator statectrl;
	float swingAngle;

	void Awake()
	{
		statectrl = gameObject.GetComponent<Animator>();
	}

	void Start()
	{
		// The point the camera keeps to, behind the user; it moves with the user.
		followPoint = GameObject.Find("PlayerCameraFallowPoint").transform;
	}

	public void OnChangeState(GameCameraParmiterName trigernameType)
	{
		statectrl.SetTrigger(trigernameType.ToString());
	}

	/// <summary>
	/// The ready shot: from the follow point, looking at the table.
	/// </summary>
	public void SetCameraEffect()
	{
		gameObject.transform.position = followPoint.position;
		gameObject.transform.LookAt(lookTarget.position);
	}

	public void SetPlayerCamera()
	{
		swingAngle = 0f;
		SetCameraEffect();
	}

	public void UserFollow()
	{
		gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, followPoint.position, followVelocity * Time.deltaTime);
		gameObject.transform.LookAt(lookTarget.position);

		// A swing turns the view a little toward its side, easing back.
		if (swingAngle != 0f)
		{
			gameObject.transform.Rotate(new Vector3(0f, swingAngle, 0f), Space.Self);
			swingAngle = Mathf.MoveTowards(swingAngle, 0f, 10f * Time.deltaTime);
		}
	}

	/// <summary>
	/// The spot for the fault's kind and side, looking at the ball; a ball not hit back keeps the
	/// view.
	/// </summary>
	public void SetFailBallCamera()
	{
		if (gamecontrl.failBallType == GameController.FAIL_BALL_TYPE.TIMING_FAIL)
			return;

		gameObject.transform.position = failBallCameraSet.GetFailBallCameraPos(gamecontrl.failBallType, (int)gamecontrl.failPlayer);
		gameObject.transform.LookAt(gamecontrl.ballctrl.gameObject.transform.position);
	}

	public void StartSwingCameraEffect(BallAniCtrl.DIRCTION_TYPE direction)
	{
		swingAngle = ((int)direction - (int)BallAniCtrl.DIRCTION_TYPE.CENTER) * 2f;
	}
}
