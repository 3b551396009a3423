/*
 * Plays back a precomputed ball path by stepping through its entries at a fixed frame time and
 * interpolating between neighbours each rendered frame. InsertSart loads a path and resets the
 * clock. Update advances the clock, moves the ball and plays a random hit sound on recorded
 * table-hit frames. Stop deactivates the object when the frame count runs out. For the opponent's
 * ball, x and z are mirrored.
 */
using UnityEngine;

public class BallCtrl : MonoBehaviour {
	float frameTime=0.02f;
	int framecount;
	BallSimulPathINfo currentLineInfo;
	public HeadLookController headLook;


	float deltaTime;
	int playframeCount;

	Vector3 ballDirGap=new Vector3(1,1,1);


	void Awake()
	{
		this.gameObject.transform.position=new Vector3(0,0,0);
		deltaTime =BallSimulPathCreater.realframeTime;
		frameTime=deltaTime;

	}

	void Update () {
		if (currentLineInfo==null) {
			return;
		}


		frameTime +=Time.deltaTime;
	
		// Whole path frames go to framecount and the remainder stays in frameTime. For example,
		// deltaTime 0.07 and frameTime 0.16 advance 2 frames and leave 0.02.
		int renderframe =(int)(frameTime/deltaTime);
		if(renderframe >0)
		{
			framecount += renderframe;
			frameTime-=renderframe*deltaTime;
		}





		// The entry at framecount+1 is also read, so playback ends one frame before
		// playframeCount.
		if (framecount < playframeCount - 1) {
			float timeFrct;
			if(frameTime<0.0001f){
				timeFrct=0;
			}else{
				timeFrct=(frameTime/deltaTime);
			}
			for(int i=0;i<currentLineInfo.tableHitframeInfos.Count;i++)
			{
				if(framecount==currentLineInfo.tableHitframeInfos[i])
				{
					// Random.Range with ints excludes 4, so the sound value is 14 to 17.
					int gamesoundnum=Random.Range(0,4);
					gamesoundnum+=14;
				
					GameSound.Instance.PlayEffectSound((GameSound.EFFECT_SOUND_TYPE)gamesoundnum);
				}
			}



			Vector3 startposition=currentLineInfo.realPath[framecount];
			startposition.x*=ballDirGap.x;
			startposition.z*=ballDirGap.z;


			Vector3 endposition=currentLineInfo.realPath[framecount+1];
			endposition.x*=ballDirGap.x;
			endposition.z*=ballDirGap.z;


			this.gameObject.transform.position =Vector3.Lerp (startposition, endposition, timeFrct);

		} else {
			Stop();
		}
	
	}

	public void InsertSart(BallSimulPathINfo insertballPath,bool isUserball)
	{

		currentLineInfo = insertballPath;
		
		framecount = 0;
		deltaTime =BallSimulPathCreater.realframeTime;
		playframeCount=BallSimulPathCreater.aniframe;
		// Starting at one full frame makes the first Update advance at least one frame.
		frameTime=deltaTime;
		this.gameObject.GetComponent<TrailRenderer> ().Clear ();

		if (isUserball) {
			ballDirGap=new Vector3(1,1,1);
		}else
			ballDirGap=new Vector3(-1,1,-1);
	}

	public void Stop()
	{
		currentLineInfo=null;

		SetActive (false);
	}

	/// <summary>
	/// Replays from firstframe with each frame stretched by irate. currentLineInfo must still be
	/// set. For example, realframeTime 0.07, irate 2 and replayTime 2.8 give playframeCount 20.
	/// </summary>
	public void RePlaySlowly(float irate,int firstframe,float replayTime)
	{
		frameTime=0;
		this.gameObject.GetComponent<TrailRenderer>().Clear();
		deltaTime =BallSimulPathCreater.realframeTime * irate;
		playframeCount=(int)(replayTime/ deltaTime);
		framecount=firstframe;

		this.gameObject.transform.position=new Vector3(currentLineInfo.realPath[framecount].x* ballDirGap.x,
		                                               currentLineInfo.realPath[framecount].y,
		                                               currentLineInfo.realPath[framecount].z* ballDirGap.z);
	}

	public void SetActive(bool active,GameObject firstPosObj=null)
	{
		if(active){
			if(firstPosObj)
				this.gameObject.transform.position=firstPosObj.transform.position;

			this.gameObject.SetActive(true);
		}
		else{

			this.gameObject.SetActive(false);
		}
	}
}
