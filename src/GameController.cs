using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the match through its Animator's states (the H*.cs behaviours): who serves and who hits
/// next, whether the path in play is a fault, who wins the point, and the timing of the user's
/// stroke on a rally clock that starts with each path.
/// </summary>
public class GameController : MonoBehaviour {
	public enum PLAYER_TYPE
	{
		USER,
		AI,
	}

	/// <summary>
	/// Member names are the Animator's trigger names.
	/// </summary>
	public enum GameStageParmiterName
	{
		StartGame,
		UserGameReady,
		ServDecision,
		Observe,
		AttackDecision,
		AgainPlay,
		NoToch,
		AttackFail,
		GoGesture,
		NextServe,
		GameEnd,
		RePlayGame,
	}

	/// <summary>
	/// Two kinds of fault, each with a camera spot per side in FailBallCameraSet; a ball not hit
	/// back is a TIMING_FAIL.
	/// </summary>
	public enum FAIL_BALL_TYPE
	{
		NET_FAIL,
		OUT_FAIL,
		TIMING_FAIL,
	}

	public BallAniCtrl ballaniCreater;
	public BallCtrl ballctrl;
	public GameCameraController cameracontroller;
	public GamePlayInfomationCtrl infoui;
	public PlayManagerController playmang;
	public BGNPCAnimCtrl bgChar;
	public GameInput gameInputProcess;
	public TouchEvent m_touchHandler;
	public PlayerCtrl userPlayer;
	public PlayerCtrl aiPlayer;

	public float currentReplayTime;
	public float replayTime = 3.0f;
	public float gestureCurrentTime;
	public float gestureTime = 3.0f;

	/// <summary>
	/// The stroke window, in seconds before and after the perfect time of the path in play.
	/// </summary>
	public float inputStartTime = 0.7f;
	public float inputLimitTime = 0.3f;
	public float strokeEffectTime = 0.7f;

	/// <summary>
	/// The side to hit next; it is also the side that fails when the ball is not returned.
	/// </summary>
	public PLAYER_TYPE attacker = PLAYER_TYPE.USER;
	public FAIL_BALL_TYPE failBallType = FAIL_BALL_TYPE.TIMING_FAIL;
	public PLAYER_TYPE failPlayer = PLAYER_TYPE.USER;

	/// <summary>
	/// The serve spot's depth, as in UserCtrl.ServeProcess.
	/// </summary>
	public static float servePositionZ = 18.5f;

	Animator statectrl;
	float rallyTime;
	bool isObserveStart;

	void Awake()
	{
		statectrl = gameObject.GetComponent<Animator>();
	}

	void Update()
	{
		rallyTime += Time.deltaTime;
	}

	public void OnChangeState(GameStageParmiterName trigernameType)
	{
		statectrl.SetTrigger(trigernameType.ToString());
	}

	public PlayerCtrl GetPlayer(PLAYER_TYPE type)
	{
		return type == PLAYER_TYPE.USER ? userPlayer : aiPlayer;
	}

	PLAYER_TYPE OtherSide(PLAYER_TYPE type)
	{
		return type == PLAYER_TYPE.USER ? PLAYER_TYPE.AI : PLAYER_TYPE.USER;
	}

	public void GameStartPlayerSetting()
	{
		playmang.GameMatchStartSetting();
		userPlayer.OnChangeState(PlayerCtrl.PlayerStageParmiterName.MovePlayposition);
		aiPlayer.OnChangeState(PlayerCtrl.PlayerStageParmiterName.MovePlayposition);
	}

	/// <summary>
	/// The side infoui's turn names serves: its toss is made at its serve spot and it goes there.
	/// </summary>
	public void SetPlayerServe()
	{
		attacker = infoui.playerTurn ? PLAYER_TYPE.USER : PLAYER_TYPE.AI;
		failBallType = FAIL_BALL_TYPE.TIMING_FAIL;
		PlayerCtrl server = GetPlayer(attacker);

		// The AI's paths are mirrored, so its world x is negated in its frame.
		float side = attacker == PLAYER_TYPE.USER ? 1f : -1f;
		Vector3 tossposition = new Vector3(server.servePositionobj.transform.position.x * side, PlayerCtrl.serveHeight, servePositionZ);
		ballaniCreater.CreateTossLine(tossposition);
		ballctrl.SetActive(true);

		server.OnChangeState(PlayerCtrl.PlayerStageParmiterName.GoServePosition);
	}

	/// <summary>
	/// The ball just hit is in play: the other side hits next, and the rally clock restarts.
	/// </summary>
	public void OnChangeAttacker()
	{
		GetPlayer(attacker).OnHitEffectPlay();
		attacker = OtherSide(attacker);
		isObserveStart = false;
		rallyTime = 0.0f;
	}

	public void ObserveUpdate()
	{
		if (isObserveStart)
			return;

		isObserveStart = true;
		GetPlayer(attacker).OnChangeState(PlayerCtrl.PlayerStageParmiterName.StartOffend);
	}

