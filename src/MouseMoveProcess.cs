using UnityEngine;

/// <summary>
/// Mouse swipe input: an upward drag of over 200 pixels is a swing, its angle giving the direction
/// as in TouchCtrl. Each press gives at most one swing.
/// </summary>
public class MouseMoveProcess : MonoBehaviour {
	public delegate void SimpleSwingEvent(BallAniCtrl.FOWER_TYPE fower);

	/// <summary>
	/// Called with each swing found, when set.
	/// </summary>
	public SimpleSwingEvent simpleSwingEvent;

	private float firstx, firsty;
	private bool isCheck = false;
	float[] DirectionFromDotValue = new float[]{ - 0.8f, - 0.2f,  0.2f,  0.8f,  1f};

	public bool SwingCheck(ref BallAniCtrl.DIRCTION_TYPE directionType)
	{
		if (Input.GetMouseButtonDown (0))
		{
			firstx = Input.mousePosition.x;
			firsty = Input.mousePosition.y;
			isCheck = true;
		}

		if (isCheck && Input.GetMouseButton (0))
		{
			Vector2 delta = new Vector2(Input.mousePosition.x - firstx, Input.mousePosition.y - firsty);
			if (delta.magnitude > 200 && delta.y > 0)
			{
				float valueDot = Vector2.Dot(new Vector2(1,0),delta.normalized);
				for(int i = 0; i < 5;++i)
				{
					if(valueDot <  DirectionFromDotValue[i])
					{
						directionType = (BallAniCtrl.DIRCTION_TYPE)i;
						isCheck = false;
						if (simpleSwingEvent != null)
							simpleSwingEvent(BallAniCtrl.FOWER_TYPE.PERFECT);
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Forgets a swipe under way, so only a new press can swing.
	/// </summary>
	public void ReSetCheck()
	{
		isCheck = false;
	}
}
