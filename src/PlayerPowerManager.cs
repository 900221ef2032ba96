using UnityEngine;

/// <summary>
/// The power-ups on the runner. Each lasts GameManager.powerDuration seconds, and taking it again
/// while it is on starts its time again.
/// </summary>
public class PlayerPowerManager : MonoBehaviour {
	public static PlayerPowerManager instance;
	internal bool isMagnetEnabled;
	internal bool isJetpackEnabled;
	internal bool isJetPackJustTurnedOff;
	internal bool isCoinDoublerActive;
	internal bool inPowerUpMode;

	void Awake () {
		instance = this;
	}

	void Update () {
		// After the jetpack the runner comes down; on landing it runs again.
		if (isJetPackJustTurnedOff && PlayerScript.instance.controller.isGrounded) {
			isJetPackJustTurnedOff = false;
			inPowerUpMode = false;
			PlayerAnimationController.instance.PlayRunAnimation();
		}
	}

	void StartTimer (string endMethod) {
		CancelInvoke(endMethod);
		Invoke(endMethod, GameManager.instance.powerDuration);
	}

	internal void EnableMagnet () {
		isMagnetEnabled = true;
		if (!isJetpackEnabled) {
			PlayerAnimationController.instance.PlayRunAnimation();
		}
		StartTimer("DisableMagnet");
		if (MissionPanel.instance.isMagnetIncluded) {
			MissionPanel.instance.UpdateMissionMagnetsCollected(1);
		}
	}

	void DisableMagnet () {
		isMagnetEnabled = false;
		PlayerAnimationController.instance.OnMagnetDisable();
	}

	/// <summary>
	/// Lays numberOfUpperCoins coins ahead in the runner's lane at the jetpack's height.
	/// </summary>
	internal void EnableJetPack () {
		isJetpackEnabled = true;
		isJetPackJustTurnedOff = false;
		inPowerUpMode = true;
		PlayerScript.instance.isRolling = false;
		PlayerAnimationController.instance.GetComponent<Animation>().Play("Flying");
		Vector3 position = PlayerScript.instance.transform.position;
		for (int i = 0; i < GameManager.instance.numberOfUpperCoins; i++) {
			GameObject coin = ObjectPoolingManager.instance.coinPool.GetObject();
			coin.transform.position = new Vector3(GameManager.instance.lanePositions[PlayerScript.instance.currentLane], GameManager.instance.jetPackHeight, position.z + 40 + i * GameManager.instance.gapBetweenCoins);
			coin.SetActive(true);
		}
		StartTimer("DisableJetPack");
		if (MissionPanel.instance.isJetpacksIncluded) {
			MissionPanel.instance.UpdateMissionJetpcaksCollected(1);
		}
	}

	void DisableJetPack () {
		isJetpackEnabled = false;
		isJetPackJustTurnedOff = true;
	}

	internal void EnableShield () {
		PlayerScript.instance.Shield.SetActive(true);
		StartTimer("DisableShield");
		if (MissionPanel.instance.isShieldsIncluded) {
			MissionPanel.instance.UpdateMissionShieldsCollected(1);
		}
	}

	internal void DisableShield () {
		PlayerScript.instance.Shield.SetActive(false);
	}

	internal void EnableCoinDoubler () {
		isCoinDoublerActive = true;
		StartTimer("DisableCoinDoubler");
		if (MissionPanel.instance.isCoinDoublerIncluded) {
			MissionPanel.instance.UpdateMissionCoinDoublersCollected(1);
		}
	}

	void DisableCoinDoubler () {
		isCoinDoublerActive = false;
	}

	internal void Enable2xMultiplier () {
		GamePlayGUI.instance.Multiplier = 2;
		GamePlayGUI.instance.is2xMultiplier = true;
		GamePlayGUI.instance.image2x.gameObject.SetActive(true);
		StartTimer("Disable2xMultiplier");
		if (MissionPanel.instance.isScoreDoublerIncluded) {
			MissionPanel.instance.UpdateMissionScoreDoublersCollected(1);
		}
	}

	void Disable2xMultiplier () {
		GamePlayGUI.instance.Multiplier = 1;
		GamePlayGUI.instance.is2xMultiplier = false;
		GamePlayGUI.instance.image2x.gameObject.SetActive(false);
	}
}
