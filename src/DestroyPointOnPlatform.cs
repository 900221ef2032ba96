/*
 * Every second, has the platform manager reposition the parent platform once this point is behind
 * the camera.
 */
using UnityEngine;

public class DestroyPointOnPlatform : MonoBehaviour {
	void Start () {
		InvokeRepeating("CheckForCameraPosition",1,1);
	}

	void CheckForCameraPosition () {
		if (transform.position.z < Camera.main.transform.position.z) {
			PlatformManager.instance.RePosition(transform.parent);
		}
	}
}
