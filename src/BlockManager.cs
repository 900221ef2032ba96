/*
 * Spawns track blocks at caller-given positions and parents each one under a single container
 * object made in Awake. If test blocks are assigned, they are cycled in order and override
 * everything else. Otherwise the first call uses the first-block prefab and later calls pick a
 * random prefab.
 */
using UnityEngine;

public class BlockManager : MonoBehaviour {
	public static BlockManager instance;
	public GameObject firstBlock;
	public GameObject[] blockPrefabs; //all blocks
	public GameObject[] testBlocks;
	GameObject blockContainer;
	private int count;
	private GameObject tempBlock;
	private bool isFirstBlock = true;
	// Use this for initialization
	void Awake () {
		instance = this;
		blockContainer = new GameObject("All Blocks");
	}
	
	internal void GenerateBlock (Vector3 pos) {
		if (testBlocks.Length > 0) {
			//for test mode
			tempBlock = Instantiate(testBlocks[count], pos, Quaternion.identity);
			tempBlock.transform.parent = blockContainer.transform;
			count += 1;
			// Wraps the index, so with three test blocks count runs 0, 1, 2, 0.
			count %= testBlocks.Length;
			return;
		}
		if (isFirstBlock == true) {
			//to generate first block
			tempBlock = Instantiate(firstBlock, pos, Quaternion.identity);	
			tempBlock.transform.parent = blockContainer.transform;
			isFirstBlock = false;
			return;
		}
		//for other block
		tempBlock = Instantiate(blockPrefabs[Random.Range(0,blockPrefabs.Length)],pos,Quaternion.identity);
		tempBlock.transform.parent = blockContainer.transform;
	}
}
