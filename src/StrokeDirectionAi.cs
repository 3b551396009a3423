/*
 * Chooses the direction of the AI's return stroke. The ball's x is placed in one of six bands, and
 * each band has lists of success and fail directions built in Awake. GetAiStrocke rolls against
 * rateOfSuccess: a miss takes a random fail direction. A hit passes the band's success list to
 * GetDirectionFromLevel, which ranks the directions by how far they would land from the opponent
 * and picks one by difficulty level.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrokeDirectionAi : MonoBehaviour {
	public enum TABLE_X_SCOPE
	{
		LEFTOUT,
		LEFT2,
		LEFT1,
		RIGHT1,
		RIGHT2,
		RIGHTOUT,
		MAX,
	}

	/// <summary>
	/// Indexed by TABLE_X_SCOPE and filled in Awake. Each success list has two or three entries.
	/// </summary>
	public List<BallAniCtrl.DIRCTION_TYPE>[] attackSucessListFormTable = new List<BallAniCtrl.DIRCTION_TYPE>[(int)TABLE_X_SCOPE.MAX];
	public List<BallAniCtrl.DIRCTION_TYPE>[] attackFailListFormTable = new List<BallAniCtrl.DIRCTION_TYPE> [(int)TABLE_X_SCOPE.MAX];
	/// <summary>
	/// Outer band boundary in x; half of it splits the inner bands.
	/// </summary>
	public  readonly float tablegap=7.6f;
	readonly float directionGap1=7f;
	readonly float directionGap2=15f;


	/// <summary>
	/// X offset per direction, indexed by the DIRCTION_TYPE value cast to int, so those values must
	/// be 0 to 4.
	/// </summary>
	float[] lastBallScopeGapList=new float[5];

	/// <summary>
	/// Rows are levels and columns are thresholds compared against a roll from 0 to 99.
	/// </summary>
	readonly int[,] levelOfDiffcults = new int[,]
	{	
		{ 5,15,100 }, //勝利率50%
		{ 10,60,100},  //勝利率75%
		{ 100,100,100}  //勝利率90%
	};

	void MakeAiAttackPattern()
	{
		attackSucessListFormTable[0]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackSucessListFormTable[0].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_1);
		attackSucessListFormTable[0].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_2);
		attackFailListFormTable[0]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackFailListFormTable[0].Add (BallAniCtrl.DIRCTION_TYPE.LEFT_1);
		attackFailListFormTable[0].Add (BallAniCtrl.DIRCTION_TYPE.LEFT_2);
		attackFailListFormTable[0].Add (BallAniCtrl.DIRCTION_TYPE.CENTER);


		attackSucessListFormTable[1]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackSucessListFormTable[1].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_1);
		attackSucessListFormTable[1].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_2);
		attackSucessListFormTable[1].Add (BallAniCtrl.DIRCTION_TYPE.CENTER);
		attackFailListFormTable[1]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackFailListFormTable[1].Add (BallAniCtrl.DIRCTION_TYPE.LEFT_1);
		attackFailListFormTable[1].Add (BallAniCtrl.DIRCTION_TYPE.LEFT_2);

		attackSucessListFormTable[2]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackSucessListFormTable[2].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_1);
		attackSucessListFormTable[2].Add (BallAniCtrl.DIRCTION_TYPE.CENTER);
		attackSucessListFormTable[2].Add(BallAniCtrl.DIRCTION_TYPE.LEFT_1);
		attackFailListFormTable[2]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackFailListFormTable[2].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_2);
		attackFailListFormTable[2].Add (BallAniCtrl.DIRCTION_TYPE.LEFT_2);

		attackSucessListFormTable[3]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackSucessListFormTable[3].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_1);
		attackSucessListFormTable[3].Add (BallAniCtrl.DIRCTION_TYPE.CENTER);
		attackSucessListFormTable[3].Add (BallAniCtrl.DIRCTION_TYPE.LEFT_1);
		attackFailListFormTable[3]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackFailListFormTable[3].Add (BallAniCtrl.DIRCTION_TYPE.LEFT_2);
		attackFailListFormTable[3].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_2);

		attackSucessListFormTable[4]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackSucessListFormTable[4].Add (BallAniCtrl.DIRCTION_TYPE.CENTER);
		attackSucessListFormTable[4].Add (BallAniCtrl.DIRCTION_TYPE.LEFT_1);
		attackSucessListFormTable[4].Add (BallAniCtrl.DIRCTION_TYPE.LEFT_2);
		attackFailListFormTable[4]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackFailListFormTable[4].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_1);
		attackFailListFormTable[4].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_2);


		attackSucessListFormTable[5]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackSucessListFormTable[5].Add (BallAniCtrl.DIRCTION_TYPE.LEFT_1);
		attackSucessListFormTable[5].Add (BallAniCtrl.DIRCTION_TYPE.LEFT_2);
		attackFailListFormTable[5]=new List<BallAniCtrl.DIRCTION_TYPE>();
		attackFailListFormTable[5].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_1);
		attackFailListFormTable[5].Add (BallAniCtrl.DIRCTION_TYPE.RIGHT_2);
		attackFailListFormTable[5].Add (BallAniCtrl.DIRCTION_TYPE.CENTER);

		lastBallScopeGapList[0]=-directionGap2;
		lastBallScopeGapList[1]=-directionGap1;
		lastBallScopeGapList[2]=0;
		lastBallScopeGapList[3]=directionGap1;
		lastBallScopeGapList[4]=directionGap2;

	}

	/// <summary>
	/// With rightDirectionx 1 and tablegap 7.6, x 5 gives LEFT2, 2 gives LEFT1, 0 or -3 gives
	/// RIGHT1, and -9 gives RIGHTOUT.
	/// </summary>
	TABLE_X_SCOPE NowTablePos(float xpos,float rightDirectionx)
	{
		xpos*=rightDirectionx;
		if(xpos>tablegap){
			return TABLE_X_SCOPE.LEFTOUT;
		}
		else if(xpos<-tablegap){
			return TABLE_X_SCOPE.RIGHTOUT;
		}
		else if(xpos>0){
			if(xpos>tablegap*0.5f)
				return TABLE_X_SCOPE.LEFT2;
			return TABLE_X_SCOPE.LEFT1;
		}
		else if(xpos<-tablegap*0.5f)
			return TABLE_X_SCOPE.RIGHT2;
		else
			return TABLE_X_SCOPE.RIGHT1;
	}

	void	Awake()
	{
		MakeAiAttackPattern();

	}

	/// <summary>
	/// Int Random.Range excludes max, so every index picked is valid for a non-empty list.
	/// </summary>
	BallAniCtrl.DIRCTION_TYPE RandomDirection(List<BallAniCtrl.DIRCTION_TYPE> list )
	{
		int max = list.Count;
		int index = UnityEngine.Random.Range (0, max);
		return list[index];
	}




	BallAniCtrl.DIRCTION_TYPE GetDirectionFromLevel(List<BallAniCtrl.DIRCTION_TYPE> list,int level,float nowballpos, float enemy)
	{
		List<BallAniCtrl.DIRCTION_TYPE> attackSucessListFromLast= new List<BallAniCtrl.DIRCTION_TYPE>();

		List<float> tempBallEnemyGapList=new List<float>();
		List<int> tempDirection=new List<int>();




		for(int i=0;i<list.Count;i++)
		{
			float lastballPos=lastBallScopeGapList[(int)list[i]];//角度での相手の打った位置からのずれを求める
			// Distance from the opponent to the negated ball x plus the direction's offset. For
			// example, ball x 2, offset 7 and opponent 3 give |3 - 5| = 2.
			float gap=enemy-(-nowballpos+lastballPos);
			gap=Mathf.Abs(gap);
			tempBallEnemyGapList.Add(gap);
			tempDirection.Add(i);
		}





		//ソーティング
		for (int i=0; i<tempBallEnemyGapList.Count; i++) {
			// Swaps the index list along with the gaps, largest gap first, so tempDirection[0] is
			// the direction landing farthest from the opponent.
			for (int j=0; j<tempBallEnemyGapList.Count-1; j++) {
				if(tempBallEnemyGapList[j]<tempBallEnemyGapList[j+1])
				{
					float tempvalue=tempBallEnemyGapList[j];
					tempBallEnemyGapList[j]=tempBallEnemyGapList[j+1];
					tempBallEnemyGapList[j+1]=tempvalue;
					int temp=tempDirection[j];
					tempDirection[j]=tempDirection[j+1];
					tempDirection[j+1]=temp;
				}
			}
		
		}
		//レベル計算
		int disticultPossibility=UnityEngine.Random.Range(0,100);
		for (int i=0; i<3 ; i++) {
			int threshold=levelOfDiffcults[level,i];
			if(disticultPossibility>threshold)
			{
			}
		}

		// At level 0, a roll of 40 exceeds 5, so the third-farthest direction is taken, or the
		// second-farthest when the list has two. At level 2 no roll passes 100, so the farthest is
		// always taken.
		if(levelOfDiffcults[level,0]<disticultPossibility)
		{
			if(tempBallEnemyGapList.Count<3){
				return list[tempDirection[1]];
			}else
				return list[tempDirection[2]];


		}
		
		else if(levelOfDiffcults[level, 1]<disticultPossibility)
		{
				return list[tempDirection[1]];
		}
	
		else if(levelOfDiffcults[level, 2]<disticultPossibility&&tempBallEnemyGapList[0]==tempBallEnemyGapList[1])
		{

			int index=UnityEngine.Random.Range(0,2);
			return list[tempDirection[index]];
		}else{
			return list[tempDirection[0]];
		}
	}
	
	/// <summary>
	/// rateOfSuccess is compared with a roll from 0 to 99, so 70 succeeds on rolls 0 to 69. level
	/// must be 0 to 2 to index levelOfDiffcults.
	/// </summary>
	public BallAniCtrl.DIRCTION_TYPE GetAiStrocke(float rateOfSuccess,float ballposX,float playerDirectionx,float otherPlayerPosx
	                                                 ,int level)
	{
		TABLE_X_SCOPE scope=	NowTablePos(ballposX,playerDirectionx);


		int randomnum=	UnityEngine.Random.Range (0, 100);


		if(randomnum<rateOfSuccess)
		{
			return	GetDirectionFromLevel(attackSucessListFormTable[(int)scope],level,ballposX,otherPlayerPosx);
		}
		return RandomDirection(attackFailListFormTable[(int)scope]);
	
	}
}
