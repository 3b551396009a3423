/*
 * Drives the ball along MegaShape splines for serves and rallies. Start picks one side's serve and
 * rally lines and derives timings. Update then acts by gameState: it holds the ball at the toss
 * point, runs the serve toss line, or in MatchStart and Play steps through the stroke line, the
 * shot line and, when missCheck is set, the out line. Each finished exchange calls
 * BallMoveLineChange, which flips turnA, draws a random stroke type, picks a stroke line whose
 * height matches the last shot and sends the timings to that side's character controller. lineTime
 * counts down every frame and is mirrored into PlayManagerController.ballHitTime.
 */
using UnityEngine;

public class BallMoveController : MonoBehaviour {
	private GameObject characterSideA;
	private GameObject characterSideB;
	private PinpongCharacterController chaCtrlA;
	private PinpongCharacterController chaCtrlB;

	public StrokeState strokeState;

	/// <summary>
	/// Read when a shot line ends: true sends the ball along lineOut before the next exchange is
	/// chosen.
	/// </summary>
	public bool missCheck;

	public bool turnA = true;
	private float speed = 1.0f;
	private int stayFrame = 10;
	private int hitFrame = 5;

	private int nowHeight;
	/// <summary>
	/// Seconds left in the current stroke-plus-shot flight; Update lowers it every frame in every
	/// state, so it can fall below zero before the next recomputation.
	/// </summary>
	public float lineTime;
	private float stayTime;
	private float hitTime;

	private float stayStartTime;

	public int motionCnt;
	private int eventCount;

	private float alpha;
	/// <summary>
	/// Taken from LineShapeInfo.lenth of lineNow; a larger value makes alpha climb faster, so the
	/// ball crosses the line in about 1 / (lenth × speedAdd) seconds.
	/// </summary>
	private float lineLenth = 1.0f;
	private float speedAdd = 1.2f;

	private MegaShape lineStroke;
	private MegaShape lineShot;
	private MegaShape lineOut;

	private MegaShape lineNow;

	private MegaShape serveLineToss;
	private MegaShape serveLineStroke;
	private MegaShape serveLineShot;
	private MegaShape serveLineOut;


	private int heightStroke;
	private int heightShot;

	private int nextHeight;
	private int nextStroke;
	public PlaySide ballLineInfo;
	private PlayManagerController playManager;

	public GameStatement gameState;

	void Update()
	{
		// In the serve states gameState is not refreshed from playManager; that copy happens only
		// in MatchStart and Play.
		if(gameState == GameStatement.PlayerServeWait){
			PlayerServeWaitTimePross();
		}
		if(gameState == GameStatement.PlayerServe){
			ServeBallMovePross();
			ServeLineTimePross();
		}

		lineTime -= Time.deltaTime;
		playManager.ballHitTime = lineTime;

		if(gameState == GameStatement.MatchStart || gameState == GameStatement.Play){
			BallMovmentLinePross();
		
			gameState = playManager.gameState;
		}
	}

	void Start () {
		characterSideA = GameObject.Find("CharacterSideA");
		characterSideB = GameObject.Find("CharacterSideB");
		chaCtrlA = characterSideA.GetComponentInChildren<PinpongCharacterController>();
		chaCtrlB = characterSideB.GetComponentInChildren<PinpongCharacterController>();

		// Side 1 with turnA true when starting in PlayerServeWait, otherwise side 0; the same
		// index also picks the line type and the line inside it.
		int sidenum = 0;
		turnA = false;

		if(gameState == GameStatement.PlayerServeWait){
			sidenum = 1;
			turnA = true;
		}
		serveLineToss = ballLineInfo.playSide[sidenum].serveLineList.serveToss[0];
		serveLineStroke = ballLineInfo.playSide[sidenum].serveLineList.serveStroke[0];
		serveLineShot = ballLineInfo.playSide[sidenum].serveLineList.serveShot[0];
		serveLineOut = ballLineInfo.playSide[sidenum].serveLineList.serveOut[0];

		lineStroke = ballLineInfo.playSide[sidenum].lineType[sidenum].lineStroke[sidenum];
		lineShot = ballLineInfo.playSide[sidenum].lineType[sidenum].lineShot[sidenum];
		lineOut = ballLineInfo.playSide[sidenum].lineType[sidenum].lineOut[sidenum];

		lineNow = lineStroke;
		lineLenth = lineNow.GetComponent<LineShapeInfo>().lenth;
		heightStroke= lineStroke.GetComponent<LineShapeInfo>().height;
		heightShot= lineShot.GetComponent<LineShapeInfo>().height;
	
		LineEndTimeCheck();

		// Frames at 30 per second become seconds: 10 gives about 0.333 s and 5 about 0.167 s, so
		// stayStartTime is 0.5 s.
		stayTime = TimeToFloatChange(stayFrame);
		hitTime = TimeToFloatChange(hitFrame);
		stayStartTime = stayTime + hitTime;

		GameObject playManagerObj = GameObject.Find("PlayManager");
		playManager = playManagerObj.GetComponent<PlayManagerController>();
	}

