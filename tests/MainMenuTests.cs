/*
 * Drives the main menu through Host actions (clicks, key presses, waits) and checks scene objects,
 * saved PlayerPrefs values and the ad requests recorded on AdManager.instence. Each test begins
 * from the base class's fresh start with an empty PlayerPrefs file and a fixed seed. Some tests go
 * on into Game Play through Play, so a menu choice can be checked where it takes effect.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	/// <summary>
	/// The character selection singleton that the Me, ShowCharacter, SelectCharacter and Back
	/// clicks act on.
	/// </summary>
	static CharacterSelection Selection { get { return CharacterSelection.instance; } }

	[Fact]
	public void FirstLaunchGrantsOneKeyOnly () {
		// The base constructor has already started the program once, so the key is already saved
		// here.
		Assert.Equal(1, PlayerPrefs.GetInt("KeysCount"));
		// A second start reads KeysCount back from the same file, and the count must stay at one.
		Host.Start();
		Assert.Equal(1, PlayerPrefs.GetInt("KeysCount"));
	}

	[Fact]
	public void PlayAsksForAVideoAdAndLoadsGamePlay () {
		Do("click MainMenuScreen.PlayButtonClicked");
		Assert.Contains("ShowUnityAd", AdManager.instence.requests);
		Assert.Equal("Game Play", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void MePanelHidesTheMenuAndBackRestoresIt () {
		// The menu objects that Me hides and Back shows again, checked by activeSelf since their
		// parents may be inactive.
		GameObject[] menu = { Selection.TapToStart, Selection.rateus, Selection.morefun, Selection.bgpicture, Selection.MeBtn, Selection.MissionBtn, Selection.titleImage };
		Do("click CharacterSelection.Me");
		Assert.All(menu, go => Assert.False(go.activeSelf));
		Assert.True(Shown(Selection.MePanel) && Shown(Selection.CharacterCamera));
		Do("click CharacterSelection.Back");
		Assert.All(menu, go => Assert.True(go.activeSelf));
		Assert.False(Selection.MePanel.activeSelf || Selection.CharacterCamera.activeSelf);
		Assert.Equal("ShowInterstitial", AdManager.instence.requests.Last());
	}

	[Fact]
	public void AwardsTabShowsCoinAwardProgress () {
		MePanelScript me = Engine.Find<MePanelScript>().Single();
		// The progress is set before the tab opens, so the first row reads 40 of 100.
		AwardsScripts.instance.UpdateCoinAwardCollectedCount(40);
		Do("click CharacterSelection.Me", "click MePanelScript.AwardsBtn");
		Assert.True(Shown(me.AwardsPanel));
		Assert.False(me.CharactersPanel.activeSelf);
		Assert.Equal("Collect 100 coins: 40/100", me.awardPanelContentPanel.GetChild(0).GetComponent<Text>().text);
		Do("click MePanelScript.CharactersBtn");
		Assert.True(Shown(me.CharactersPanel));
		Assert.False(me.AwardsPanel.activeSelf);
	}

	[Fact]
	public void ChosenCharacterIsSavedAndRunsInGamePlay () {
		Do("click CharacterSelection.Me", "click CharacterSelection.ShowCharacter 1");
		Assert.True(Selection.Characters[1].activeSelf);
		Assert.False(Selection.Characters[0].activeSelf);
		Assert.Equal(-200f, ScrollController.instance.content.localPosition.x);
		Assert.True(Selection.SelectBtn.activeSelf);
		Assert.False(Selection.SelectedBtn.activeSelf);
		Do("click CharacterSelection.SelectCharacter");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCharacter"));
		Assert.True(Selection.SelectedBtn.activeSelf && Selection.MainMenuCharacters[1].activeSelf);
		Assert.False(Selection.MainMenuCharacters[0].activeSelf);
		Assert.Equal("ShowChartBoost", AdManager.instence.requests.Last());

		Play();
		// Index 1 matches the SelectedCharacter value saved just above.
		Assert.Same(GameManager.instance.Players[1], Runner.gameObject);
		Assert.False(GameManager.instance.Players[0].activeSelf);
		Assert.Same(Runner.transform, CameraFollowScript.instance.target);
		Host.Wait(1);
		// After a second of following, the camera sits 10 units behind the runner on z, compared
		// to one decimal place.
		Assert.Equal(Runner.transform.position.z - 10, Camera.main.transform.position.z, 1);
	}

	[Fact]
	public void ShowingTheSelectedCharacterAgainKeepsItSelected () {
		// With nothing saved, character 0 counts as selected, so showing it again offers no Select
		// button.
		Do("click CharacterSelection.Me", "click CharacterSelection.ShowCharacter 0");
		Assert.True(Selection.Characters[0].activeSelf && Selection.SelectedBtn.activeSelf);
		Assert.False(Selection.SelectBtn.activeSelf);
	}

	[Fact]
	public void MissionsListShowsOneRowPerTaskUntilClosed () {
		Do("click MissionPanel.MissionButtonClicked");
		GameObject[] rows = GameObject.FindGameObjectsWithTag("Task");
		Assert.Equal(new[] { "Collect 25 coins", "Jump 3 times" }, rows.Select(r => r.GetComponentInChildren<Text>().text));
		Assert.All(rows, r => Assert.False(r.GetComponent<Toggle>().isOn));
		Do("click MissionPanel.CancelButtonClicked");
		// FindGameObjectsWithTag finds only active objects, so no Task row may remain active.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Task"));
		Assert.False(MissionPanel.instance.MissionsPanel.activeSelf);
	}

	[Fact]
	public void BackKeyQuits () {
		Do("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void EveryAdRequestReachesTheAdStandIn () {
		Do("click CharacterSelection.Me", "click CharacterSelection.SelectCharacter", "click CharacterSelection.Back");
		Play();
		// Distinct and OrderBy make the check ignore how often and in what order each request
		// came.
		Assert.Equal(new[] { "InitialAds", "ShowChartBoost", "ShowInterstitial", "ShowUnityAd" }, AdManager.instence.requests.Distinct().OrderBy(r => r));
	}
}
