using UnityEngine;

/// <summary>
/// The runner: moves forward while playing, slides to its lane, jumps, rolls and falls, all through
/// the CharacterController.
/// </summary>
public class PlayerScript : MonoBehaviour {
	public static PlayerScript instance;
	internal CharacterController controller;
	public GameObject playerFBX;
	public GameObject Shield;
	public float rollDuration = 0.8f;
	public float blinkDuration = 1.5f;
	internal float baseHeight;
	internal int currentLane = 1;
	internal int previousLane = 1;
	internal bool isRolling;
	internal bool isBlinking;
	float verticalSpeed;

	void Awake () {
		instance = this;
		controller = GetComponent<CharacterController>();
	}

	void Update () {
		if (Game.gameState != Game.GameState.Playing) {
			return;
		}
		GameManager settings = GameManager.instance;
		float speed = settings.playerStartSpeed;
		float y = transform.position.y;
		if (PlayerPowerManager.instance.isJetpackEnabled) {
			speed *= settings.speedBoostDueToJetPack;
			verticalSpeed = 0;
			y = Mathf.MoveTowards(y, settings.jetPackHeight, settings.gravity * Time.deltaTime);
		} else {
			verticalSpeed -= settings.gravity * Time.deltaTime;
			y += verticalSpeed * Time.deltaTime;
		}
		float x = Mathf.MoveTowards(transform.position.x, settings.lanePositions[currentLane], settings.playerLeftRightSpeed * Time.deltaTime);
		controller.Move(new Vector3(x, y, transform.position.z + speed * Time.deltaTime) - transform.position);
		if (controller.isGrounded) {
			verticalSpeed = 0;
			baseHeight = transform.position.y;
		}
	}

	internal void LeftSwiped () {
		previousLane = currentLane;
		currentLane = Mathf.Max(currentLane - 1, 0);
	}

	internal void RightSwiped () {
		previousLane = currentLane;
		currentLane = Mathf.Min(currentLane + 1, GameManager.instance.lanePositions.Length - 1);
	}

	internal void UpSwiped () {
		if (!controller.isGrounded || PlayerPowerManager.instance.isJetpackEnabled) {
			return;
		}
		verticalSpeed = GameManager.instance.jumpHeight;
		PlayClip("Jump", 2 * GameManager.instance.jumpHeight / GameManager.instance.gravity);
	}

	internal void DownSwiped () {
		if (PlayerPowerManager.instance.isJetpackEnabled) {
			return;
		}
		// In the air the runner first drops to the ground.
		if (!controller.isGrounded) {
			verticalSpeed = -GameManager.instance.gravity;
		}
		isRolling = true;
		PlayClip("Roll", rollDuration);
	}

	/// <summary>
	/// Plays the clip; PlayerAnimationController goes back to running after the given time.
	/// </summary>
	void PlayClip (string clip, float time) {
		playerFBX.GetComponent<Animation>().Play(clip);
		PlayerAnimationController.instance.CancelInvoke("PlayRunAnimation");
		PlayerAnimationController.instance.Invoke("PlayRunAnimation", time);
	}

	/// <summary>
	/// After a shielded hit the runner blinks for blinkDuration and hits are ignored meanwhile.
	/// </summary>
	internal void BlinkPlayer () {
		isBlinking = true;
		InvokeRepeating("Blink", 0, 0.1f);
		Invoke("StopBlink", blinkDuration);
	}

	void Blink () {
		playerFBX.GetComponent<Renderer>().enabled = !playerFBX.GetComponent<Renderer>().enabled;
	}

	void StopBlink () {
		CancelInvoke("Blink");
		playerFBX.GetComponent<Renderer>().enabled = true;
		isBlinking = false;
	}
}
