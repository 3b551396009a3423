/*
 * Sets up a match. Awake fixes the frame rate. GameFirstPlaySetting finds scene objects and shows
 * the intro panel with the ball hidden. GameMatchStartSetting then switches to the game panel and
 * enables the players, ball and touch input. GameFirstPlaySetting must run first because it fills
 * ball, panelGame, panelIntro and uiEasytouchInput. A GameStatement value advances on
 * centre-stroke input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayManagerController : MonoBehaviour {
    int frameRate = 60;


    public GamePlayInfomationCtrl gamePlayInfomationCtrl;
    
    bool matchEnd = false;
    bool playerWin = false;

    public GameStatement gameState;

    //--------------------------------------

    public GameObject shotLineA;
    public GameObject lineAEnd;
    public GameObject lineAPos;
    
    public GameObject shotLineB;
    public GameObject lineBEnd;
    public GameObject lineBPos;

    public GameObject tableCenter;

    public GameObject[] targetPointA;
    public GameObject[] targetPointB;

    public GameObject characterA;
    public GameObject characterB;
    GameObject ball;

    //--------------------------------------

    public GameCameraController mainCameraCtrl;

    public float hitAccuracy;

    public GameObject uiEasytouchInput;

    public GameObject panelGame;
    public GameObject panelIntro;

    UILabel playerA_Country;
    UILabel PlayerB_Country;

    //----------------------------------------

    bool playerTurn = true;
    bool playerServe = true;

    float introTime = 5.0f;
    public float ballHitTime = 1.0f;


    void Awake()
    {
        // vSyncCount is set to 0 because targetFrameRate is ignored while vertical sync is on.
        Application.targetFrameRate = frameRate;
        QualitySettings.vSyncCount = 0;
    }



    public void GameStart()
    {
        Application.targetFrameRate = frameRate;
        QualitySettings.vSyncCount = 0;

        GameFirstPlaySetting();
    }

    public void RecieveGamePlayerInfomation(bool matchEnd1, bool playerWin1, bool playerTurn1)
    {
        matchEnd = matchEnd1;
        playerWin = playerWin1;
        playerTurn = playerTurn1;
    }

    public void GameFirstPlaySetting()
    {
        gamePlayInfomationCtrl = GameObject.Find("GamePlayInfomation").GetComponent<GamePlayInfomationCtrl>();

        // GameObject.Find only returns active objects, so each lookup comes before its
        // SetActive(false). A second call after hiding would get null.
        uiEasytouchInput = GameObject.Find("EasyTouchInput");
        uiEasytouchInput.SetActive(false);

        Color32 t = new Color32(0, 0, 0, 0);

        // FindGameObjectWithTag also sees only active objects, which is why the ball is hidden
        // last.
        ball = GameObject.FindGameObjectWithTag("BALL");
        gameState = GameStatement.Intro;
        
        tableCenter = GameObject.Find("TableCenter");

        panelGame = GameObject.Find("Panel_Game");
        panelGame.SetActive(false);
        panelIntro = GameObject.Find("Panel_Intro");
        panelIntro.SetActive(true);

        ball.SetActive(false);
    }

    public void UITargetPlayProcess()
    {
        
    }

    IEnumerator GameIntroSet()
    {
        yield return new WaitForSeconds(introTime);
               
        yield return null;
    }

    public void GameMatchStartSetting()
    {
        panelGame.SetActive(true);
        panelIntro.SetActive(false);

        characterA.SetActive(true);
        characterB.SetActive(true);
        ball.SetActive(true);

        uiEasytouchInput.SetActive(true);
    }

    public void ShotPointRandomSeclect(bool turn)
    {
        bool turnA = turn;

        // true aims line A from line B's anchor, and false aims line B from line A's anchor. The
        // int Range excludes its upper bound, so 4 targets give an index from 0 to 3; an empty
        // array gives 0, and that index is out of range.
        if (turnA == true)
        {
            shotLineA.transform.position = lineBPos.transform.position;

            int randPoint = Random.Range(0, targetPointA.Length);

            Vector3 sPos = targetPointA[randPoint].transform.position;
            shotLineA.transform.LookAt(sPos);
        }
        if (turnA == false)
        {
            shotLineB.transform.position = lineAPos.transform.position;

            int randPoint = Random.Range(0, targetPointB.Length);

            Vector3 sPos = targetPointB[randPoint].transform.position;
            shotLineB.transform.LookAt(sPos);
        }
    }

    public void InputStrokeCenter()
    {
        // Centre input moves PlayerServeWait to PlayerServe and PlayerServe to Play; in any other
        // state it does nothing.
        if (gameState == GameStatement.PlayerServeWait)
        {
            gameState = GameStatement.PlayerServe;
        }
        else if (gameState == GameStatement.PlayerServe)
        {
            gameState = GameStatement.Play;
        }
    }

    public void InputStrokeRight()
    {
        
    }

    public void InputStrokeLeft()
    {
        
    }

    public void InputStrokeUp()
    {
        
    }

    public void InputStrokeDown()
    {
        
    }
}
