/*
 * Simulates a ball's flight ahead of time into a fixed list of positions for later playback.
 * MakeSimulLine sets the launch force. For each of aniframe steps it adds ArcCalclate's
 * displacement to the previous position and lets BallCollisionChecker move the point on a table or
 * net hit. It then reverses and damps the matching velocity parts. Along the way it records
 * table-hit frames, the bounce count, a net hit, and the first frame where the ball is beyond the
 * table's z range after having been over the table. SerializableVector3 gives Vector3 a
 * serializable form for the path list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public struct SerializableVector3{

	public float x;
	public float y;
	public float z;  
	/// <summary>  
	/// Initializes a new instance of the <see cref="SerializableVector3"/> struct.  
	/// </summary>  
	/// <param name="rX">The r x.</param>  
	/// <param name="rY">The r y.</param>  
	/// <param name="rZ">The r z.</param>  
	public SerializableVector3(float rX, float rY, float rZ)   
	{   
		x = rX;   
		y = rY;   
		z = rZ;   
	}   
	/// <summary>  
	/// Returns a string that represents the current object.  
	/// </summary>  
	/// <returns>  
	/// A string that represents the current object.  
	/// </returns>  
	public override string ToString()  
	{  
		return string.Format("[{0}, {1}, {2}]", x, y, z);  
	}

	public static implicit operator Vector3 (SerializableVector3 rValue)
	{
		return new Vector3(rValue.x, rValue.y, rValue.z); 
	}
	
	public static implicit operator SerializableVector3 (Vector3 rValue)
	{
		return new SerializableVector3(rValue.x, rValue.y, rValue.z); 
	}

}


[System.Serializable]
public class BallSimulPathINfo
{

	public float perfectStrokeTime=0;
	public SerializableVector3 perfectStrokexpos;

	public int tbCollisionCount =0;

	/// <summary>
	/// Filled with count zero entries so MakeSimulLine can write by index; it needs at least
	/// aniframe entries.
	/// </summary>
	public List<SerializableVector3> realPath=new List<SerializableVector3>();
	public List<int> tableHitframeInfos= new List<int>();

	public bool isNetCollision=false;

	public BallAniCtrl.FOWER_TYPE fowerType=BallAniCtrl.FOWER_TYPE.ZERO;
	public bool isMyBall =true;
	public bool isServe=false;
	public int count=150;

	public BallSimulPathINfo()
	{
		for(int i=0;i<count;i++)
		{

			SerializableVector3 tempvec=  new SerializableVector3(0,0,0);
			this.realPath.Add(tempvec);
		}
	}

}

public class BallSimulPathCreater : MonoBehaviour {


    float fx;
	float fy;
	float fz;
	float vx;
	float vy;
	float vz;
	float ax;
	float ay;
	float az;
	/// <summary>
	/// Each path entry covers 0.05 s of physics, while stroke timing and playback count 0.07 s per
	/// entry.
	/// </summary>
	public static float aniframeTime = 0.05f * 1.0f;
	public static float realframeTime =0.07f * 1.0f;
	public static int aniframe=150;
	float totaltime;

	float mess=1.5f;
	float graivt=-90.8f;
	float airfriction=0.5f;

	float matrixG = 0.9f;
	float netmatrixG = 0.2f;
	void Awake()
	{
		collisionChecker = gameObject.GetComponent<BallCollisionChecker>();
	}
	BallCollisionChecker collisionChecker;

	/// <summary>
	/// Zeroes velocity and sets the launch force. The force lasts one step only, because
	/// ArcCalclate replaces it with drag.
	/// </summary>
	void ApplyForce(Vector3 direction, float fower) {
		direction*=fower;

		fx=direction.x;
		fy=direction.y;
		fz=direction.z;
		vx = 0f;
		vy = 0f;
		vz = 0f;
	}

	/// <summary>
	/// Explicit Euler step: acceleration is force plus gravity over mass, then velocity, then this
	/// step's displacement. For example, fz 30, mass 1.5 and dt 0.05 give az 20, vz 1 and a z move
	/// of 0.05. Drag opposing the new velocity becomes the next force.
	/// </summary>
	public Vector3 ArcCalclate(float deltatime)
	{

		Vector3 temp=new Vector3();
		totaltime+=deltatime;
		ax=fx/mess;
		ay=(fy+graivt)/mess;
		az=fz/mess;

		vx += ax*deltatime;
		vy += ay*deltatime;
		vz += az*deltatime;

	
		

		
		temp.x = vx * deltatime ;
		temp.y = vy * deltatime ;
		temp.z = vz * deltatime ;
		fz=-vz*airfriction;
		fy=-vy*airfriction;
		fx=-vx*airfriction;
		return temp;
	}

	public void MakeSimulLine(Vector3 firstPosition, Vector3 direction, float fower,BallSimulPathINfo balllinelinfo)
	{



		ApplyForce (direction, fower);

		balllinelinfo.tbCollisionCount = 0;
		balllinelinfo.perfectStrokeTime=0;
		balllinelinfo.perfectStrokexpos=Vector3.zero;
		balllinelinfo.isNetCollision=false;
		balllinelinfo.realPath[0]=(SerializableVector3)firstPosition;
		balllinelinfo.tableHitframeInfos.Clear ();
		
		bool targetIn = false;
		
		bool firstInTable=false;

        //실시간(프레임) 코드 작업.
		for (int i =0;i<aniframe;i++) {
			// Each entry starts as the previous position before this step's move is added.
			if(i>0)
				balllinelinfo.realPath[i]=balllinelinfo.realPath[i-1];

			balllinelinfo.realPath[i]=(SerializableVector3)((Vector3)balllinelinfo.realPath[i]+ArcCalclate(aniframeTime));//각각 시간에 대한 시계열 좌표 리스트 만들기.
			bool tableInBEfroeCollision=false;
			BallCollisionChecker.CollisionType ctype=BallCollisionChecker.CollisionType.NONE;

			Vector3 tempPos=(Vector3)balllinelinfo.realPath[i];
			// CheckBall may move tempPos to a bounce or net point. It gets a copy of the velocity,
			// so the reversal is done again below.
			ctype=collisionChecker.CheckBall(ref tempPos,new Vector3(vx,vy,vz), aniframeTime,
			                                 ref tableInBEfroeCollision,ref firstInTable);
			balllinelinfo.realPath[i]=(SerializableVector3)tempPos;


			if(firstInTable&&tableInBEfroeCollision&&!targetIn)//첫타점일때
			{
				balllinelinfo.perfectStrokeTime=i*realframeTime;

				// x and z are stored negated, and all three parts are rounded to whole units.
				balllinelinfo.perfectStrokexpos.x=-Mathf.Round(balllinelinfo.realPath[i].x);

				balllinelinfo.perfectStrokexpos.y=Mathf.Round(balllinelinfo.realPath[i].y);

				balllinelinfo.perfectStrokexpos.z=-Mathf.Round(balllinelinfo.realPath[i].z);
				targetIn=true;
			}
			// TABLE and FLOOR come back one at a time, so only one of these branches runs.
			if((ctype&BallCollisionChecker.CollisionType.TABLE)==BallCollisionChecker.CollisionType.TABLE)
			{
				balllinelinfo.tbCollisionCount++;
				// A bounce keeps 0.9 of vertical speed; for example, vy -10 becomes 9.
				vy = -vy * matrixG;
				balllinelinfo.tableHitframeInfos.Add(i);
			}
			else if((ctype&BallCollisionChecker.CollisionType.FLOOR)==BallCollisionChecker.CollisionType.FLOOR)
			{
				
				vy = -vy * matrixG;
			}

			if((ctype&BallCollisionChecker.CollisionType.NET)==BallCollisionChecker.CollisionType.NET)
			{
				// A net hit reverses z and keeps 0.2 of every part. perfectStrokeTime becomes 10.
				vz = -vz * netmatrixG;
				vy*=netmatrixG;
				vx*=netmatrixG;
				balllinelinfo.perfectStrokeTime=10;
				balllinelinfo.isNetCollision=true;

			}
		}
	}
}
