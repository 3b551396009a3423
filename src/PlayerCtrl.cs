/*
 * Shared player logic: it maps PlayerStageParmiterName values to Animator trigger hashes and fires
 * them, decides whether the ball's stroke point lies to the player's left, right or center, and
 * moves the player toward targets at fixed speeds each frame. Subclasses supply the serve, toss
 * and attack phases through the abstract methods. MakeStateHeshKey must run before any
 * OnChangeState call, since it fills the hash table and finds the Animator.
 */
using UnityEngine;

public abstract class PlayerCtrl : MonoBehaviour {

	public enum AttackInputDirection
	{
		LEFT  = 0,
		RIGHt,
		CENTER,
		MAX
	};

	public enum PlayerStageParmiterName
	{		
		MovePlayposition = 0  ,
		SMServe				  ,
		StartToss             ,
		StartServe            ,
		OnInServeposition     ,
		FailToss              ,
		StartOffend      ,
		Lose              ,
		Win              ,
		InStartPosition     ,
		StrokeLeft,
		StrokeRight,
		StrokeCenter,
		GoServePosition,
		RePlayReady,
		Max
	}

	public StrokeDirectionAi strokedirectionAi;
	public SwingTimingMark swingTimeMark;
	public float currentserveGoodTime = 0.5f;


	protected BallAniCtrl.DIRCTION_TYPE currentAttackDir = BallAniCtrl.DIRCTION_TYPE.CENTER;
	protected BallAniCtrl.FOWER_TYPE currentAttackFower = BallAniCtrl.FOWER_TYPE.NORMAL;
	protected AttackInputDirection currentInputDirection = AttackInputDirection.CENTER;
	public BallAniCtrl.FOWER_TYPE lastSwingAttackFower = BallAniCtrl.FOWER_TYPE.NORMAL;
	public GameObject servePositionobj;
	protected Animator statectrl;

	private int[] StateHeshKey = new int[(int)PlayerStageParmiterName.Max];
	private float WorkingVelocity = 10f;
	public float AttackMoveVelocity = 10f;

	/// <summary>
	/// Static, so these ranges are shared by every player instance.
	/// </summary>
	public static float StrokeEffecitveRange = 3f;
	public static float StrokeCenterAniEffecitveRange = 0.5f;

	public InputServeButtonCtrl uiTimingBtn;
	public GameController gamecontrl;
	private bool isTouch = true;
	private bool isMove = true;
	public static float serveHeight = 10f;
	public Vector3 rightDirection = new Vector3(1f,0f,0f);
	public GameController.PLAYER_TYPE plyerType = GameController.PLAYER_TYPE.AI;
	

	protected void MakeStateHeshKey()
	{
		// Each trigger hash comes from the enum member's name, so those names must match the
		// Animator's trigger parameters exactly, and the array slot equals the enum value.
		for(int i = 0; i < (int)PlayerStageParmiterName.Max; ++i)
		{
		    string name = ((PlayerStageParmiterName)i).ToString();
			StateHeshKey[i] = Animator.StringToHash(name);
		}

		statectrl = gameObject.GetComponentInChildren<Animator>();
		uiTimingBtn.gameObject.GetComponent<UIPanel>().alpha = 0;
	}

	public void OnChangeState( PlayerStageParmiterName trigernameType)
	{
		int index = (int)trigernameType;
		statectrl.SetTrigger(StateHeshKey[index]);
	}

	public void DesicsionStroke()
	{
		currentInputDirection =  NowRightInputDirection();
		switch (currentInputDirection)
		{
			case AttackInputDirection.CENTER:
				OnChangeState(PlayerStageParmiterName.StrokeCenter);
				break;
			case AttackInputDirection.LEFT:
				OnChangeState(PlayerStageParmiterName.StrokeLeft);
				break;
			case AttackInputDirection.RIGHt:
				OnChangeState(PlayerStageParmiterName.StrokeRight);
				break;
		}
	}

	public AttackInputDirection NowRightInputDirection()
	{
		// The stroke point's x is negated before the player's offset from it is taken.
		float ballLastPosition =  -gamecontrl.ballaniCreater.crosspath.perfectStrokexpos.x;
		float x = gameObject.transform.position.x - ballLastPosition;
		float floatabs = x;
		if (floatabs < 0 )
		{
			floatabs *= -1;
		}
		
		// Offsets within 0.5 either way are CENTER; otherwise the sign against rightDirection.x
		// decides, e.g. with UserCtrl's rightDirection.x of -1, a player at x 2 and stroke point x
		// 0 gives offset 2 and product -2, so RIGHt.
		if(floatabs <= StrokeCenterAniEffecitveRange)
		{
			return AttackInputDirection.CENTER;
		}

		if(x * rightDirection.x > 0)
		{
				return AttackInputDirection.LEFT;
		}
		return AttackInputDirection.RIGHt;
	}

	public virtual 	bool IsMoveStrokeFeffecitve(float ballLastPosition)
	{
		float x = gameObject.transform.position.x - ballLastPosition;
		if (x < 0 )
		{
			x *= -1;
		}

		// The 0.01 slack lets a player parked exactly StrokeEffecitveRange away, as
		// CalculateMoveposition places it, still count despite float rounding.
		if(x < StrokeEffecitveRange+0.01f)
		{
			return true;
		}
		return false;
	}

	public virtual float CalculateMoveposition(float ballLastPosition)
	{
		// Returns a spot StrokeEffecitveRange from the ball on the side the player already stands,
		// e.g. player x 5 and ball 1 gives 4.
		float x = gameObject.transform.position.x - ballLastPosition;

		if(x < 0)
		{
			return ballLastPosition = ballLastPosition- StrokeEffecitveRange; 
		}

		return ballLastPosition = ballLastPosition+ StrokeEffecitveRange;

	}
	
	public bool AutoNormalMove(float xmove)
	{
		// MoveTowards never overshoots, so repeated per-frame calls end exactly on xmove and this
		// exact comparison then returns true.
		if(xmove ==  gameObject.transform.position.x)
		{
			return true;
		}

		float newx = Mathf.MoveTowards(gameObject.transform.position.x,xmove,AttackMoveVelocity*Time.deltaTime);
		gameObject.transform.position = new Vector3(newx, gameObject.transform.position.y,gameObject.transform.position.z);
		return false;
	}
	
	public bool AutoNormalMove(Vector3 newPosxy)
	{  
		// Height is pinned to the current y so only x and z change, at the private WorkingVelocity
		// rather than AttackMoveVelocity.
		newPosxy.y = gameObject.transform.position.y;
		if(gameObject.transform.position ==  newPosxy)
		{
			return true;
		}
		
		gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position,newPosxy,WorkingVelocity*Time.deltaTime);
		return false;
	}

	public abstract void AttackProcess();

	public abstract bool ServeReayUpdate();

	public abstract bool TossUpdate();

	public abstract 	void ServeProcess();

	public abstract void OnPlayReay();

	public abstract bool ReadyAttackUpdate();

	public	abstract void OnApplyStrokePath();
		
	public abstract void ReSetReadyAttackStart();

	public abstract void ReSetReadyTossStart();

	public abstract void  ReSetReadyServeStart();

	public abstract void OnHitEffectPlay();

	public abstract void PlyaerClearSwingInput();
		// Update is called once per frame

	void Update () 
	{	
	}



	public void OnReceveTossBtn()
	{
		OnChangeState(PlayerStageParmiterName.StartToss);
	}

	public void OnReceveServeBtn()
	{
		OnChangeState(PlayerStageParmiterName.StartServe);
	}
}
