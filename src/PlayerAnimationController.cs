using UnityEngine;

public class PlayerAnimationController : MonoBehaviour {
	public static PlayerAnimationController instance;

	internal Animation currentClip;
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	public void PlayRunAnimation () {
		// Rolling is cleared even when the game is not playing.
		PlayerScript.instance.isRolling = false;

		if (Game.gameState != Game.GameState.Playing) {
			return;
		} 
		if (PlayerPowerManager.instance.isMagnetEnabled) {
			// The magnet run clip plays at once, while the plain run cross-fades.
			GetComponent<Animation>().Play("RunMagnet");
		} else {
			GetComponent<Animation>().CrossFade("Run");
		}
	}
	
	/// <summary>
	/// On magnet disable. If game over return. 
	/// If flying animation, then return. Or play run animation
	/// </summary>
	internal void OnMagnetDisable () {
		if (Game.gameState != Game.GameState.Playing) {
			return;
		}

		// Leave flying in place; only return to running otherwise.
		if (GetComponent<Animation>().IsPlaying("Flying")) {
			return;
		} else {
			GetComponent<Animation>().Play("Run");
		}
	}
}
