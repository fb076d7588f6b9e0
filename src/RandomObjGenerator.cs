/*
 * On Awake, instantiates one prefab picked uniformly from prefabs, since Random.Range excludes the
 * upper bound. It renames the copy when instanceObjectName is set, and a null pick creates
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomObjGenerator : MonoBehaviour {

	public string instanceObjectName;

	public List<GameObject> prefabs = new List<GameObject>();

	void Awake(){
		var prefabNum = prefabs.Count;
		if (prefabNum == 0) {
			Debug.Log("no prefab");
			return;
		}
		
		var randIndex = Random.Range (0, prefabNum);
		
		Debug.Log("randIndex is " + randIndex);

		if (prefabs [randIndex] != null) {
			var inst = Instantiate(prefabs[randIndex]);
			if(instanceObjectName != string.Empty){
				inst.name = instanceObjectName;
			}
		}
	}
}
