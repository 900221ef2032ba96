/*
 * Holds the gameplay tuning values and moves the game through its states. Start activates the
 * saved player and sets the camera to follow it. StartGame does nothing while play is already
 * running. GameIsOver runs only once, and each later call returns early. It stores the best score
 * and opens the game-over popup after a delay. While the player is dead, Update lowers the player
 * model toward the ground.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager instance;
	internal bool isDead;
	
	public int  numberOfUpperCoins;
	public int  powerDuration = 7;
	public float jumpHeight = 40;
	public float gravity = 120;
	public float jetPackHeight = 30;
	public float playerStartSpeed = 50;
	public float speedBoostDueToJetPack = 2;
	public float playerLeftRightSpeed = 30;
	public float gapBetweenCoins = 6;
	public float[] lanePositions;
	public Vector4 platformCurveAmount;
    public GameObject[] Players;
    private GameObject currentPlayer;

	

	void Awake()
	{
		instance = this;
		AdManager.instence.InitialAds ();
	}
	
	void Start () {
       
        SetActivePlayer();
        CameraFollowScript.instance.target = Players[PlayerPrefs.GetInt("SelectedCharacter")].transform;
		Game.gameState = Game.GameState.Start;
        // Kept so that Update can move the model that was active when the scene started.
        currentPlayer = Players[PlayerPrefs.GetInt("SelectedCharacter")];

    }

   internal void SetActivePlayer()
   {
        for (int i = 0; i < Players.Length; i++)
        {
            Players[i].SetActive(false);
        }
        Players[PlayerPrefs.GetInt("SelectedCharacter")].SetActive(true);
        CameraFollowScript.instance.target = Players[PlayerPrefs.GetInt("SelectedCharacter")].transform;
   }
	

	internal void StartGame()
	{
		if(Game.gameState == Game.GameState.Playing)
			return;
		GamePlayGUI.instance.OnGameStart();
		isDead = false;
	}
	
	internal void GameIsOver()
	{
		if(Game.gameState == Game.GameState.GameOver)
			return;
        SoundFxManager.instance.gameMusic.Stop();
        Game.gameState = Game.GameState.GameOver;
		isDead = true;
		// The best score only ever rises. For example, a best of 120 and a run of 90 keep 120.
		Game.bestScore = Mathf.Max(GamePlayGUI.instance.score,Game.bestScore);
		Game.SaveGameSettings();
		// Invoke calls the method by name on GamePlayGUI after 1 second, so the popup opens after
		// a pause.
		GamePlayGUI.instance.Invoke("ShowGameOverPopup",1);
        
    }

	void Update()
	{
		if(isDead)
		{
			// The body sinks at 10 units per second until its height is 0.2 or less. At 60 fps
			// that is about 0.17 per frame.
			if(currentPlayer.transform.position.y > 0.2)
				currentPlayer.transform.position = new Vector3(currentPlayer.transform.position.x,
				                                             currentPlayer.transform.position.y - Time.deltaTime * 10,
				                                             currentPlayer.transform.position.z);
		}
	}

   

}
