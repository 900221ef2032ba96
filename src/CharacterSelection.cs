/*
 * Drives the menu's character screen. The saved character index, stored under the PlayerPrefs key
 * "SelectedCharacter", is shown in two parallel arrays: preview models (Characters) and main-menu
 * models (MainMenuCharacters). Both arrays are read with the same index, so they must match in
 * length and order. Me and Back switch between the main menu and the character panel by toggling
 * the same objects in opposite directions. ShowCharacter previews a character, and SelectCharacter
 * saves whichever preview is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour {

    public static CharacterSelection instance;
    public GameObject SelectBtn;
    public GameObject SelectedBtn;
    public GameObject titleImage;
    public GameObject MePanel;
    public GameObject[] Characters, MainMenuCharacters;
    public GameObject SelectionButton, MeBtn, MissionBtn, CharacterCamera, TapToStart, rateus, morefun;
    public AudioSource TapAudio;
    public GameObject bgpicture;

    void Awake () 
	{
        instance = this;	
	}

    private void Start()
    {
        AdManager.instence.InitialAds();
        // PlayerPrefs.GetInt returns 0 when the key is missing, so on a first run character 0 is
        // shown.
        Characters[PlayerPrefs.GetInt("SelectedCharacter")].SetActive(true);
        MainMenuCharacters[PlayerPrefs.GetInt("SelectedCharacter")].SetActive(true);
        SelectedBtn.SetActive(true);
    }

	public void Me()
    {
        TapAudio.Play();
        TapToStart.SetActive(false);
        rateus.SetActive(false);
        morefun.SetActive(false);
        bgpicture.SetActive(false);
        CharacterCamera.SetActive(true);
        MePanel.SetActive(true);
        MeBtn.SetActive(false);
        MissionBtn.SetActive(false);
        titleImage.SetActive(false);
    }


    public void Back()
    {
        TapAudio.Play();
        TapToStart.SetActive(true);
        bgpicture.SetActive(true);
        rateus.SetActive(true);
        morefun.SetActive(true);
        CharacterCamera.SetActive(false);
        MeBtn.SetActive(true);
        MissionBtn.SetActive(true);
        MePanel.SetActive(false);
        titleImage.SetActive(true);
        AdManager.instence.ShowInterstitial();
    }
    public void ShowCharacter(int index)
    {
        TapAudio.Play();
        // If the requested model is hidden, every model is hidden and then only that one is shown,
        // so exactly one preview stays active.
        if (!Characters[index].activeSelf) 
		{
			for (int i = 0; i < Characters.Length; i++) 
			{
				Characters [i].SetActive (false);
			}
			Characters [index].SetActive (true);
		}

		ScrollController.instance.otherCharacterClicked (index);

        // The Selected button shows only when the previewed character is the saved one. Otherwise
        // the Select button is offered.
        if (Characters[PlayerPrefs.GetInt("SelectedCharacter")].activeSelf == true)
        {
            SelectedBtn.SetActive(true);
            SelectBtn.SetActive(false);
        }
        else
        {
            SelectBtn.SetActive(true);
            SelectedBtn.SetActive(false);
        }
		
    }

    public void SelectCharacter()
    {
        TapAudio.Play();
        // ShowCharacter leaves one preview active, so this saves that model's index.
        for (int i = 0; i < Characters.Length; i++) 
		{
			if (Characters [i].activeSelf) 
			{
                PlayerPrefs.SetInt("SelectedCharacter", i);
                SelectedBtn.SetActive(true);
            }
		}
        // Every menu model is hidden before the saved one is shown, so only one character appears
        // in the menu.
        for (int j = 0; j < MainMenuCharacters.Length; j++)
        {
            MainMenuCharacters[j].SetActive(false);
        }
        MainMenuCharacters[PlayerPrefs.GetInt("SelectedCharacter")].SetActive(true);
        AdManager.instence.ShowChartBoost();
    }
}
