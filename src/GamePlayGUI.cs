/*
 * Runs the in-game HUD. While the state is Playing, Update adds score once every repeatRate
 * seconds. Each coin adds to the level count, the saved TotalCoins and a fill bar. When the bar is
 * full, a coroutine makes two images alternate. The coroutine and Update keep restarting each
 * other through the callCoroutine flag. Score and coins are written to PlayerPrefs as they change,
 * so the saved totals grow during the run itself. This class also shows the game-over popup and
 * short mission messages.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlayGUI : MonoBehaviour {

    public static GamePlayGUI instance;

    internal int score;
	internal int coinsCollected;

	/// <summary>
	/// Each score tick adds currentScoreMultiplier times Multiplier. For example, 3 times 2 adds 6.
	/// </summary>
	internal int Multiplier = 1;
	internal int currentScoreMultiplier = 1;

    public GameObject  KeysPanle;
    public GameObject gameoverpopo, gameovercam;
	public GameObject[] player; 
    public Button     PauseButton;
    internal int       NewScore;
	public Text       scoreText;
	public Text 	  coinText;
	public GameObject   tapToStart;
    [HideInInspector]
    public bool       is2xMultiplier;
    private float startTime;
	private float currentTime;
	public float repeatRate;
	private bool newScoreAdded;

	public Image image2x;
	public Image coinFillBar;
	public int totalFillBarOnCoinCount;
	internal int currentFillBarCount;
	public Text resumeCounter;
	public Text missionStatus;
    public Text scoreMultiplier;
    public Text totalCoins;
    public Text TotalScore;
    public Text levelCoins;
    
    public GameObject GameplayUI, TapToPlayUI;
    public GameObject image1, image2;
    internal bool imageBlink;
    internal bool blink1;
    internal bool blink2;
    internal bool callCoroutine;
    internal bool check;

    private bool scoreUpdatedFromSaveMe;
    private bool isAddScoreStoped;
    
    void Awake()
	{
		instance = this;
	}
	
	
	void Start()
	{
        currentTime =  Time.time;
        
        // A stored multiplier is used only if it is above 1, so a missing key (0) leaves the
        // default of 1.
        if (PlayerPrefs.GetInt("CurrentScoreMultiplier") > 1)
        {
            currentScoreMultiplier = PlayerPrefs.GetInt("CurrentScoreMultiplier");
        }
        scoreMultiplier.text = currentScoreMultiplier + "x";
    }

    public void TapToPlay()
    {
        if (Game.gameState == Game.GameState.Start)
        {
            GameManager.instance.StartGame();
            GameplayUI.SetActive(true);
            TapToPlayUI.SetActive(false);
            AdManager.instence.ShowInterstitial();
        }
    }

    internal void OnCoinCollected()
    {
		// With the coin doubler active, each coin counts as 2 in every tally, including missions
		// and awards.
		if(PlayerPowerManager.instance.isCoinDoublerActive)
		{
			coinsCollected+=2;
			currentFillBarCount+=2;
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 2);
			if(MissionPanel.instance.isCoinsIncluded)
			{
				MissionPanel.instance.UpdateMissionCoinsCollected(2);
			}
			if(AwardsScripts.instance.isCoinsAwardsIncluded)
			{
				AwardsScripts.instance.UpdateCoinAwardCollectedCount(2);
			}
		}
		else
		{
			coinsCollected++;
			currentFillBarCount++;
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 1);
            if (MissionPanel.instance.isCoinsIncluded)
			{
				MissionPanel.instance.UpdateMissionCoinsCollected(1);
			}
			if(AwardsScripts.instance.isCoinsAwardsIncluded)
			{
				AwardsScripts.instance.UpdateCoinAwardCollectedCount(1);
			}
		}
		coinText.text = coinsCollected.ToString();
		// The bar shows currentFillBarCount divided by totalFillBarOnCoinCount, for example 10 of
		// 40 gives 0.25. The float cast avoids integer division. Once the bar reaches 1 it stops
		// updating.
		if(coinFillBar.fillAmount < 1)
			coinFillBar.fillAmount = (float)currentFillBarCount / totalFillBarOnCoinCount;
        
    }

	void Update()
	{
        if (Game.gameState != Game.GameState.GameOver)
        {
            if (Game.gameState == Game.GameState.Playing)
            {
                // currentTime is set in Start. If play begins more than repeatRate seconds later,
                // the first tick comes at once.
                if (currentTime + repeatRate < Time.time)
                {
                    currentTime = Time.time;
                    AddScore();
                }
            }
        }
		// While the bar is not full, both blink images are forced off every frame.
		if (coinFillBar.fillAmount < 1) 
		{
			blink1 = false;
			blink2 = false;
			image2.SetActive (false);
			image1.SetActive (false);
		}

		// The check flag makes the full bar start the blink cycle only once.
		if (coinFillBar.fillAmount >= 1 && check == false) 
		{
			imageBlink = true;
			StartCoroutine ("BlinkImage");
			check = true;
		}

		// The coroutine sets callCoroutine at the end of each cycle, and this starts the next
		// cycle, so the blinking repeats.
		if (callCoroutine == true) 
		{
			StartCoroutine ("BlinkImage");
			callCoroutine = false;
		}

		if (blink1 == true) 
		{
			image1.SetActive (true);
			image2.SetActive (false);
		}
		if (blink2 == true) 
		{
			image2.SetActive (true);
			image1.SetActive (false);
		}
        levelCoins.text = coinsCollected.ToString();
        totalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        TotalScore.text = PlayerPrefs.GetInt("TotalScore").ToString();
    }

	private void AddScore()
	{
		scoreMultiplier.text = currentScoreMultiplier * Multiplier + "x";
		score+=(currentScoreMultiplier * Multiplier);
		// The score is clamped so it never drops below zero, even when the per-tick amount is
		// negative.
		score = Mathf.Max(0,score);
        scoreText.text = score.ToString();
        PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore")+(currentScoreMultiplier * Multiplier));
	}

	internal void OnGameStart()
	{
		// The camera's gameStarted flag is cleared and the camera enabled. The saved player is
		// placed at (0, 0.42, 2) with no rotation before play begins.
		Camera.main.GetComponent<CameraFollowScript>().gameStarted = false;
		Camera.main.GetComponent<CameraFollowScript>().enabled = true;
		GameManager.instance.Players[PlayerPrefs.GetInt("SelectedCharacter")].transform.position = new Vector3(0, 0.42f, 2);
		GameManager.instance.Players[PlayerPrefs.GetInt("SelectedCharacter")].transform.rotation = Quaternion.identity; 
		StartGame();
	}


	public void StartGame() 
	{
		Game.gameState = Game.GameState.Playing;
		
        scoreText.gameObject.SetActive(true);
		
        PlayerAnimationController.instance.PlayRunAnimation();
    }
	
	public void MainMenuButtonClicked()
	{
		Application.LoadLevel("Main Menu");
	}
	
	internal void RestartButtonClicked()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	internal void ShowGameOverPopup()
    {
        GameplayUI.SetActive(false);
		// Only the model at the saved index is switched on. The other models keep their current
		// state.
		for (int i = 0; i < player.Length; i++) 
		{
			if (i == PlayerPrefs.GetInt ("SelectedCharacter")) 
			{
				player [i].SetActive (true);
			}
		}
        instance.GameplayUI.SetActive(true);
        gameoverpopo.SetActive(true);
        gameovercam.SetActive(true);
        PauseButton.interactable = false;
       
    }
	internal void ShowMissionStatus(string status)
	{
		missionStatus.text = status;
		// A pending hide is cancelled first, so each status shows its full 3 s.
		CancelInvoke("HideMissionStatus");
		Invoke("HideMissionStatus",3);
	}
	private void HideMissionStatus()
	{
		missionStatus.text = string.Empty;
	}

    
    /// <summary>
    /// Shows image1 for one second and then image2 for one second. It then sets callCoroutine so
    /// that Update starts it again. If imageBlink is false it ends at once.
    /// </summary>
    IEnumerator BlinkImage()
    {
        if(imageBlink == true)
        {
			blink1 = true;
			blink2 = false;
            yield return new WaitForSeconds(1);
			blink1 = false;
			blink2 = true;
            yield return new WaitForSeconds(1);
			callCoroutine = true;
        }else
            yield break;
    }

}
