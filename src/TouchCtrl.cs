/*
 * Touch and mouse-drag input for the user's player. Per phase, the Init methods subscribe handlers
 * to the TouchEvent begin0 and move0 delegates; each handler unsubscribes itself once it has
 * acted, and ClearSwingInput detaches any swing handlers still pending. A swing counts when the
 * drag points upward and is longer than 200 units; its direction bucket comes from the cosine
 * against the x axis and is forwarded to UserCtrl along with a camera effect. SwingCheck offers
 * the same recognition by polling the mouse, and the per-frame polling overrides are empty.
 */
using UnityEngine;

public class TouchCtrl : GameInput {
	public UserCtrl user;
	TouchEvent touchprocess;
	private float firstx,firsty,lastx,lasty;
	private Vector2 delta;
	/// <summary>
	/// Upper bounds of the cosine buckets: the first bound the cosine falls below gives the
	/// direction index 0 to 4, e.g. a drag of (150, 200) has cosine 0.6, which first falls below
	/// 0.8, giving index 3. Because the drag must point up, the cosine stays below 1, so the last
	/// bound always matches.
	/// </summary>
	float[] DirectionFromDotValue = new float[]{ - 0.8f, - 0.2f,  0.2f,  0.8f,  1f};
	BallAniCtrl.DIRCTION_TYPE  inputCurrentDirectionType = BallAniCtrl.DIRCTION_TYPE.CENTER;

	public bool SwingCheck(ref BallAniCtrl.DIRCTION_TYPE directionType)
	{
		if (Input.GetMouseButtonDown (0))
		{   
			delta.x = 0;
			delta.y = 0;
			firstx = Input.mousePosition.x;
			firsty = Input.mousePosition.y;
		}
		
		// While the button is held, the drag is measured from the press position recorded above.
		if (Input.GetMouseButton (0))
		{
			lastx = Input.mousePosition.x;
			lasty = Input.mousePosition.y;
			delta.x = lastx - firstx;
			delta.y = lasty - firsty;
			
			if (delta.magnitude > 200 && delta.y > 0)
			{
				float valueDot = Vector2.Dot(new Vector2(1,0),delta.normalized);
				for(int i = 0; i < 5;++i)
				{
					if(valueDot <  DirectionFromDotValue[i])
					{
						directionType = (BallAniCtrl.DIRCTION_TYPE)i;

						gameObject.GetComponent<PlayerCtrl>().gamecontrl.cameracontroller.GetComponent<GameCameraController>().StartSwingCameraEffect(directionType);
						return true;
					}
				}
			}
		}

		return false;
	}

	void Awake()
	{
		user = gameObject.GetComponent<UserCtrl>();
		touchprocess = gameObject.GetComponent<TouchEvent>();
	}

	public override void initServeReady()
	{
		touchprocess.begin0 += Toss;
	}

	public override void InitServeInput ()
	{
		touchprocess.move0 += ServeMove;
	}

	public override void InitStrokeInput ()
	{
		touchprocess.move0 += StrokeMove;
	}

	public override void initSkipGesture ()
	{
		touchprocess.begin0 += SkipGesture;
	}

	public override void SkipGestureProcess ()
	{
	}

	public override void InitRePlay ()
	{
		ClearSwingInput ();
	}

	public override void SkipRePlay ()
	{
	}

	public override bool ServeReayInputProcess()
	{
		return false;
	}

	public override void ServeInputProcess()
	{

	}

	public override void StrokeInputProcess()
	{

	}
	
	public void Toss(string type, int id, float x ,float y, float dx ,float dy)
	{
		user.OnInputToss();
		// Unsubscribing makes the toss fire once per initServeReady.
		touchprocess.begin0 -=Toss;
	}

	public override void ClearSwingInput ()
	{
		// Removing a handler that is not subscribed leaves the delegate unchanged, so this is
		// valid in any phase.
		touchprocess.move0-=StrokeMove;
		touchprocess.move0-=ServeMove;
	}
	
	public void StrokeMove(string type, int id, float x ,float y, float dx ,float dy)
	{
		delta.x = dx;
		delta.y = dy;
		if (delta.magnitude > 200 && delta.y > 0)
		{
			float valueDot = Vector2.Dot(new Vector2(1,0),delta.normalized);
			for(int i = 0; i < 5;++i)
			{
				if(valueDot <  DirectionFromDotValue[i])
				{
					gameObject.GetComponent<PlayerCtrl>().gamecontrl.cameracontroller.GetComponent<GameCameraController>().StartSwingCameraEffect((BallAniCtrl.DIRCTION_TYPE)i);
					
					user.OnInputAttackDirection((BallAniCtrl.DIRCTION_TYPE)i);
					user.OnInputAuttoAttack( BallAniCtrl.FOWER_TYPE.PERFECT);
					touchprocess.move0 -= StrokeMove;
					break;
				}
			}
		}
	}

	public void ServeMove(string type, int id, float x ,float y, float dx ,float dy)
	{
		delta.x = dx;
		delta.y = dy;
		if (delta.magnitude > 200 && delta.y > 0)
		{
			float valueDot = Vector2.Dot(new Vector2(1,0),delta.normalized);
			for(int i = 0; i < 5;++i)
			{
				if(valueDot <  DirectionFromDotValue[i])
				{
					gameObject.GetComponent<PlayerCtrl>().gamecontrl.cameracontroller.GetComponent<GameCameraController>().StartSwingCameraEffect((BallAniCtrl.DIRCTION_TYPE)i);
					
					user.OnInputAttackDirection((BallAniCtrl.DIRCTION_TYPE)i);
					user.OnInputServe( BallAniCtrl.FOWER_TYPE.PERFECT);
					touchprocess.move0 -= ServeMove;
					break;
				}
			}
		}
	}

	public void SkipGesture(string type, int id, float x ,float y, float dx ,float dy)
	{
		user.gamecontrl.SkipGesutre();
		touchprocess.begin0 -= SkipGesture;
	}

	public void SkipRePlay(string type, int id, float x ,float y, float dx ,float dy)
	{
		user.gamecontrl.SkipRePlay();
		touchprocess.begin0 -= SkipRePlay;
	}
}