	public void GamePlayerServeWait(bool playerTurn){
		GameServeLineInfoUpdate(playerTurn);

		// Holds the ball at the toss shape's origin; PlayerServeWaitTimePross repeats this each
		// frame while in PlayerServeWait.
		transform.position = serveLineToss.transform.position;
	}
	public void GameOtherPlayerServeWait(bool playerTurn){
		GameServeLineInfoUpdate(playerTurn);

		transform.position = serveLineToss.transform.position;
	}

	private void GameServeLineInfoUpdate(bool playerTurn){
		int calNum = 0;
		if(playerTurn){
			calNum = 1;
		}
		if(!playerTurn){
			calNum = 0;
		}

		serveLineToss = ballLineInfo.playSide[calNum].serveLineList.serveToss[0];
		serveLineStroke = ballLineInfo.playSide[calNum].serveLineList.serveStroke[0];
		serveLineShot = ballLineInfo.playSide[calNum].serveLineList.serveShot[0];
		serveLineOut = ballLineInfo.playSide[calNum].serveLineList.serveOut[0];
	}

	public void GamePlayerServeToss(){
		lineNow = serveLineToss;
		lineLenth = lineNow.GetComponent<LineShapeInfo>().lenth;
	}
	public void GameOtherPlayerServeToss(){
		lineNow = serveLineToss;
		lineLenth = lineNow.GetComponent<LineShapeInfo>().lenth;
	}

	private void ServeLineTimePross(){
		float y = lineNow.GetComponent<LineShapeInfo>().lenth;
		lineTime = (1.0f / y) / speedAdd;
	}

	private void LineEndTimeCheck(){
		float x = lineStroke.GetComponent<LineShapeInfo>().lenth;
		float y = lineShot.GetComponent<LineShapeInfo>().lenth;
		// Crossing a line takes 1 / (lenth × speedAdd) seconds, so this sums stroke and shot:
		// lenths 2 and 4 with speedAdd 1.2 give (0.5 + 0.25) / 1.2 = 0.625 s.
		lineTime = ((1.0f / x) + (1.0f / y)) / speedAdd;
	}

	private void BallMoveLineChange(){
		playManager.ShotPointRandomSeclect(turnA);
		int sidenum = 0;
		if(turnA){
			turnA = false;
			sidenum = 0;
		}
		else if(!turnA){
			turnA = true;
			sidenum = 1;
		}

		int randomnum = 0;
		// Integer Random.Range excludes its upper bound: chapercent 0–40 leaves randomnum 0 (40
		// matches no test), 41–94 gives 1, and 95–99 gives 2 or 3.
		int chapercent = Random.Range(0, 100);
		if(chapercent < 40){
			randomnum = 0;
		}
		if(chapercent > 40 && chapercent < 95){
			randomnum = 1;
		}
		if(chapercent >= 95){
			randomnum = Random.Range(2, 4);
		}

		switch(randomnum){
			case 0:
				strokeState = StrokeState.StrokeMid;
				break;
			case 1:
				strokeState = StrokeState.StrokeHigh;
				break;
			case 2:
				strokeState = StrokeState.TossMid;
				break;
			case 3:
				strokeState = StrokeState.TossHigh;
				break;
			case 4:
				strokeState = StrokeState.MissLow;
				break;
			case 5:
				strokeState = StrokeState.MissMid;
				break;
		}

		int lineStrokeLength = ballLineInfo.playSide[sidenum].lineType[randomnum].lineStroke.Length;
		int heightShotCheck = heightShot;
		// Looks for a stroke line whose height equals the last shot's height; with several matches
		// the last one wins, and with none the previous lines and lineTime are kept.
		for(int i = 0 ; i < lineStrokeLength ; i ++){
			int heightLineStroke = ballLineInfo.playSide[sidenum].lineType[randomnum].lineStroke[i].GetComponent<LineShapeInfo>().height;
			if(heightShotCheck == heightLineStroke){
				lineStroke = ballLineInfo.playSide[sidenum].lineType[randomnum].lineStroke[i];
				int lineShotLength = ballLineInfo.playSide[sidenum].lineType[randomnum].lineShot.Length;
				// One index selects both the shot and the out line, so lineOut needs at least as
				// many entries as lineShot.
				int shotpencent = Random.Range(0, lineShotLength);
				lineShot = ballLineInfo.playSide[sidenum].lineType[randomnum].lineShot[shotpencent];
				lineOut = ballLineInfo.playSide[sidenum].lineType[randomnum].lineOut[shotpencent];

				LineEndTimeCheck();
			}
		}

		lineNow = lineStroke;
		lineLenth = lineNow.GetComponent<LineShapeInfo>().lenth;
		heightStroke= lineStroke.GetComponent<LineShapeInfo>().height;
		heightShot= lineShot.GetComponent<LineShapeInfo>().height;

		if(turnA){
			chaCtrlA.CharaterAnimnEvent(lineTime , stayTime , hitTime , heightShot);
		}
		if(!turnA){
			chaCtrlB.CharaterAnimnEvent(lineTime , stayTime , hitTime , heightShot);
		}
	}

