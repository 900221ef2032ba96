/*
 * Game-over popup that registers itself as the static instance, initializes ads, copies the
 * gameplay score label on start and every frame, and handles the restart and main-menu buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPopupScript : MonoBehaviour
{
	public static GameOverPopupScript instance;
	
	public Text scoreText;
	bool scoreUpdated = false;
	void Awake()
	{
		instance = this;

		//Initialize Ads
		AdManager.instence.InitialAds();
	}

	void Start () 
	{
		scoreText.text = GamePlayGUI.instance.scoreText.text;
	}

	void Update()
	{
		scoreText.text = GamePlayGUI.instance.scoreText.text;
	}
	
	public void RestartButtonClicked()
	{
		// Reloads the active scene by its build index.
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
	}
	
	public void mainmenubuttonclicked () 
	{	
		AdManager.instence.ShowInterstitial();
		// Loading main menu
		UnityEngine.Application.LoadLevel(1);
	}
}
