/*
 * Main menu that initializes ads, grants a first-launch key, and starts gameplay on Play.
 */
using UnityEngine;

public class MainMenuScreen : MonoBehaviour 
{
	public AudioSource tapAudio;
	void Start()
	{
		//Initialize Ads
		AdManager.instence.InitialAds();

		// A missing key reads as 0, so this runs until the flag is saved as 1.
		if (PlayerPrefs.GetInt("PlayedForFirstTime") == 0)
		{
			PlayerPrefs.SetInt("PlayedForFirstTime", 1);
			PlayerPrefs.SetInt("KeysCount", PlayerPrefs.GetInt("KeysCount") + 1);
		}
	}

	// Play Button
	public void PlayButtonClicked()
	{
		// Loading Game Play Scene
		tapAudio.Play();
		AdManager.instence.ShowUnityAd();
		Application.LoadLevel("Game Play");
	}
}
