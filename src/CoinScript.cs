/*
 * Spins a pooled coin and shows the second model while the coin doubler is active. Once the
 * player's collector trigger touches it with the magnet on, it moves toward the player every
 * frame.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
	public GameObject coinRenderer;
	public GameObject coinRenderer2;
	bool moveCoinTowardsPlayer;
	public float speed = 50;
	
	void Start () {
		moveCoinTowardsPlayer = false;
	}
	
	void Update () {
		transform.Rotate(Vector3.up * Time.deltaTime * 120);

		if (coinRenderer2.GetComponent<Renderer>().isVisible) {
			if (moveCoinTowardsPlayer) 
				transform.position = Vector3.MoveTowards(transform.position,PlayerScript.instance.transform.position,speed * Time.deltaTime);
		} else {
			if (moveCoinTowardsPlayer) 
				transform.position = Vector3.MoveTowards(transform.position,PlayerScript.instance.transform.position,speed * Time.deltaTime);
		}

		if (PlayerPowerManager.instance.isCoinDoublerActive) {
			coinRenderer.SetActive(false);
			coinRenderer2.SetActive(true);
		} else {
			coinRenderer.SetActive(true);
			coinRenderer2.SetActive(false);
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.CompareTag("CoinCollector")) {
			// The magnet must already be on at contact; the trigger only fires on entry.
			if (PlayerPowerManager.instance.isMagnetEnabled) {
				moveCoinTowardsPlayer = true;
			}
		}
		
	}

	void OnDisable () {
		// Start runs only once, so this reset keeps a coin reused from the pool from drifting
		// toward the player.
		moveCoinTowardsPlayer = false;
	}
}
