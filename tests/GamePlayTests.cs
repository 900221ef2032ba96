using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GamePlayTests : GameTest
{
	/// <summary>
	/// Counts the enabled objects in a pool; objectArrayList is an untyped ArrayList, so its items
	/// are cast to GameObject first.
	/// </summary>
	static int Active (ObjectPooling pool) { return pool.objectArrayList.Cast<GameObject>().Count(o => o.activeSelf); }

	[Fact]
	public void LevelChainsPlatformsAndRecyclesWhatThePlayerPassed () {
		Play(emptyRoad: false);
		ArrayList platforms = PlatformManager.instance.platformArrayList;
		// Four platforms laid end to end, 100 apart, starting at z 0.
		Assert.Equal(new[] { 0f, 100, 200, 300 }, platforms.Cast<GameObject>().Select(p => p.transform.position.z));
		Assert.True(Active(Pools.redTrainPool) + Active(Pools.greenTrainPool) > 0 && Active(Pools.slantTrainPool) > 0);
		Assert.True(Active(Pools.smallBarigadePool) + Active(Pools.largeBarigadePool) > 0 && Active(Pools.coinPool) > 0);
		// The jetpack carries the runner over everything while the level moves ahead.
		GameManager.instance.powerDuration = 60;
		PlayerPowerManager.instance.EnableJetPack();
		Host.Wait(3);
		// After three seconds of flight the platform that was first sits at 400, one platform
		// length past the last one, so passed platforms are moved ahead rather than made anew.
		Assert.Equal(400, ((GameObject)platforms[0]).transform.position.z);
		Assert.True(PowerUpGenerator.instance.isPowerOnScreen);
		// A power-up that was picked up is destroyed, and the next one can come.
		Object.Destroy(Engine.Find<DestroyPowerUp>().Single().transform.parent.gameObject);
		// The short wait lets the frame end so the destroyed power-up is gone; otherwise Single
		// would find two DestroyPowerUp objects and throw.
		Host.Wait(0.1f);
		PowerUpGenerator.instance.GenerateRandomPower(new Vector3(0, 0, 600));
		Assert.Equal(600, Engine.Find<DestroyPowerUp>().Single().transform.position.z);
		// Each pooled object checks once a second, and the runner flies 100 a second.
		float cameraZ = Camera.main.transform.position.z;
		// The 110 allows one second of flight between checks, plus a margin.
		Assert.All(new[] { Pools.redTrainPool, Pools.greenTrainPool, Pools.slantTrainPool, Pools.smallBarigadePool, Pools.largeBarigadePool, Pools.coinPool },
			pool => Assert.DoesNotContain(pool.objectArrayList.Cast<GameObject>(), o => o.activeSelf && o.transform.position.z < cameraZ - 110));
	}

	[Fact]
	public void TapToPlayStartsTheRunOnce () {
		// The half-second wait gives the scene load time to take effect before the state is read.
		Do("click MainMenuScreen.PlayButtonClicked", "wait 0.5");
		Assert.Equal(Game.GameState.Start, Game.gameState);
		Do("click GamePlayGUI.TapToPlay");
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.Equal("Run", Runner.GetComponent<Animation>().clip);
		Assert.True(Shown(Gui.GameplayUI) && !Gui.TapToPlayUI.activeSelf);
		// The ad request count is taken after the first tap; an equal count after the second tap
		// shows that the repeated tap did nothing.
		int ads = AdManager.instence.requests.Count;
		Host.Wait(0.5f);
		Do("click GamePlayGUI.TapToPlay");
		Assert.Equal(ads, AdManager.instence.requests.Count);
		// The runner moves 50 a second, so half a second carries it about 25, past 20.
		Assert.True(Runner.transform.position.z > 20);
	}

	[Fact]
	public void RunnerMovesAndScoreTicksByBothMultipliers () {
		// The multiplier is saved before Play so the run starts with it.
		PlayerPrefs.SetInt("CurrentScoreMultiplier", 3);
		Play();
		float z = Runner.transform.position.z;
		Host.Wait(1);
		Assert.Equal(z + 50, Runner.transform.position.z, 0);
		// About ten score ticks in one second, each worth 3, gives 30; 27 to 33 allows one tick
		// either way, and every total stays a multiple of 3.
		Assert.InRange(Gui.score, 27, 33);
		Assert.Equal(0, Gui.score % 3);
		Assert.Equal(Gui.score.ToString(), Gui.scoreText.text);
		Assert.Equal("3x", Gui.scoreMultiplier.text);
		Assert.Equal(Gui.score, PlayerPrefs.GetInt("TotalScore"));
	}

	[Fact]
	public void SwipesChangeLaneWithinTheRoadAndCountForTheMission () {
		// With missions 0 to 2 marked done, the swipes count towards mission 3.
		for (int i = 0; i < 3; i++) {
			Mission.instance.MissionsCount[i].isCompleted = true;
		}
		Play();
		Do("swipe left", "wait 0.3");
		Assert.Equal(0, Runner.currentLane);
		// Lanes 0, 1 and 2 sit at x -7, 0 and 7, and the runner starts in lane 1.
		Assert.Equal(-7, Runner.transform.position.x);
		// A left swipe in lane 0 keeps the runner there, yet the mission counter below still
		// counts it, giving 2.
		Do("swipe left");
		Assert.Equal(0, Runner.currentLane);
		// Three right swipes from lane 0 stop at lane 2, the edge of the road.
		Do("swipe right", "swipe right", "swipe right", "wait 0.5");
		Assert.Equal(2, Runner.currentLane);
		Assert.Equal(7, Runner.transform.position.x);
		Assert.True(Mission.instance.MissionsCount[3].TasksCount[2].taskCompleted);
		Assert.Equal(2, PlayerPrefs.GetInt("SwipeLeftCollectedMission3Task3"));
	}

	[Fact]
	public void JumpClearsASmallBarricadeAndCountsForTheMission () {
		Play();
		// A small barricade in the runner's lane, 15 ahead, is reached while the jump is in the
		// air.
		Place(Pools.smallBarigadePool, 1, 15);
		Do("swipe up");
		Assert.True(Runner.transform.position.y > 2);
		Assert.Equal("Jump", Runner.GetComponent<Animation>().clip);
		Host.Wait(1);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		// One second is enough for the jump to land on the ground plane.
		Assert.True(Runner.controller.isGrounded);
		Assert.Equal(1, PlayerPrefs.GetInt("JumpsCollectedMission0Task1"));
	}

	[Fact]
	public void RollPassesUnderALargeBarricadeAndCountsForTheMission () {
		// Marking mission 0 done makes the roll count towards mission 1.
		Mission.instance.MissionsCount[0].isCompleted = true;
		Play();
		Place(Pools.largeBarigadePool, 1, 20);
		Do("swipe down");
		Assert.True(Runner.isRolling);
		Host.Wait(1);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.False(Runner.isRolling);
		Assert.Equal(1, PlayerPrefs.GetInt("SlidesCollectedMission1Task0"));
		HitTrain();
		// Once the roll has ended, a large barricade 10 ahead ends the run within 0.3 seconds.
		Place(Pools.largeBarigadePool, 1, 10);
		Host.Wait(0.3f);
		Assert.Equal(Game.GameState.GameOver, Game.gameState);
	}

	[Fact]
	public void SwipeAngleRanges () {
		Play();
		Vector3 from = new Vector3(400, 300, 0);
		// Down and to the left at 50 degrees from left is a roll; a slant up at 30 is left.
		Host.Swipe(from, from + new Vector3(-64, -77, 0));
		Assert.True(Runner.currentLane == 1 && Runner.isRolling);
		Host.Wait(1);
		// This swipe is only about 14 long at 45 degrees and leaves the lane as it was.
		Host.Swipe(from, from + new Vector3(10, 10, 0));
		Assert.Equal(1, Runner.currentLane);
		// The vector (-87, 50) is about 100 long at 30 degrees above the left axis, which reads as
		// a left swipe.
		Host.Swipe(from, from + new Vector3(-87, 50, 0));
		Assert.Equal(0, Runner.currentLane);
	}

	[Fact]
	public void CoinCountsEverywhereAndTwiceWithTheDoubler () {
		Play();
		// At 50 a second the runner reaches a coin 5 ahead well within the 0.3-second wait.
		GameObject coin = Place(Pools.coinPool, 1, 5);
		Host.Wait(0.3f);
		Assert.False(coin.activeSelf);
		Assert.Equal(1, Gui.coinsCollected);
		Assert.Equal("1", Gui.coinText.text);
		Assert.Equal(1, SoundFxManager.instance.coinCollectSound.plays);
		// Each coin fills a thirtieth of the bar, so 30 coins fill it.
		Assert.Equal(1 / 30f, Gui.coinFillBar.fillAmount);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "TotalCoins", "CoinsCollectedMission0Task0", "CoinAwardCollected" }.Select(PlayerPrefs.GetInt));
		PlayerPowerManager.instance.EnableCoinDoubler();
		// With the doubler on, this coin counts 2, taking the total from 1 to 3.
		Place(Pools.coinPool, 1, 5);
		Host.Wait(0.3f);
		Assert.Equal(3, Gui.coinsCollected);
		Assert.Equal(3, PlayerPrefs.GetInt("TotalCoins"));
	}

	[Fact]
	public void TrainEndsTheRunAndThePopupShowsTheScore () {
		Play();
		Host.Wait(1);
		HitTrain();
		Assert.Equal(Game.GameState.GameOver, Game.gameState);
		Assert.Equal("DeathTwo", Runner.GetComponent<Animation>().clip);
		Assert.False(SoundFxManager.instance.gameMusic.isPlaying);
		Assert.Equal(Gui.score, PlayerPrefs.GetInt("BestScore"));
		float z = Runner.transform.position.z;
		Host.Wait(0.5f);
		// The game-over popup appears between 0.5 and 1.1 seconds after the hit.
		Assert.False(Gui.gameoverpopo.activeSelf);
		Host.Wait(0.6f);
		Assert.True(Shown(Gui.gameoverpopo));
		Assert.Equal(Gui.scoreText.text, GameOverPopupScript.instance.scoreText.text);
		// The runner stays where it crashed while the popup appears.
		Assert.Equal(z, Runner.transform.position.z);
	}

	[Fact]
	public void ShieldJetpackAndSideBumpSaveTheRun () {
		Play();
		PlayerPowerManager.instance.EnableShield();
		Assert.True(Runner.Shield.activeSelf);
		// The shield absorbs one train hit and is used up by it, and the runner then blinks for a
		// while.
		HitTrain();
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.False(Runner.Shield.activeSelf);
		Assert.True(Runner.isBlinking);
		Host.Wait(1.5f);
		Assert.False(Runner.isBlinking || !Runner.GetComponent<Renderer>().enabled);

		// A green train 2 behind in lane 0 sits beside the runner, so a left swipe bumps it back
		// to lane 1 without ending the run.
		Place(Pools.greenTrainPool, 0, -2);
		Do("swipe left", "wait 0.3");
		Assert.Equal(1, Runner.currentLane);
		Assert.Equal(0, Runner.transform.position.x);
		Assert.Equal(Game.GameState.Playing, Game.gameState);

		// While flying, neither a train hit nor a small barricade in the lane ends the run.
		PlayerPowerManager.instance.EnableJetPack();
		HitTrain();
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Place(Pools.smallBarigadePool, 1, 10);
		Host.Wait(0.3f);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
	}

	[Fact]
	public void MagnetAndJetpackWorkEndOnTimeAndCount () {
		// Marking mission 0 done makes the power-ups count towards mission 1.
		Mission.instance.MissionsCount[0].isCompleted = true;
		Play();
		PlacePowerUp("MagnetPower", 5);
		Host.Wait(0.2f);
		Assert.True(PlayerPowerManager.instance.isMagnetEnabled);
		Assert.Equal("RunMagnet", Runner.GetComponent<Animation>().clip);
		// The coin is in lane 0 while the runner stays in lane 1, so only the magnet can collect
		// it.
		Place(Pools.coinPool, 0, 12);
		Host.Wait(0.5f);
		Assert.Equal(1, Gui.coinsCollected);
		// The magnet has run out by about 7.7 seconds after pickup, and the clip goes back to Run.
		Host.Wait(7);
		Assert.False(PlayerPowerManager.instance.isMagnetEnabled);
		Assert.Equal("Run", Runner.GetComponent<Animation>().clip);

		PlacePowerUp("JatPackPower", 5);
		float z = Runner.transform.position.z;
		Host.Wait(1);
		Assert.True(PlayerPowerManager.instance.isJetpackEnabled && PlayerPowerManager.instance.inPowerUpMode);
		Assert.Equal("Flying", Runner.GetComponent<Animation>().clip);
		// The runner flies at height 30 and covers more than 80 in a second, against 50 when
		// running.
		Assert.Equal(30, Runner.transform.position.y);
		Assert.True(Runner.transform.position.z - z > 80);
		Host.Wait(0.5f);
		// Ten more coins are collected during the flight, on top of the one the magnet drew in.
		Assert.Equal(11, Gui.coinsCollected);
		Host.Wait(5.8f);
		// About 7.3 seconds after pickup the jetpack has just turned off, and within one more
		// second the flag clears and the runner is back on the ground.
		Assert.True(PlayerPowerManager.instance.isJetPackJustTurnedOff);
		Host.Wait(1);
		Assert.False(PlayerPowerManager.instance.isJetpackEnabled || PlayerPowerManager.instance.isJetPackJustTurnedOff);
		Assert.Equal(0, Runner.transform.position.y);
		Assert.Equal("Run", Runner.GetComponent<Animation>().clip);
		Assert.True(Mission.instance.MissionsCount[1].TasksCount[1].taskCompleted && Mission.instance.MissionsCount[1].TasksCount[2].taskCompleted);
	}

	[Fact]
	public void ShieldDoublerAnd2xWorkEndOnTimeAndCount () {
		// Marking missions 0 and 1 done makes these power-ups count towards mission 2.
		Mission.instance.MissionsCount[0].isCompleted = Mission.instance.MissionsCount[1].isCompleted = true;
		Play();
		PlacePowerUp("Shield", 5);
		PlacePowerUp("CoinDoubler", 10);
		PlacePowerUp("2xMultiplier", 15);
		Host.Wait(0.5f);
		Assert.True(Runner.Shield.activeSelf && PlayerPowerManager.instance.isCoinDoublerActive);
		Assert.True(Gui.is2xMultiplier && Shown(Gui.image2x.gameObject));
		Assert.Equal(2, Gui.Multiplier);
		Host.Wait(0.2f);
		// The 2x power-up doubles the shown multiplier, so a current multiplier of 1 reads "2x".
		Assert.Equal(Gui.currentScoreMultiplier * 2 + "x", Gui.scoreMultiplier.text);
		CoinScript coin = Place(Pools.coinPool, 0, 40).GetComponent<CoinScript>();
		Host.Wait(0.1f);
		// Under the doubler a coin shows its second renderer in place of the usual one.
		Assert.True(Shown(coin.coinRenderer2) && !coin.coinRenderer.activeSelf);
		Host.Wait(7);
		Assert.False(Runner.Shield.activeSelf || PlayerPowerManager.instance.isCoinDoublerActive || Gui.is2xMultiplier || Gui.image2x.gameObject.activeSelf);
		Assert.Equal(1, Gui.Multiplier);
		Assert.True(Mission.instance.MissionsCount[2].isCompleted);
	}

	[Fact]
	public void DoubleTapSpendsOnlyAFullCoinBar () {
		Play();
		// A double tap with an empty bar grants nothing.
		Do("doubletap");
		PlayerPowerManager powers = PlayerPowerManager.instance;
		bool AnyPower () { return powers.isMagnetEnabled || powers.isJetpackEnabled || powers.isCoinDoublerActive || Gui.is2xMultiplier || Runner.Shield.activeSelf; }
		Assert.False(AnyPower());
		for (int i = 0; i < 30; i++) {
			// Coins spaced 3 apart run from z 5 to 92, and two seconds at 50 a second covers 100,
			// so all 30 are collected and the bar is full.
			Place(Pools.coinPool, 1, 5 + 3 * i);
		}
		Host.Wait(2);
		Assert.Equal(1, Gui.coinFillBar.fillAmount);
		Assert.True(Gui.image1.activeSelf || Gui.image2.activeSelf);
		// A double tap on a full bar grants a power and empties the bar.
		Do("doubletap");
		Assert.True(AnyPower());
		Assert.Equal(0, Gui.coinFillBar.fillAmount);
		Assert.Equal(0, Gui.currentFillBarCount);
		Host.Wait(0.1f);
		Assert.False(Gui.image1.activeSelf || Gui.image2.activeSelf);
	}

	[Fact]
	public void PauseFreezesAndResumeCountsDown () {
		Play();
		Do("click MissionPanel.PauseBtnClicked");
		Assert.Equal(Game.GameState.Pause, Game.gameState);
		// Pausing sets timeScale to 0, which is why the runner does not move during the one-second
		// wait.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Task").Length);
		float z = Runner.transform.position.z;
		Host.Wait(1);
		Assert.Equal(z, Runner.transform.position.z);
		Do("click MissionPanel.CancelButtonClicked");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Task"));
		// Resuming counts down from 3; after 2.1 seconds it shows 1 and the game is still paused,
		// and play resumes within one more second.
		Assert.Equal("3", Gui.resumeCounter.text);
		Host.Wait(2.1f);
		Assert.Equal("1", Gui.resumeCounter.text);
		Assert.Equal(Game.GameState.Pause, Game.gameState);
		Host.Wait(1);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Host.Wait(0.4f);
		Assert.True(Runner.transform.position.z > z);
		Assert.Equal("Run", Runner.GetComponent<Animation>().clip);
		Do("click MissionPanel.PauseBtnClicked", "click MissionPanel.MainMenu");
		Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
		// Leaving for the main menu from pause puts timeScale back to 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MissionFinishedAcrossRunsRaisesTheMultiplier () {
		Play();
		// Three jumps, half a second apart, complete task 1 of mission 0.
		Do("swipe up", "wait 0.5", "swipe up", "wait 0.5", "swipe up", "wait 0.5");
		Assert.True(Mission.instance.MissionsCount[0].TasksCount[1].taskCompleted);
		HitTrain();
		Host.Wait(1.1f);
		Do("click GameOverPopupScript.RestartButtonClicked");
		EmptyRoad();
		Do("wait 0.5", "click GamePlayGUI.TapToPlay", "wait 0.2");
		// With the doubler, 13 coins count 26 and jump past the target of 25.
		PlayerPowerManager.instance.EnableCoinDoubler();
		for (int i = 0; i < 13; i++) {
			Place(Pools.coinPool, 1, 5 + 3 * i);
		}
		Host.Wait(1);
		Assert.True(Mission.instance.MissionsCount[0].isCompleted);
		// Finishing mission 0 raises the saved score multiplier from 1 to 2 and the GUI follows.
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentScoreMultiplier"));
		Assert.Equal(2, Gui.currentScoreMultiplier);
		Do("click MissionPanel.PauseBtnClicked");
		// The next mission lists three tasks, against two before.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Task").Length);
		Do("click MissionPanel.CancelButtonClicked", "wait 3.5");

		// Three rolls plus a magnet and a jetpack finish mission 1, raising the multiplier to 3.
		Do("swipe down", "wait 1", "swipe down", "wait 1", "swipe down", "wait 1");
		PlayerPowerManager.instance.EnableMagnet();
		PlayerPowerManager.instance.EnableJetPack();
		Host.Wait(0.1f);
		Assert.True(Mission.instance.MissionsCount[1].isCompleted);
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentScoreMultiplier"));
	}

	[Fact]
	public void GameOverIsHandledOnceAndBestScoreNeverFalls () {
		Play();
		Host.Wait(2);
		HitTrain();
		int best = PlayerPrefs.GetInt("BestScore");
		Assert.True(best > 0);
		Gui.score = best + 100;
		// A second game-over call carrying a higher score does not change the best score, so the
		// end of a run is handled once.
		GameManager.instance.GameIsOver();
		Assert.Equal(best, Game.bestScore);
		Host.Wait(1.1f);
		Do("click GameOverPopupScript.RestartButtonClicked");
		EmptyRoad();
		Host.Wait(0.1f);
		Assert.Equal(Game.GameState.Start, Game.gameState);
		Assert.Equal(0, Gui.score);
		Do("wait 0.5", "click GamePlayGUI.TapToPlay", "wait 0.2");
		HitTrain();
		// The second run starts from 0 and ends sooner, so the saved best score keeps the first
		// run's value.
		Assert.Equal(best, PlayerPrefs.GetInt("BestScore"));
		Host.Wait(1.1f);
		Do("click GameOverPopupScript.mainmenubuttonclicked");
		// Leaving through the game-over popup's main menu button requests an interstitial ad.
		Assert.Equal("ShowInterstitial", AdManager.instence.requests.Last());
		Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void CameraFollowsTheLaneSmoothlyAndTheHeightWhenFlying () {
		Play();
		Do("swipe left");
		float x = Camera.main.transform.position.x;
		// Right after the swipe the camera is part way to the new lane, not yet at -7.
		Assert.InRange(x, -6.9f, -0.1f);
		Host.Wait(3);
		Assert.Equal(-7, Camera.main.transform.position.x, 1);
		Do("swipe up", "wait 0.1");
		// On a jump the camera sits at height 10, and with the jetpack at 40, which is the flight
		// height 30 plus the same 10.
		Assert.Equal(10, Camera.main.transform.position.y);
		PlayerPowerManager.instance.EnableJetPack();
		Host.Wait(1);
		Assert.Equal(40, Camera.main.transform.position.y);
	}
}
