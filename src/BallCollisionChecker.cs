using UnityEngine;

public class BallCollisionChecker : MonoBehaviour {
    public delegate void OnCollision(Vector3 collisionPoint);
    /// <summary>
    /// NET's value 0x03 equals TABLE | FLOOR, so a mask test for TABLE or FLOOR is also true for
    /// NET.
    /// </summary>
    [System.Flags]
	public enum CollisionType
	{
		NONE=0x00,
		TABLE= 0x01,
		FLOOR= 0x02,
		NET= 0x03,
	}

	public float netFriction = 0.1f;
	public GameObject TableMaxPoint;
    public GameObject TableMinPoint;
	readonly float floorvalue=0.0f;
	public int tableCollisioncount;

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
	/// z is tested first, so zout is set only for balls outside the table's length. It is never
	/// reset to false here, so the caller must initialise it.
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

        // The floor test comes before the table test, so a ball below the floor is never reported
        // as a table hit.
        if (ballpos.y < floorvalue)
        {
            return CollisionType.FLOOR;
        }

        tableInBall = TableInBallCheck(ref tablezoutball, ballobj);
        if (tableInBall)
        {
            float tableheight = TableMinPoint.transform.position.y;
            Vector3 collisionPoint = new Vector3();

            // Set whenever the ball is over the table's area, even above its surface, and never
            // cleared here.
            isOneMoreInTable = true;
            if (tableheight > ballpos.y)
            {
                collisionPoint = ballpos - vellocity * deltaTime;
                // Splits the step at table height. With deltaTime 0.05, a previous y of 3, a
                // current y of 0 and a table at 1: 0.0333 s falling and 0.0167 s rising.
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
    /// dir.y of zero divides by zero and yields infinite or NaN components.
    /// </summary>
    public static Vector3 FindCollisionPoint(float colhegity,float currenty,Vector3 agoballPosition,Vector3 dir)
	{
		Vector3 temp =new Vector3();
		
		float tempgapy=(colhegity-currenty)/dir.y;
		
		temp=agoballPosition+dir*tempgapy;
		return temp;
	}
}
