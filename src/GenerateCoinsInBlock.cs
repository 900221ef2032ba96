/*
 * Scatters coin rows over a block using the same lane arrays as its BlockScript. Any slot that is
 * empty or holds a barricade gets, with even odds, a row of three pooled coins. The row starts
 * three units past that slot's obstacle position.
 */
using UnityEngine;

public class GenerateCoinsInBlock : MonoBehaviour {
	BlockScript myBlockScript;
	ItemType[] leftLaneItem,centreLaneItem,rightLaneItem;
	int noOfCoinInOneRow = 3;
	
	void Start () {
		
		myBlockScript = GetComponent<BlockScript>();
		leftLaneItem = myBlockScript.leftLaneItem;
		centreLaneItem = myBlockScript.centerLaneItem;
		rightLaneItem = myBlockScript.rightLaneItem;
		GenerateCoins();
	}
	
	void GenerateCoins () {
		// The loop bound comes from the left array, so all three arrays are expected to share its
		// length.
		for (int i=0; i < myBlockScript.leftLaneItem.Length; i++) {
			if (leftLaneItem[i] == ItemType.None || leftLaneItem[i] == ItemType.Barigade) {
				GenerateCoins(0,i);
			}
			if (centreLaneItem[i] == ItemType.None || centreLaneItem[i] == ItemType.Barigade) {
				GenerateCoins(1,i);
			}
			if (rightLaneItem[i] == ItemType.None || rightLaneItem[i] == ItemType.Barigade) {
				GenerateCoins(2,i);
			}
		}
	}
	
	void GenerateCoins (int laneIndex,int positionIndex) {
		if (Random.value < 0.5f) {
			return;
		}
		float xPos = GameManager.instance.lanePositions[laneIndex];
		float yPos = 0;
		float zPos = 0;
		for (int i=0; i<noOfCoinInOneRow; i++) {
			zPos = transform.position.z + (positionIndex * myBlockScript.trainLength) + myBlockScript.initialTrainGap+3;
			// Example: for slot 1 with the default gaps, the coins sit at block z + 43, 43 + g and
			// 43 + 2g, where g is gapBetweenCoins.
			zPos += i * GameManager.instance.gapBetweenCoins;
			
			GameObject coin = ObjectPoolingManager.instance.coinPool.GetObject();
			coin.transform.position = new Vector3 (xPos,yPos,zPos);
			coin.SetActive(true);
		}
	}
}
