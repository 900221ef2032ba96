/*
 * Follows the target smoothly in LateUpdate, after objects have moved. The x position eases toward
 * the target, and z stays a fixed distance behind it. Height sits on a base height that tracks the
 * player only while grounded, using the jetpack, or just after the jetpack turns off; otherwise it
 * holds the player's stored base height.
 */
using UnityEngine;
using UnityEngine.UI;
[AddComponentMenu("Camera-Control/Smooth Follow")]

public class CameraFollowScript : MonoBehaviour {
	public static CameraFollowScript instance;
	public Transform target;
	private float distance;
	private float height;
    private float currentHeight;
	internal bool gameStarted;
	public float horizontalSpeed = 2.0f; 
	private float currentXPos;
	private float currentBaseHeight;
	public float baseHeight;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start () {
		transform.rotation = Quaternion.Euler(new Vector3(21,0,0));
		transform.position = new Vector3(0,10,-8);
		// Offset captured once from the fixed start position and reused every frame for z.
		distance = transform.position.z - target.position.z;
		height = transform.position.y;
        currentHeight = height;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//Called when objects move
	void LateUpdate () {
		if (!target)
			return;
		currentXPos = Mathf.Lerp(currentXPos, target.position.x, horizontalSpeed * Time.deltaTime);

		baseHeight = PlayerScript.instance.baseHeight;

		if (PlayerScript.instance.controller.isGrounded || PlayerPowerManager.instance.isJetpackEnabled) {
			baseHeight = target.position.y;
		}
		if (PlayerPowerManager.instance.isJetPackJustTurnedOff) {
			baseHeight = target.position.y;
		}

		// Limited to 50 units per second so height changes glide instead of snapping.
		currentBaseHeight = Mathf.MoveTowards(currentBaseHeight, baseHeight, 50 * Time.deltaTime);

		transform.position = new Vector3(currentXPos,currentHeight+currentBaseHeight,target.position.z+distance);
	}
}
