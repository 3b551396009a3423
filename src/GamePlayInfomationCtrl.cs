/*
 * Keeps the table tennis score for the player and the AI opponent, draws it into the scoreboard
 * labels and reports each point's outcome to PlayManagerController. A point enters through
 * PlayerScoreAdd or OtherPlayerScoreAdd. These set the popup text, run TotalScorePross for deuce,
 * serve rotation and game wins, redraw the UI, then report matchEnd, playerWin and playerTurn.
 * When a side wins three games the match ends. OpenGameResultDig sends the result through
 * Mng_Network, and Recv_MENU_GAME_END fills and opens the result dialog from the reply.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using _KW_;
using UnityEngine;

public class GamePlayInfomationCtrl : MonoBehaviour {
	private bool playerPoint;

	public UIPanel _pointPopup;
	public GameObject pointPopup;

	public UILabel popupTop;
	public UILabel popupInfo;

	public Color32[] textColor;

	private PlayManagerController playManagerController;

	private GameObject playerInfoCtrl;


	[SerializeField]
	public string matchType = "Men's Singles";
	public UILabel matchTypeLabel;
	[SerializeField]
	public string matchRank = "GOLD MEDAL MATCH";
	public UILabel matchRankLabel;

	private bool matchEnd;
	private bool playerWin;
	
	public bool playerTurn = true;
	private int nextServePoint = 2;
	private bool playerServe = true;

	public UILabel playerIntroCountryLabel;
	public UISprite playerIntroFlagSprite;
	public UILabel playerIntroNameLabel;

	public UILabel playerCountryLabel;
	public UISprite playerFlagSprite;
	public UILabel playerNameLabel;
	
	public UISprite playerServeTurn;
	
	public UILabel playerSetScore;
	public UILabel playerScore;
	public int playerNowSetScore;
	public int playerNowScore;




	public UILabel otherPlayerIntroCountryLabel;
	public UISprite otherPlayerIntroFlagSprite;
	public UILabel otherPlayerIntroNameLabel;

	public UILabel otherPlayerCountryLabel;
	public UISprite otherPlayerFlagSprite;
	public UILabel otherPlayerNameLabel;
	
	public UISprite otherPlayerServeTurn;
	
	public UILabel otherPlayerSetScore;
	public UILabel otherPlayerScore;
	public int otherPlayerNowSetScore;
	public int otherPlayerNowScore;


	public PlayEndDig PlayResultDig;
	void Awake()
	{
		AiCharStatFactory.Instance.SetStatlist();
	}

	public enum POINT_PROCESS_RESULT
    {
        NO_END,
        SCROE_END,
        MATCH_END,
    }

	/// <summary>
	/// NO_END after an ordinary point, SCROE_END when a game ends without ending the match,
	/// MATCH_END at three games; the deuce branches of TotalScorePross leave it as it was.
	/// </summary>
	public POINT_PROCESS_RESULT playGamePointResult;

	public UILabel m_laPlusPoint;
	public UILabel m_laWinLose;

	public GameController m_gameController;
	public GamePlayMenuButton m_gameMenuButton;
	public GameObject m_goShowExplain;

	public void GameUIDisplayUpdatePross(){
		playerIntroCountryLabel.text = Mng_Data.instance.m_szNation;
		playerIntroFlagSprite.spriteName = Mng_Data.instance.GetMyNationSpriteName();

		playerIntroNameLabel.text = Mng_Data.instance.m_UserHandle.m_szGameID;

		playerCountryLabel.text = Mng_Data.instance.m_szNation;
		playerFlagSprite.spriteName = Mng_Data.instance.GetMyNationSpriteName();
		
		playerNameLabel.text = Mng_Data.instance.m_UserHandle.m_szGameID;
		
		// Only one serve marker is visible at a time: the player's when playerTurn is true, the
		// opponent's when it is false.
		playerServeTurn.GetComponent<UISprite>().alpha = PlayerServeTurnAlphaPross(true , playerTurn);
		
		
		playerSetScore.text = playerNowSetScore.ToString();
		playerScore.text = playerNowScore.ToString();



		otherPlayerIntroCountryLabel.text = "AI";
		otherPlayerIntroFlagSprite.spriteName = Mng_Data.instance.GetNationSpriteName("OP");

		otherPlayerIntroNameLabel.text = Mng_Data.instance.GetLeagueNameByUser();

		otherPlayerCountryLabel.text = "AI";
		otherPlayerFlagSprite.spriteName = Mng_Data.instance.GetNationSpriteName("OP");

		otherPlayerNameLabel.text = Mng_Data.instance.GetLeagueNameByUser();
		
		otherPlayerServeTurn.GetComponent<UISprite>().alpha = PlayerServeTurnAlphaPross(false , playerTurn);
		
		otherPlayerSetScore.text = otherPlayerNowSetScore.ToString();
		otherPlayerScore.text = otherPlayerNowScore.ToString();

	}

	public void ScoreReSetPlay(){
		// Game counts restart at 2 each, and SetAndMatchEndCheck ends the match at 3, so the next
		// game won decides it.
		playerNowSetScore = 2;
		playerNowScore = 0;

		otherPlayerNowSetScore = 2;
		otherPlayerNowScore = 0;

		matchEnd = false;
		playerWin = false;

		playerTurn = true;
		nextServePoint = 2;
		playerServe = true;

		GameUIDisplayUpdatePross();
	}

	public void PlayerScoreAdd(){
		playerNowScore ++;
		PointPopupInfoUpdate("Player");
		playerPoint = true;
		// Scoring runs before the report, so PlayManager receives matchEnd, playerWin and
		// playerTurn as updated by this point.
		TotalScorePross();
		GameUIDisplayUpdatePross();
		playManagerController.RecieveGamePlayerInfomation(matchEnd , playerWin , playerTurn);
	}

	public void OtherPlayerScoreAdd(){
		otherPlayerNowScore ++;
		PointPopupInfoUpdate("OtherPlayer");
		playerPoint = false;
		TotalScorePross();
		GameUIDisplayUpdatePross();
		playManagerController.RecieveGamePlayerInfomation(matchEnd , playerWin , playerTurn);
	}
	public void PointPopupStartPross(float cameraWaitTime){
		pointPopup.GetComponent<UIPanelAnimationCtrl>().RecieveOpacityPlay();
	}
	
	/// <summary>
	/// Shows the popup panel for 2 seconds, then hides it by alpha instead of deactivating it.
	/// </summary>
	IEnumerator PointPopupActivation(){
		_pointPopup.alpha = 1.0f;
		
		yield return new WaitForSeconds(2.0f);		
		
		_pointPopup.alpha = 0.0f;
 	}

	private void PointPopupInfoUpdate(string msg){
		switch(msg){
			case "Player":
				popupInfo.text = Mng_Data.instance.m_UserHandle.m_szGameID + " Point";
			break;
			case "OtherPlayer":
				popupInfo.text = "AI Point";
			break;
			case "PlayerGameWin":
				popupInfo.text = Mng_Data.instance.m_UserHandle.m_szGameID + " Game Win";
			break;
			case "OtherPlayerGameWin":
				popupInfo.text = "AI Game Win";
			break;
			case "PlayerMatchWin":
				popupInfo.text = Mng_Data.instance.m_UserHandle.m_szGameID + " Match Win";
			break;
			case "OtherPlayerMatchWin":
				popupInfo.text = "AI Match Win";
			break;
			default:
			break;
		}
	}

	/// <summary>
	/// Keys are matched exactly; "SET POINT" shows as GAME POINT, and any other key leaves the text
	/// as it was.
	/// </summary>
	private void PointPopupTopUpdate(string msg){
		switch(msg){
			case "DUECE":
				popupTop.text = "DUECE";
			break;
			case "SET POINT":
				popupTop.text = "GAME POINT";
			break;
			case "MATCH POINT":
				popupTop.text = "MATCH POINT";
			break;
			case "Point":
				popupTop.text = playerNowScore + " : " + otherPlayerNowScore;
			break;
			case "GamePoint":
				popupTop.text = playerNowSetScore + " : " + otherPlayerNowSetScore;
			break;
			default:
			break;
		}	
	}

	public void TotalScorePross(){
		bool deuceCheck = false;
		// With W = m_nWinScore, both sides at W - 1 or more: a tie shows DUECE, a one-point lead
		// shows MATCH POINT, and either case flips the serve every point. With W at 11, 10:10 and
		// 11:10 land here; 12:10 has a two-point gap, so deuceCheck stays false and the game-win
		// branch below runs.
		if(playerNowScore >= Mng_Data.instance.m_nWinScore - 1 && otherPlayerNowScore >= Mng_Data.instance.m_nWinScore - 1){
			int checkpoint = playerNowScore - otherPlayerNowScore;
			if(checkpoint == 0){
				deuceCheck = true;
				PointPopupTopUpdate("DUECE");	
				nextServePoint += 1;

				if(playerTurn){
					playerTurn = false;
				}
				else{
					playerTurn = true;
				}
			}
			else if(checkpoint == 1 || checkpoint == -1){
				PointPopupTopUpdate("MATCH POINT");
				nextServePoint += 1;
				deuceCheck = true;
				
				if(playerTurn){
					playerTurn = false;
				}
				else{
					playerTurn = true;
				}
			}
			StartCoroutine(PointPopupActivation());
		}
		if(!deuceCheck){
			// In ordinary play the serve changes when the total reaches nextServePoint, which
			// starts at 2 and grows by 2, so it flips after points 2, 4, 6 and so on.
			if(playerNowScore < Mng_Data.instance.m_nWinScore && otherPlayerNowScore < Mng_Data.instance.m_nWinScore){
				int absTotalScore = Mathf.Abs(playerNowScore + otherPlayerNowScore);
				PointPopupTopUpdate("Point");
				if(absTotalScore == nextServePoint){
					nextServePoint += 2;
					if(playerTurn){
						playerTurn = false;
					}
					else{
						playerTurn = true;
					}
				}
				playGamePointResult = POINT_PROCESS_RESULT.NO_END;
				StartCoroutine(PointPopupActivation());
			}
			
			else if(playerNowScore >= Mng_Data.instance.m_nWinScore && playerNowScore > otherPlayerNowScore){
				playerNowSetScore ++;
				PointPopupTopUpdate("GamePoint");
				PointPopupInfoUpdate("PlayerGameWin");
				SetAndMatchEndCheck();
			}

			else if(otherPlayerNowScore >= Mng_Data.instance.m_nWinScore && otherPlayerNowScore > playerNowScore){
				otherPlayerNowSetScore ++;
				PointPopupTopUpdate("GamePoint");
				PointPopupInfoUpdate("OtherPlayerGameWin");
				SetAndMatchEndCheck();
			}
		}
	}
	private void SetAndMatchEndCheck(){
		// Reaching three games ends the match, and the side with the higher game count wins.
		if(playerNowSetScore >= 3 || otherPlayerNowSetScore >= 3){
			if(playerNowSetScore > otherPlayerNowSetScore){
				PointPopupTopUpdate("GamePoint");
				PointPopupInfoUpdate("PlayerMatchWin");
				matchEnd = true;
				playerWin = true;
			}
			else if (playerNowSetScore < otherPlayerNowSetScore){
				PointPopupTopUpdate("GamePoint");
				PointPopupInfoUpdate("OtherPlayerMatchWin");
				matchEnd = true;
				playerWin = false;
			}
			playGamePointResult = POINT_PROCESS_RESULT.MATCH_END;
		}
		else{
			// The finished game's point gap, positive when the player led, goes to GamePointSys
			// before the points are cleared.
			int scoreGap = playerNowScore - otherPlayerNowScore;
			GamePointSys.Instance.OneMatch(scoreGap);
			playerNowScore = 0;
			otherPlayerNowScore = 0;
			nextServePoint = 2;
			// playerServe is written only in Start and ScoreReSetPlay, so every new game starts
			// with playerTurn false when it is true, and true otherwise.
			if(playerServe){
				playerTurn = false;
			}
			else{
				playerTurn = true;
			}
			playGamePointResult = POINT_PROCESS_RESULT.SCROE_END;
			StartCoroutine(PointPopupActivation());
		}
	}	

	public void OpenGameResultDig()
	{
		// end is 1 only when the player has more games; a tie sends 0, as does OnClick_Exit.
		byte end = 0;

		if (playerNowSetScore > otherPlayerNowSetScore)
			end = 1;
		else
			end = 0;

		Mng_Network.instance.Send_MENU_GAME_END(gameObject, end);
	}

	public void Recv_MENU_GAME_END(BinaryReader br)
	{

		// The fields are read only when usResult is 0. Otherwise gp stays 0 and the loss text is
		// shown.
		ushort usResult = br.ReadUInt16();
		int gp = 0;
		if (usResult == KW_ERROR.ERROR_SUCCESS)
		{
			// The reads must follow the reply's field order: request id, point, rank, then gp.
			ushort reqPktId = br.ReadUInt16();

			Mng_Data.instance.m_UserHandle.m_nPoint = br.ReadInt32();
			Mng_Data.instance.m_UserHandle.m_nRank = br.ReadInt32();
			gp = br.ReadInt32();
		}

		// Even on success, a gp of 0 or less shows YOU LOSE; only a positive gp gets the + sign
		// and YOU WIN.
		if (gp > 0)
		{
			m_laPlusPoint.text = string.Format("EXP : +{0}", gp);
			m_laWinLose.text = "YOU WIN";
		}
		else
		{
			m_laPlusPoint.text = string.Format("EXP : {0}", gp);
			m_laWinLose.text = "YOU LOSE";
		}

		PlayResultDig.gameObject.SetActive(true);
	}

	public void OnClick_Menu()
    {
		m_gameMenuButton.MenuButtonClickPross();
	}

	public void OnClick_Exit()
	{
		m_gameMenuButton.MenuButtonClickPross();
		Mng_Network.instance.Send_MENU_GAME_END(gameObject, 0);
	}

	public void OnClick_ReplayGame()
	{
		PlayResultDig.gameObject.SetActive(false);
		// The dialog is hidden before the request; the replay itself starts in
		// Recv_MENU_GAME_START.
		Mng_Network.instance.Send_MENU_GAME_START(gameObject);
	}

	public void Recv_MENU_GAME_START(BinaryReader br)
	{
		m_gameController.RePlayGame();
	}

	/// <summary>
	/// Returns 1 when player equals turn and 0 otherwise: (true, true) and (false, false) give 1.
	/// </summary>
	public float PlayerServeTurnAlphaPross(bool player , bool turn){
		float returnAlpha = 0.0f;
		if(player){
			if(turn){
				returnAlpha = 1.0f;
			}
			if(!turn){
				returnAlpha = 0.0f;
			}
		}
		if(!player){
			if(turn){
				returnAlpha = 0.0f;
			}
			if(!turn){
				returnAlpha = 1.0f;
			}			
		}
		return returnAlpha;	
	}



	void Start () {
		GameObject playManagerObj = GameObject.Find("PlayManager");
		playManagerController = playManagerObj.GetComponent<PlayManagerController>();

		playManagerController.RecieveGamePlayerInfomation(matchEnd , playerWin , playerTurn);
		
		playerInfoCtrl = GameObject.Find("PlayerInfomation");

		// playerServe keeps who served first; SetAndMatchEndCheck uses it to set the serve for
		// each new game.
		if(playerTurn){
			playerServe = true;
		}
		else if(!playerTurn){
			playerServe = false;
		}
		
		// The score UI is drawn here only when no object named PlayerInfomation exists.
		if (playerInfoCtrl == null){
			
			GameUIDisplayUpdatePross();

		}
	}

	public void ShowExplain()
	{
		// The explanation opens only for users with 10 points or fewer.
		if (Mng_Data.instance.m_UserHandle.m_nPoint > 10)
			return;

		m_goShowExplain.SetActive(true);
	}

	public void HideExplain()
	{
		m_goShowExplain.SetActive(false);
	}
}
