/*
 * Lays out a chain of platforms, with each platform placed at the "Spwan Point" child of the one
 * before it. The spawnPoint field is the shared cursor for the end of the chain. At start,
 * minNoOfPlatform random prefabs are spawned 0.1 seconds apart. RePosition later moves a passed
 * platform to the end of the chain, so platforms are reused. Each placement also asks BlockManager
 * for blocks at that platform.
 */
using UnityEngine;
using System.Collections;

public class PlatformManager : MonoBehaviour {

    public static PlatformManager instance;

    public Vector3 startPos;
    public GameObject[] platform;
    public int minNoOfPlatform = 4;

    internal Vector3 spawnPoint;
    public ArrayList platformArrayList;
    private int Count;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        platformArrayList = new ArrayList();
        GenerateNewPlatforms();
    }

    internal void GenerateNewPlatforms()
    {
        // Resets the cursor so a new chain starts from startPos.
        spawnPoint = startPos;
        StartCoroutine(GenerateInitialPlatforms());
    }

    IEnumerator GenerateInitialPlatforms() 
    {
        for (int i = 0; i < minNoOfPlatform; i++) 
        {
            Count++;
            int randomPlatform = Random.Range(0, platform.Length);
            GameObject newPlatform = Instantiate(platform[randomPlatform], spawnPoint, Quaternion.identity);
            newPlatform.transform.tag = "Platforms";
            // The child's world position becomes the next platform's position, so platforms join
            // end to end.
            spawnPoint = newPlatform.transform.Find("Spwan Point").position;
            platformArrayList.Add(newPlatform);
            BlockManager.instance.GenerateBlock(newPlatform.transform.position);
            yield return new WaitForSeconds(0.1f);
        }
       
    }

    internal void RePosition(Transform passedPlatform)
    {
        // The recycled platform moves to the end of the chain and its spawn point becomes the new
        // cursor. Power-ups are placed at that new cursor.
        passedPlatform.position = spawnPoint;
        spawnPoint = passedPlatform.Find("Spwan Point").position;
		BlockManager.instance.GenerateBlock (passedPlatform.position);
        PowerUpGenerator.instance.GenerateRandomPower(spawnPoint);
  }
}