	/// <summary>
	/// eventCount 0 follows lineStroke, 1 follows lineShot and 2 follows lineOut. The checks are
	/// separate ifs, so the frame that switches from 0 to 1 also runs the shot block and places the
	/// ball at lineShot's start.
	/// </summary>
	private void BallMovmentLinePross(){
		if(eventCount == 0){
			BallMovePross();

			if(alpha > 1.0f){
				alpha = 0.0f;
				eventCount = 1;
				lineNow = lineShot;
				lineLenth = lineNow.GetComponent<LineShapeInfo>().lenth;
			}
		}

		if(eventCount == 1){
			BallMovePross();

			if(alpha > 1.0f && !missCheck){
				alpha = 0.0f;
				eventCount = 0;
				BallMoveLineChange();
			}

			if(alpha > 1.0f && missCheck){
				alpha = 0.0f;
				eventCount = 2;
				lineNow = lineOut;
				lineLenth = lineNow.GetComponent<LineShapeInfo>().lenth;
			}
		}

		if(eventCount == 2){
			BallMovePross();

			if(alpha > 1.0f){
				alpha = 0.0f;
				eventCount = 0;
				BallMoveLineChange();
				lineNow = lineStroke;
				lineLenth = lineNow.GetComponent<LineShapeInfo>().lenth;
			}	
		}
	}

	public void PlayerServeTossEnter(bool playerTurn){
		ServeLineSideCheck(playerTurn);

		lineNow = serveLineToss;
		lineLenth = lineNow.GetComponent<LineShapeInfo>().lenth;
	}
	private void PlayerServeWaitTimePross(){
		transform.position = serveLineToss.transform.position;
	}
	private void ServeBallMovePross(){
		Vector3 splinepos = lineNow.transform.transform.TransformPoint(lineNow.InterpCurve3D(0 ,alpha , true));
		alpha += lineLenth * speedAdd * Time.deltaTime;
		gameObject.transform.position = splinepos;
	}
	private void ServeLineSideCheck(bool playerTurn){
		int calNum = 0;
		if(playerTurn){
			calNum = 1;
		}
		if(!playerTurn){
			calNum = 0;
		}

		serveLineToss = ballLineInfo.playSide[calNum].serveLineList.serveToss[0];
		serveLineStroke = ballLineInfo.playSide[calNum].serveLineList.serveStroke[0];
		serveLineShot = ballLineInfo.playSide[calNum].serveLineList.serveShot[0];
		serveLineOut = ballLineInfo.playSide[calNum].serveLineList.serveOut[0];
	}
	public void ServeInputEventReceiver(float hitAccuracy){
		if(hitAccuracy > 0.1f){
			Debug.Log("서브 성공!");
		}
	}



	private void BallMovePross(){
		// Samples the spline at the current alpha, converts the point from the shape's local space
		// to world space, then advances alpha; with lenth 2 and speedAdd 1.2 at 60 fps, alpha
		// grows by about 0.04 per frame.
		Vector3 splinepos = lineNow.transform.transform.TransformPoint(lineNow.InterpCurve3D(0 ,alpha , true));
		alpha += lineLenth * speedAdd * Time.deltaTime;
		gameObject.transform.position = splinepos;
	}
	private float TimeToFloatChange(float time){
		float returnFloat = time / 30;
		return returnFloat;
	}
}
