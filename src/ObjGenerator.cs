/*
 * Generate instantiates every prefab in list once per call, in list order.
 */
using UnityEngine;
using System.Collections.Generic; 
using UnityEngine.UI;

public class ObjGenerator : MonoBehaviour {

	public List<GameObject> list;

	public void Generate(){
		
		if( list.Count == 0 ){
			return;
		}

		foreach(var pf in list){
			Instantiate(pf);
		}
	}
}
