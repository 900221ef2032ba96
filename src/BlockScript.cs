/*
 * Places the obstacles for one block across three lanes from per-lane item arrays; array index i
 * maps to a z offset of initialTrainGap + i*trainLength from the block's position. Start may first
 * swap the left and right arrays, then fills each lane in turn. Trains, slant trains and
 * barricades are taken from the shared object pools, moved into place and activated.
 */
using UnityEngine;

public class BlockScript : MonoBehaviour {
	public static BlockScript instance;
	public ItemType[] leftLaneItem,centerLaneItem,rightLaneItem;
	internal float initialTrainGap = 20;
	internal float trainLength = 20;

	/// <summary>
	/// Colour of the train run being built in the current lane; empty means the next plain train
	/// picks a colour at random.
	/// </summary>
	string currentTrainType = string.Empty;

	void Awake () {
		instance = this;
	}
	
	void Start () {
		SwapLanes();
		PopulateBlocks();
	}

	void SwapLanes () {
		// Half the time the left and right layouts trade places, mirroring the block; the centre
		// lane is left as it is.
		if (Random.value < 0.5f) {
			//swapping arrays
			ItemType[] temp = leftLaneItem;
			leftLaneItem = rightLaneItem;
			rightLaneItem = temp;
		}
	}
	
	internal void PopulateBlocks () {
		PopulateAColumn(leftLaneItem,0);
		PopulateAColumn(centerLaneItem,1);
		PopulateAColumn(rightLaneItem,2);

	}

	void PopulateAColumn (ItemType[] data,int lanePos) {
		// Reset for each lane so a run of trains never carries its colour into the next lane.
		currentTrainType = string.Empty;
		for (int i=0; i<data.Length; i++) {
			// Any non-train cell ends the current run, so only consecutive Train entries share one
			// colour.
			if (data[i] != ItemType.Train) {
				currentTrainType = string.Empty;
			}

			if (data[i] == ItemType.None) {
				continue;
			}
			if (data[i] == ItemType.Train) {
				CreateTrain(i,lanePos);
			}
			if (data[i] == ItemType.SlantTrain) {
				CreateSlantTrain(i,lanePos);
			}
			if (data[i] == ItemType.Barigade) {
				//create a barigade
				CreateBarigade(i,lanePos);
			}
		}
	}

	void CreateTrain (int i,int lanePos) {
		float xPos = GameManager.instance.lanePositions[lanePos];
		float yPos = 0;
		// Example: with the defaults 20 and 20, index 2 sits at z = 20 + 2*20 = 60 ahead of the
		// block.
		float zPos = (initialTrainGap + (i*trainLength));
		Vector3 trainPos = new Vector3(xPos,yPos,zPos)+this.transform.position;

		GameObject train;
		
		if ( currentTrainType == string.Empty) {
			if (Random.Range(0,2) == 0) {
				train = ObjectPoolingManager.instance.redTrainPool.GetObject();
				currentTrainType = "Red";
			} else {
				train = ObjectPoolingManager.instance.greenTrainPool.GetObject();
				currentTrainType = "Green";
			}

		} else {
			if (currentTrainType == "Red") {
				train = ObjectPoolingManager.instance.redTrainPool.GetObject();
			} else if (currentTrainType == "Green") {
				train = ObjectPoolingManager.instance.greenTrainPool.GetObject();
			} else {
				train = ObjectPoolingManager.instance.greenTrainPool.GetObject();
			}
		}

		train.transform.position = trainPos;
		train.SetActive(true);

	}
	
	void CreateSlantTrain (int i,int lanePos) {
		float xPos = GameManager.instance.lanePositions[lanePos];
		float yPos = 0;
		float zPos = (initialTrainGap + (i*trainLength));
		Vector3 trainPos = new Vector3(xPos,yPos,zPos)+this.transform.position;
		
		GameObject train = ObjectPoolingManager.instance.slantTrainPool.GetObject();
		train.transform.position = trainPos;
		train.SetActive(true);
	}

	void CreateBarigade (int i, int lanePos) {
		//create barigade
		float xPos = GameManager.instance.lanePositions[lanePos];
		float yPos = 0;
		float zPos = (initialTrainGap + (i*trainLength));
		Vector3 barigadePos = new Vector3(xPos,yPos,zPos)+this.transform.position;
		GameObject barigade;
		if (Random.value < 0.5f) {
		 barigade = ObjectPoolingManager.instance.smallBarigadePool.GetObject();
		} else {
			 barigade = ObjectPoolingManager.instance.largeBarigadePool.GetObject();
		 }
		barigade.transform.position = barigadePos;
		barigade.SetActive(true);
	}
}
