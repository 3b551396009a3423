/*
 * Plays a character's swing timed to an incoming ball: CharaterAnimnEvent stores the timings and
 * ball height, then starts a coroutine that runs idle, wind-up, a height-chosen stroke and idle
 * again.
 */
using UnityEngine;
using System.Collections;


public class PinpongCharacterController : MonoBehaviour {

	private string shotAnim="StrokeLow";
	private Animator anim=new Animator();
	
	
	private float ballTotalTime;//ボールの所要時間
	private float idleTime;//ヒットまでにボールの待機時間
	private float stayTime;//振りかぶるまでの時間
	private float shotTime;//打球後の「回転後」モーションが完了するまでのタイム
	public	 int 	position=1;
	private int shotHeight;
	private float mValue=0;


	// Use this for initialization
	void Start () {
		anim=GetComponent<Animator>();
	}
	
	public void CharaterAnimnEvent(float time,float stay,float shot,int height){
		ballTotalTime=time;
		// Idle fills whatever the wind-up and stroke leave of the ball's flight, e.g. time 2, stay
		// 0.5, shot 0.3 gives 1.2 seconds.
		idleTime=ballTotalTime-(stay+shot);
		stayTime=stay;
		shotTime=shot;
		shotHeight=height;
		StartCoroutine("IdleAnimatorPlay");

	}

	IEnumerator IdleAnimatorPlay(){
		
		anim.Play("Idle");
		yield return new WaitForSeconds(idleTime);
		anim.Play("StrokeStay");
		yield return new WaitForSeconds(stayTime+mValue);
		ShotHeightPross();
		anim.Play(shotAnim);
		yield return new WaitForSeconds(shotTime*2);
		anim.Play("Idle");
		yield return new WaitForSeconds(0.5f);
		yield return null;
	}

	//ヒットしたボールの高さでスイング時間変動
	void ShotHeightPross(){
		// Heights outside 0 to 3 keep the previous stroke, initially StrokeLow.
		if(shotHeight==0){
		shotAnim="StrokeLow";}
		if(shotHeight==1){
		shotAnim="StrokeMid";}
		if(shotHeight==2){
		shotAnim="StrokeHigh";}
		if(shotHeight==3){
		shotAnim="StrokeTop";}
	}
}
