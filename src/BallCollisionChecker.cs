/*
 * Tests a ball position against the floor, the table rectangle set by two corner objects, and (for
 * simulated positions only) the net plane. Each call returns one CollisionType. The floor is
 * checked first, so a ball below y 0 reports FLOOR even when it is over the table. On a table hit
 * the position is reflected off the table height for the rest of the step. The caller must reverse
 * its own velocity, because vellocity arrives by value. The ref flags report a ball outside the
 * table's z range and a ball that has been over the table.
 */
using UnityEngine;

public class BallCollisionChecker : MonoBehaviour {
    public delegate void OnCollision(Vector3 collisionPoint);
    /// <summary>
    /// Each kind has its own bit, so a mask test for one kind is true for that kind alone.
    /// </summary>
    [System.Flags]
	public enum CollisionType
	{
		NONE=0x00,
		TABLE= 0x01,
		FLOOR= 0x02,
		NET= 0x04,
	}

	public float netFriction = 0.1f;
	public GameObject TableMaxPoint;
    public GameObject TableMinPoint;
	readonly float floorvalue=0.0f;
	public int tableCollisioncount;

	/// <summary>
	/// Height of the net top above the table surface.
	/// </summary>
	float netHeight=1.5f;
	public OnCollision onTableCollision;
	public OnCollision onFloarCollision;
	delegate void CheckCollision(GameObject obj);
	CheckCollision checkCollision;


	public bool ReSet(){
		return true;
	}

	void Update(){
		
	}

	/// <summary>
	/// True when the ball is inside the table's x and z bounds, edges included. zout is only ever
	/// set here, never cleared. The z test runs first, so a ball outside both ranges still sets
	/// zout.
	/// </summary>
	public bool TableInBallCheck(ref bool zout, GameObject ball)
	{
		
		Vector3 ballpos1=ball.transform.position;
		if(ballpos1.z>TableMaxPoint.transform.position.z||ballpos1.z<TableMinPoint.transform.position.z){
			zout=true;
			return false;
		}
		
		//x position
		if(ballpos1.x>TableMaxPoint.transform.position.x||ballpos1.x<TableMinPoint.transform.position.x){
			return false;
		}
		return true;
	}
	/// <summary>
	/// The same bounds test on a bare position, used by the simulated CheckBall.
	/// </summary>
	public bool TableInBallCheck(ref bool zout, Vector3 ball)
	{

		Vector3 ballpos1=ball;
		if(ballpos1.z>TableMaxPoint.transform.position.z||ballpos1.z<TableMinPoint.transform.position.z){
			zout=true;
			return false;
		}
		
		//x position
		if(ballpos1.x>TableMaxPoint.transform.position.x||ballpos1.x<TableMinPoint.transform.position.x){
			return false;
		}
		return true;
	}

    public CollisionType CheckBall(GameObject ballobj,Vector3 vellocity,float deltaTime,ref bool tablezoutball, ref bool isOneMoreInTable)
    {
        Vector3 ballpos = ballobj.transform.position;

        bool tableInBall = true;

        if (ballpos.y < floorvalue)
        {
            return CollisionType.FLOOR;
        }

        // isOneMoreInTable is set whenever the ball is over the table, whatever its height, and is
        // never cleared here.
        tableInBall = TableInBallCheck(ref tablezoutball, ballobj);
        if (tableInBall)
        {
            float tableheight = TableMinPoint.transform.position.y;
            Vector3 collisionPoint = new Vector3();

            isOneMoreInTable = true;
            // The ball has dropped below the table top during this step.
            if (tableheight > ballpos.y)
            {
                collisionPoint = ballpos - vellocity * deltaTime;
                // Splits the step at the crossing. For example, deltaTime 0.05, previous y 1,
                // current y -1 and table 0 give 0.025 each: 0.025 down to the table, then 0.025
                // back up.
                float deltatime1 = deltaTime * (tableheight - collisionPoint.y) / (ballpos.y - collisionPoint.y);
                float deltatime2 = deltaTime * (ballpos.y - tableheight) / (ballpos.y - collisionPoint.y);

                ballobj.transform.position = collisionPoint + vellocity * deltatime1;
                vellocity.y = -vellocity.y;
                ballobj.transform.position += vellocity * deltatime2; //다시 돌아오는 길에 해당 시간만큼 진행합니다.

                return CollisionType.TABLE;
            }
        }
        return CollisionType.NONE;
    }

    /// <summary>
    /// The same checks on a simulated position, which is moved to where a bounce leaves it. A ball
    /// that passes the net's plane over the table lower than netHeight above it hits the net and is
    /// stopped at the plane on the side it came from.
    /// </summary>
    public CollisionType CheckBall(ref Vector3 ballpos, Vector3 vellocity, float deltaTime, ref bool tablezoutball, ref bool isOneMoreInTable)
    {
        if (ballpos.y < floorvalue)
        {
            return CollisionType.FLOOR;
        }

        float tableheight = TableMinPoint.transform.position.y;
        Vector3 agoballpos = ballpos - vellocity * deltaTime;
        // The net plane lies halfway between the table's min and max z.
        float netz = (TableMaxPoint.transform.position.z + TableMinPoint.transform.position.z) * 0.5f;
        // A negative product means the previous and current z are on opposite sides of the net
        // within this step.
        if ((agoballpos.z - netz) * (ballpos.z - netz) < 0)
        {
            // Lerp fraction of the crossing; for example, previous z -2, current z 2 and net 0
            // give 0.5.
            Vector3 netPoint = Vector3.Lerp(agoballpos, ballpos, (netz - agoballpos.z) / (ballpos.z - agoballpos.z));
            bool overTable = netPoint.x <= TableMaxPoint.transform.position.x && netPoint.x >= TableMinPoint.transform.position.x;
            if (overTable && netPoint.y >= tableheight && netPoint.y < tableheight + netHeight)
            {
                netPoint.z = netz + (agoballpos.z > netz ? 0.01f : -0.01f);
                ballpos = netPoint;
                return CollisionType.NET;
            }
        }

        if (TableInBallCheck(ref tablezoutball, ballpos))
        {
            isOneMoreInTable = true;
            if (tableheight > ballpos.y)
            {
                // The same split as the GameObject overload, measured from the position one step
                // back.
                float deltatime1 = deltaTime * (tableheight - agoballpos.y) / (ballpos.y - agoballpos.y);
                float deltatime2 = deltaTime * (ballpos.y - tableheight) / (ballpos.y - agoballpos.y);

                ballpos = agoballpos + vellocity * deltatime1;
                vellocity.y = -vellocity.y;
                ballpos += vellocity * deltatime2;

                return CollisionType.TABLE;
            }
        }
        return CollisionType.NONE;
    }

    /// <summary>
    /// Moves from agoballPosition along dir far enough to change y from currenty to colhegity. For
    /// example, colhegity 0, currenty 2 and dir.y -4 give a factor of 0.5.
    /// </summary>
    public static Vector3 FindCollisionPoint(float colhegity,float currenty,Vector3 agoballPosition,Vector3 dir)
	{
		Vector3 temp =new Vector3();
		
		float tempgapy=(colhegity-currenty)/dir.y;
		
		temp=agoballPosition+dir*tempgapy;
		return temp;
	}
}
