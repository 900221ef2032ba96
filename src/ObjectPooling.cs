using UnityEngine;
using System.Collections;


public class ObjectPooling : MonoBehaviour {
    //declaring game object and arraylist
	public GameObject objectToPool;
	internal ArrayList objectArrayList;



    /// <summary>
    /// The list is created in Awake so GetObject works from other scripts' Start calls.
    /// </summary>
    void Awake () {
		objectArrayList = new ArrayList();
    }

    /// <summary>
    /// GetObject method return a game object which is not active 
    /// Check for the game object which is not active from array list. 
    /// If the game object is available, then return the game object; if not create original one and return this
    /// </summary>
    /// <returns>The object.</returns>
    internal GameObject GetObject () {
        GameObject obj = null;
        // Linear scan; the first inactive object is reused, and callers must activate it.
        for (int i=0; i<objectArrayList.Count; i++) {
			if (!((GameObject)objectArrayList[i]).activeSelf) {
                obj = (GameObject)objectArrayList[i];
                break;
            }
        }
		if (obj != null) {
			return obj;
        } else {
            // When every object is in use, the pool grows by one and never shrinks.
            obj = Instantiate(objectToPool, Vector3.zero, Quaternion.identity);
            obj.transform.parent = transform;
			objectArrayList.Add(obj);
            return obj;
        }
    }
	
}
