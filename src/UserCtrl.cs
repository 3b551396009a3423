/*
 * The human player's side of the PlayerCtrl contract: it arms TouchCtrl input at each phase and
 * turns the resulting callbacks into animation triggers, ball paths and game-state changes. For a
 * serve, OnInputToss fires StartToss and loads the serve timer, TossUpdate then polls serve input
 * and reports NoToch once the timer falls too low, and ServeProcess builds the serve path. For a
 * stroke, OnInputAuttoAttack grades the timing and picks a left, right or center animation, and
 * AttackProcess checks the side again before applying the stroke path.
 */
using System;
using UnityEngine;

public class UserCtrl : PlayerCtrl {

	GameInput touchprocess;
	// Use this for initialization
	void Awake () {
		// The user's rightDirection points to -x, which flips the LEFT and RIGHt results of
		// NowRightInputDirection.
		rightDirection = new Vector3(-1f,0f,0f);
		MakeStateHeshKey();
		// Only the TouchCtrl component serves as the input source; every phase call below goes to
		// it.
		touchprocess = gameObject.GetComponent<TouchCtrl>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void OnPlayReay( )
	{
		gamecontrl.OnChangeState(GameController.GameStageParmiterName.UserGameReady);
	}

	public override  bool ReadyAttackUpdate()
	{
		if(gamecontrl.isUserInputStartTime())
		{
			// Past the input limit the state becomes NoToch and false is returned instead of
			// polling.
			if(gamecontrl.isCheckInputLimitTime())
			{
				gamecontrl.OnChangeState(GameController.GameStageParmiterName.NoToch);
				return false;
			}
			touchprocess.StrokeInputProcess() ;
		}
		return true;
	}
	
	public override bool ServeReayUpdate()
	{
		return  touchprocess.ServeReayInputProcess();
	}
	
	public override void ReSetReadyServeStart() 
	{
		touchprocess.initServeReady();
	}

	public override bool TossUpdate()
	{
		// Serve input is polled only once currentserveGoodTime drops below 0.01.
		if(currentserveGoodTime < 0.01f)
		{
			touchprocess.ServeInputProcess() ;
			
			if( CheckNoTouchServe() )
			{
				gamecontrl.OnChangeState(GameController.GameStageParmiterName.NoToch);
				return false;
			}
		}

		return true;
	}



	public override void OnApplyStrokePath()
	{
		Vector3 ballLastPosition =  (Vector3)gamecontrl.ballaniCreater.crosspath.perfectStrokexpos;
		gamecontrl.ballaniCreater.CreateStrokeLine(ballLastPosition,currentAttackDir,currentAttackFower,true);
		lastSwingAttackFower = currentAttackFower;
		gamecontrl.ballctrl.InsertSart(gamecontrl.ballaniCreater.crosspath,true);
	}

	public override void ServeProcess()
	{
		if(CheckNoTouchServe())
		{
			gamecontrl.OnChangeState(GameController.GameStageParmiterName.NoToch);
			return;
		}

		Vector3 servstartposition = servePositionobj.transform.position;
		servstartposition.x = gameObject.transform.position.x;
		// The start point sits at the player's x, the shared serveHeight and
		// GameController.servePositionZ.
		servstartposition.y = serveHeight;
		servstartposition.z = GameController.servePositionZ;
		gamecontrl.ballaniCreater.CreateServeLine(servstartposition,currentAttackDir,true);
		gamecontrl.ballctrl.InsertSart(gamecontrl.ballaniCreater.crosspath ,true);
		gamecontrl.OnChangeState(GameController.GameStageParmiterName.ServDecision);


		GameSound.Instance.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.HitRacket1);
	}

