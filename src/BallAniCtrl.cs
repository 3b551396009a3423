using UnityEngine;

/// <summary>
/// Makes the ball's paths through BallSimulPathCreater: the toss at the serve spot, the serve and
/// the strokes. A path is made in the hitter's frame, the hitter at +z playing toward -z (seen so,
/// the hitter's right is -x); BallCtrl mirrors x and z when the AI's ball plays.
/// </summary>
public class BallAniCtrl : MonoBehaviour {
	/// <summary>
	/// From a leftward to a rightward swing; TouchCtrl and StrokeDirectionAi use the values 0 to 4.
	/// </summary>
	public enum DIRCTION_TYPE
	{
		LEFT_2,
		LEFT_1,
		CENTER,
		RIGHT_1,
		RIGHT_2,
	}

	/// <summary>
	/// ZERO is a missed timing. The value indexes SwingTimingMark.HitEffect.
	/// </summary>
	public enum FOWER_TYPE
	{
		ZERO,
		NORMAL,
		PERFECT,
	}

	public BallSimulPathINfo crosspath = new BallSimulPathINfo();
	public BallSimulPathINfo tosspath = new BallSimulPathINfo();

	/// <summary>
	/// Sideways offset of each direction at the far end, as in StrokeDirectionAi: the ball ends at
	/// the mirrored x of the stroke plus this offset, in the other side's frame.
	/// </summary>
	readonly float[] directionGap = new float[]{ -15f, -7f, 0f, 7f, 15f };

	// The simulation's mass, gravity and drag, as BallSimulPathCreater uses them.
	readonly float mess = 1.5f;
	readonly float graivt = -90.8f;
	readonly float airfriction = 0.5f;

	public float tossSpeed = 24f;
	public float serveSpeed = 30f;
	public float strokeSpeed = 40f;
	public float perfectSpeedRate = 1.25f;

	BallSimulPathCreater simulCreater;
	BallCollisionChecker collisionChecker;

	void Awake()
	{
		simulCreater = gameObject.GetComponent<BallSimulPathCreater>();
		collisionChecker = gameObject.GetComponent<BallCollisionChecker>();
	}

	/// <summary>
	/// The ball thrown straight up from start; its perfect time is the top of the toss.
	/// </summary>
	public void CreateTossLine(Vector3 start)
	{
		tosspath = new BallSimulPathINfo();
		tosspath.isServe = true;
		MakeLine(start, new Vector3(0f, tossSpeed, 0f), tosspath);

		int top = 0;
		while (top + 1 < BallSimulPathCreater.aniframe && tosspath.realPath[top + 1].y > tosspath.realPath[top].y)
			top++;
		tosspath.perfectStrokeTime = top * BallSimulPathCreater.realframeTime;
	}

	/// <summary>
	/// The serve is aimed to bounce in the middle of the hitter's own half and go on over the net.
	/// </summary>
	public void CreateServeLine(Vector3 start, DIRCTION_TYPE direction, bool isUser)
	{
		crosspath = NewPath(FOWER_TYPE.NORMAL, isUser);
		crosspath.isServe = true;
		Aim(start, direction, TableHalfLength() * 0.5f, serveSpeed, crosspath);
	}

	/// <summary>
	/// A stroke is aimed to bounce on the other half: a perfect one faster and deeper.
	/// </summary>
	public void CreateStrokeLine(Vector3 start, DIRCTION_TYPE direction, FOWER_TYPE power, bool isUser)
	{
		crosspath = NewPath(power, isUser);
		if (power == FOWER_TYPE.PERFECT)
			Aim(start, direction, -TableHalfLength() * 0.55f, strokeSpeed * perfectSpeedRate, crosspath);
		else
			Aim(start, direction, -TableHalfLength() * 0.4f, strokeSpeed, crosspath);
	}

	BallSimulPathINfo NewPath(FOWER_TYPE power, bool isUser)
	{
		BallSimulPathINfo path = new BallSimulPathINfo();
		path.fowerType = power;
		path.isMyBall = isUser;
		return path;
	}

	float TableHalfLength()
	{
		return collisionChecker.TableMaxPoint.transform.position.z;
	}

	/// <summary>
	/// Flies along the line toward the direction's point at the far end (x less the offset, at the
	/// other side's serve spot) and down onto the table at bounceZ, with the given speed along the
	/// ground.
	/// </summary>
	void Aim(Vector3 start, DIRCTION_TYPE direction, float bounceZ, float speed, BallSimulPathINfo path)
	{
		Vector3 end = new Vector3(start.x - directionGap[(int)direction], 0f, -GameController.servePositionZ);
		Vector3 flat = new Vector3(end.x - start.x, 0f, end.z - start.z);
		float distance = flat.magnitude * (start.z - bounceZ) / (start.z - end.z);
		float time = distance / speed;

		// Drag slows the ball by airfriction / mess per second: reach the distance and the table's
		// height in that time all the same.
		float k = airfriction / mess;
		float g = -graivt / mess;
		float reach = (1f - (float)System.Math.Exp(-k * time)) / k;
		Vector3 velocity = flat.normalized * (distance / reach);
		float tableheight = collisionChecker.TableMinPoint.transform.position.y;
		velocity.y = (tableheight - start.y + g / k * time) / reach - g / k;
		MakeLine(start, velocity, path);
	}

	/// <summary>
	/// BallSimulPathCreater applies the force for one step: the velocity is (force + gravity) / mass
	/// times the step.
	/// </summary>
	void MakeLine(Vector3 start, Vector3 velocity, BallSimulPathINfo path)
	{
		Vector3 force = velocity * (mess / BallSimulPathCreater.aniframeTime) - new Vector3(0f, graivt, 0f);
		simulCreater.MakeSimulLine(start, force.normalized, force.magnitude, path);
	}
}
