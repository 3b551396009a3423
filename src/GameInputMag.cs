/*
 * Mouse and keyboard input for the user's player: per phase it either installs a UserCtrl callback
 * on the MouseMoveProcess swing detector or polls Unity input each frame and forwards the result
 * to UserCtrl. Escape requests the toss, a detected swing sets the attack direction and then
 * serves or strikes with PERFECT power, and a left-button release skips a gesture or replay. It
 * also switches which of two controller UI objects is shown and remembers that choice.
 */
using UnityEngine;

public class GameInputMag : GameInput {
	public enum HD_CONTROL_TYPE
	{
		AURORA = 0,
		OBAR ,
		MAX
	};
	
	public UserCtrl user;
	public MouseMoveProcess swinginput;

	public ControllerUITestCtrl[] ctrls = new ControllerUITestCtrl[2];
	private HD_CONTROL_TYPE currentCtrType = HD_CONTROL_TYPE.OBAR;
	public UIButton[] btns = new UIButton[2];

	public HD_CONTROL_TYPE HdCtrlType{get { return currentCtrType; }}
	/// <summary>
	/// Indexes ctrls by the enum value, so AURORA maps to ctrls[0] and OBAR to ctrls[1], matching
	/// the SetActive pairs in the two switch methods.
	/// </summary>
	public ControllerUITestCtrl HdCtrl{	get{return ctrls[(int)currentCtrType];}}

	public void OnChangeOBar()
	{
		ctrls[0].gameObject.SetActive(false);
		ctrls[1].gameObject.SetActive(true);
		currentCtrType = HD_CONTROL_TYPE.OBAR;
	}


	public void OnChangeAuror()
	{
		ctrls[0].gameObject.SetActive(true);
		ctrls[1].gameObject.SetActive(false);
		currentCtrType = HD_CONTROL_TYPE.AURORA;
	}

	// Use this for initialization
	void Awake () {
		// Both components are looked up on this same object, and both controller objects and
		// buttons start hidden even though currentCtrType defaults to OBAR.
		user = gameObject.GetComponent<UserCtrl>();
		swinginput = gameObject.GetComponent<MouseMoveProcess>();
		ctrls[0].gameObject.SetActive(false);
		ctrls[1].gameObject.SetActive(false);
		btns[0].gameObject.SetActive(false);
		btns[1].gameObject.SetActive(false);
	}

	public override bool ServeReayInputProcess ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			user.OnInputToss();
			return true;
		}
		return false;
	}


	public override void initServeReady()
	{
	}

	public override void InitServeInput ()
	{
		// The callback is assigned, not added, so installing stroke input later replaces the serve
		// handler.
		swinginput.simpleSwingEvent = user.OnInputServe;
		gameObject.GetComponent<GameInputMag>().swinginput.ReSetCheck();
	}

	public override void InitStrokeInput ()
	{
		swinginput.simpleSwingEvent = user.OnInputAuttoAttack;
		gameObject.GetComponent<GameInputMag>().swinginput.ReSetCheck();
	}



	public override void ServeInputProcess()
	{
		BallAniCtrl.DIRCTION_TYPE newDireciton =  BallAniCtrl.DIRCTION_TYPE.CENTER;
		if(swinginput.SwingCheck(ref newDireciton))
		{
			user.OnInputAttackDirection(newDireciton);
			user.OnInputServe(BallAniCtrl.FOWER_TYPE.PERFECT);
		}
	}

	public override void initSkipGesture ()
	{
	}

	public override void SkipGestureProcess ()
	{
		if(Input.GetMouseButtonUp(0))
		{
			user.gamecontrl.SkipGesutre();
		}
	}

	public override void InitRePlay ()
	{
	}

	public override void SkipRePlay ()
	{
		if(Input.GetMouseButtonUp(0))
		{
			user.gamecontrl.SkipRePlay();
		}
	}



	public override void StrokeInputProcess()
	{
		BallAniCtrl.DIRCTION_TYPE newDireciton =  BallAniCtrl.DIRCTION_TYPE.CENTER;
		if(swinginput.SwingCheck(ref newDireciton))
		{
			user.OnInputAttackDirection(newDireciton);
			user.OnInputAuttoAttack(BallAniCtrl.FOWER_TYPE.PERFECT);
		}
	}

	public override void ClearSwingInput ()
	{
	}
}