	public override void AttackProcess()
	{
		// Random.Range(0,6) on ints yields 0 to 5, so shoutRandom is 1 to 6; only 1 and 2 pass,
		// playing Shout1 or Shout2, a one-in-three chance.
		int shoutRandom = 1 + UnityEngine.Random.Range(0,6);
		if(shoutRandom < 3)
		{
			GameSound.Instance.PlayEffectSound((GameSound.EFFECT_SOUND_TYPE)shoutRandom);
		}
		
		
		// The side is recomputed from current positions and must equal the side chosen in
		// DesicsionStroke; otherwise the swing misses with a Swing sound.
		if(NowRightInputDirection() == currentInputDirection)
		{
			OnApplyStrokePath();
			gamecontrl.OnChangeState(GameController.GameStageParmiterName.AttackDecision);
			GameSound.Instance.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.HitRacket2);
		}
		else
		{
			gamecontrl.OnChangeState(GameController.GameStageParmiterName.NoToch);
			GameSound.Instance.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.Swing);
		}
	}

	public void OnInputToss()
	{
		OnChangeState(PlayerStageParmiterName.StartToss);
		// The serve timer starts from the toss path's perfect stroke time.
		currentserveGoodTime = gamecontrl.ballaniCreater.tosspath.perfectStrokeTime;
	}

	public void OnInputAttackDirection(BallAniCtrl.DIRCTION_TYPE direction)
	{
		currentAttackDir = direction;
	}
	
	public void OnInputLeftAttack(BallAniCtrl.FOWER_TYPE fower)
	{
		currentInputDirection = AttackInputDirection.LEFT;
		OnChangeState(PlayerStageParmiterName.StrokeLeft);
		currentAttackFower = fower;
	}
	public void OnInputRightAttack(BallAniCtrl.FOWER_TYPE fower)
	{
		currentInputDirection = AttackInputDirection.RIGHt;
		OnChangeState(PlayerStageParmiterName.StrokeRight);
		currentAttackFower = fower;
	}

	public void OnInputCenterAttack(BallAniCtrl.FOWER_TYPE fower)
	{
		currentInputDirection = AttackInputDirection.CENTER;
		OnChangeState(PlayerStageParmiterName.StrokeCenter);
		currentAttackFower = fower;
	}

	
	public void OnInputAuttoAttack(BallAniCtrl.FOWER_TYPE fower)
	{
		// Power comes from gamecontrl.CheckTimePoint(3); ZERO is treated as no touch and skips the
		// stroke animation.
		currentAttackFower = gamecontrl.CheckTimePoint(3);

		if(currentAttackFower== BallAniCtrl.FOWER_TYPE.ZERO)
		{
			gamecontrl.OnChangeState(GameController.GameStageParmiterName.NoToch);
			return;
		}

		DesicsionStroke();
	}

	public void OnInputLeftServe(BallAniCtrl.FOWER_TYPE fower)
	{

	}

	public void OnInputServe(BallAniCtrl.FOWER_TYPE fower)
	{
		OnReceveServeBtn();
	}

	public bool CheckNoTouchServe()
	{
		// True only once the timer is at or below -0.55, e.g. -0.6 gives true and 0.5 gives false.
		if(currentserveGoodTime > -0.55f)
		{
			return false;
		}


		return true;
	}

	//---------------------interface
	public override void ReSetReadyAttackStart()
	{
		currentAttackDir = BallAniCtrl.DIRCTION_TYPE.CENTER;
		currentAttackFower = BallAniCtrl.FOWER_TYPE.NORMAL;
		touchprocess.InitStrokeInput ();
	}
	
	public override void ReSetReadyTossStart()
	{
		currentAttackDir = BallAniCtrl.DIRCTION_TYPE.CENTER;
		currentAttackFower = BallAniCtrl.FOWER_TYPE.NORMAL;

		touchprocess.InitServeInput();
	}

	public override void OnHitEffectPlay()
	{
		swingTimeMark.PlayEffect(currentAttackFower);
	}

	public override void PlyaerClearSwingInput()
	{
		touchprocess.ClearSwingInput();
	}	
}
