/*
 * Begins in the Wait state with rallyCount at -1 and copies the BALL-tagged object's position into
 * gameBallPos every frame; GameServeCheck switches the state to Play and sets playCheck.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public GameState _gameState;
	
	public int rallyCount;
	public bool playCheck;

	public GameObject gameBall;

    public Vector3 gameBallPos = Vector3.zero;
    public Vector3 gameBallTargetPos = Vector3.zero;

	public bool serveA = true;
	
    private void Awake()
    {
		_gameState = GameState.Wait;
    }

    private void Start()
    {
		rallyCount = -1;
		gameBall = GameObject.FindGameObjectWithTag("BALL");
    }

	private void Update() {
		gameBallPos = gameBall.transform.position;
	}
	public void GameServeCheck(){
		_gameState = GameState.Play;
		playCheck = true;
	}
}
