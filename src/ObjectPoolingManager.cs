/*
 * Static access point, set in Awake, to one object pool for each spawnable kind: coins, two train
 * colours, slant trains and two barricade sizes.
 */
using UnityEngine;

public class ObjectPoolingManager : MonoBehaviour {


	public static ObjectPoolingManager instance;
	public ObjectPooling coinPool;
	public ObjectPooling redTrainPool,greenTrainPool;
	public ObjectPooling slantTrainPool;
	public ObjectPooling smallBarigadePool,largeBarigadePool;

	// Use this for initialization
	void Awake () {
		instance = this;
	}
}