	/// <summary>
	/// Whether the path just made is a fault: a net hit; a serve that does not bounce first on its
	/// own half (z above 0 in the hitter's frame) and then on the other; a stroke that does not
	/// bounce first on the other half; a ball the other side cannot reach.
	/// </summary>
	public bool DecisionAttackFailed(bool serve)
	{
		BallSimulPathINfo path = ballaniCreater.crosspath;
		failBallType = FAIL_BALL_TYPE.OUT_FAIL;
		if (path.isNetCollision)
		{
			failBallType = FAIL_BALL_TYPE.NET_FAIL;
			return true;
		}

		int needHit = serve ? 2 : 1;
		if (path.tableHitframeInfos.Count < needHit || path.perfectStrokeTime <= 0.0f)
			return true;
		if (serve && path.realPath[path.tableHitframeInfos[0]].z < 0.0f)
			return true;
		if (path.realPath[path.tableHitframeInfos[needHit - 1]].z > 0.0f)
			return true;

		failBallType = FAIL_BALL_TYPE.TIMING_FAIL;
		return false;
	}

	public void DelayGoAttackFailed(float fDelay)
	{
		StartCoroutine(CO_DelayGoAttackFailed(fDelay));
	}

	IEnumerator CO_DelayGoAttackFailed(float fDelay)
	{
		yield return new WaitForSeconds(fDelay);

		OnChangeState(GameStageParmiterName.AttackFail);
	}

	/// <summary>
	/// The side that was to hit has failed: the other side gets the point, and both players stop
	/// for the replay.
	/// </summary>
	public void CaculPlayPointInFailProcess()
	{
		failPlayer = attacker;
		userPlayer.OnChangeState(PlayerCtrl.PlayerStageParmiterName.RePlayReady);
		aiPlayer.OnChangeState(PlayerCtrl.PlayerStageParmiterName.RePlayReady);

		if (failPlayer == PLAYER_TYPE.USER)
			infoui.OtherPlayerScoreAdd();
		else
			infoui.PlayerScoreAdd();
	}

	public void DecisionAttackFail()
	{
		GetPlayer(failPlayer).OnChangeState(PlayerCtrl.PlayerStageParmiterName.Lose);
		GetPlayer(OtherSide(failPlayer)).OnChangeState(PlayerCtrl.PlayerStageParmiterName.Win);
		cameracontroller.OnChangeState(GameCameraController.GameCameraParmiterName.GoGesture);
	}

	/// <summary>
	/// At the match's end a won match opens the next stage; otherwise the next serve follows.
	/// </summary>
	public void ProcessDecisionGameEnd()
	{
		if (infoui.playGamePointResult != GamePlayInfomationCtrl.POINT_PROCESS_RESULT.MATCH_END)
		{
			OnChangeState(GameStageParmiterName.NextServe);
			return;
		}

		if (infoui.playerNowSetScore > infoui.otherPlayerNowSetScore)
		{
			GameStepSystem step = GameStepSystem.Instance;
			step.GameEndStepUpate(Mathf.Max(step.possibleMaxGameStep, step.GetCurrentGameStep() + 1));
			step.PlayEnd();
		}
		OnChangeState(GameStageParmiterName.GameEnd);
		cameracontroller.OnChangeState(GameCameraController.GameCameraParmiterName.GoGameEnd);
	}

	public void SkipGesutre()
	{
		gestureCurrentTime = gestureTime;
	}

	public void SkipRePlay()
	{
		currentReplayTime = replayTime;
	}

	public void ClearInput()
	{
		userPlayer.PlyaerClearSwingInput();
		aiPlayer.PlyaerClearSwingInput();
	}

	public void RePlayGame()
	{
		OnChangeState(GameStageParmiterName.RePlayGame);
	}

	#region Timing
	public bool isUserInputStartTime()
	{
		return rallyTime >= ballaniCreater.crosspath.perfectStrokeTime - inputStartTime;
	}

	public bool isCheckInputLimitTime()
	{
		return rallyTime > ballaniCreater.crosspath.perfectStrokeTime + inputLimitTime;
	}

	public bool isPerfectStrokeTime()
	{
		return rallyTime >= ballaniCreater.crosspath.perfectStrokeTime;
	}

	public bool isUserStrockeEffectTime()
	{
		return rallyTime >= ballaniCreater.crosspath.perfectStrokeTime - strokeEffectTime;
	}

	public float UserStrokceEffectTime()
	{
		return strokeEffectTime;
	}

	/// <summary>
	/// ZERO outside the stroke window, PERFECT within perfectFrame path frames of the perfect time,
	/// else NORMAL.
	/// </summary>
	public BallAniCtrl.FOWER_TYPE CheckTimePoint(int perfectFrame)
	{
		float gap = rallyTime - ballaniCreater.crosspath.perfectStrokeTime;
		if (gap < -inputStartTime || gap > inputLimitTime)
			return BallAniCtrl.FOWER_TYPE.ZERO;
		if (Mathf.Abs(gap) <= perfectFrame * BallSimulPathCreater.realframeTime)
			return BallAniCtrl.FOWER_TYPE.PERFECT;
		return BallAniCtrl.FOWER_TYPE.NORMAL;
	}
	#endregion Timing
}
