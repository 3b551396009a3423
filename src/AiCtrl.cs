using UnityEngine;

/// <summary>
/// The AI player: tosses and serves by itself after a short wait, and returns each ball at its
/// perfect time in the direction StrokeDirectionAi picks with its league's stats. Its paths are
/// mirrored, so a path's x is the negated world x.
/// </summary>
public class AiCtrl : PlayerCtrl {
	public float serveWaitTime = 1.0f;
	float currentWaitTime;

	void Awake () {
		MakeStateHeshKey();
	}

	public override void OnPlayReay()
	{
	}

	public override bool ServeReayUpdate()
	{
		currentWaitTime -= Time.deltaTime;
		if (currentWaitTime > 0.0f)
			return false;

		OnReceveTossBtn();
		return true;
	}

	public override void ReSetReadyServeStart()
	{
		currentWaitTime = serveWaitTime;
	}

	public override bool TossUpdate()
	{
		// Serves at the top of the toss.
		if (currentserveGoodTime < 0.01f)
		{
			OnReceveServeBtn();
			return false;
		}
		return true;
	}

	public override void ServeProcess()
	{
		Vector3 servstartposition = new Vector3(-gameObject.transform.position.x, serveHeight, GameController.servePositionZ);
		gamecontrl.ballaniCreater.CreateServeLine(servstartposition, BallAniCtrl.DIRCTION_TYPE.CENTER, false);
		gamecontrl.ballctrl.InsertSart(gamecontrl.ballaniCreater.crosspath, false);
		gamecontrl.OnChangeState(GameController.GameStageParmiterName.ServDecision);

		GameSound.Instance.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.HitRacket1);
	}

	public override bool ReadyAttackUpdate()
	{
		if (!gamecontrl.isPerfectStrokeTime())
			return true;

		// Concentration gives the success rate (50% to 90%), knowledge the level.
		AiCharStat stat = AiCharStatFactory.Instance.GetCurrentAiStat();
		currentAttackDir = strokedirectionAi.GetAiStrocke(50 + stat.concentrationlevel * 10,
		                                                  gamecontrl.ballaniCreater.crosspath.perfectStrokexpos.x, rightDirection.x,
		                                                  gamecontrl.userPlayer.transform.position.x, stat.knowledgeleve);
		DesicsionStroke();
		return false;
	}

	public override void AttackProcess()
	{
		OnApplyStrokePath();
		gamecontrl.OnChangeState(GameController.GameStageParmiterName.AttackDecision);

		GameSound.Instance.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.HitRacket2);
	}

	public override void OnApplyStrokePath()
	{
		Vector3 ballLastPosition = (Vector3)gamecontrl.ballaniCreater.crosspath.perfectStrokexpos;
		gamecontrl.ballaniCreater.CreateStrokeLine(ballLastPosition, currentAttackDir, currentAttackFower, false);
		lastSwingAttackFower = currentAttackFower;
		gamecontrl.ballctrl.InsertSart(gamecontrl.ballaniCreater.crosspath, false);
	}

	public override void ReSetReadyAttackStart()
	{
		currentAttackDir = BallAniCtrl.DIRCTION_TYPE.CENTER;
		currentAttackFower = BallAniCtrl.FOWER_TYPE.NORMAL;
	}

	public override void ReSetReadyTossStart()
	{
		currentAttackDir = BallAniCtrl.DIRCTION_TYPE.CENTER;
		currentAttackFower = BallAniCtrl.FOWER_TYPE.NORMAL;
	}

	public override void OnHitEffectPlay()
	{
	}

	public override void PlyaerClearSwingInput()
	{
	}

	public override bool IsMoveStrokeFeffecitve(float ballLastPosition)
	{
		return base.IsMoveStrokeFeffecitve(-ballLastPosition);
	}

	public override float CalculateMoveposition(float ballLastPosition)
	{
		return base.CalculateMoveposition(-ballLastPosition);
	}
}
