/*
 * Exec breaks an object into pieces, making one new GameObject per mesh in triangleMeshes. Each
 * piece gets a renderer with UsedMaterial on layerName, a Rigidbody2D with GravityScale, and an
 * InvisibleDestory that fades it and destroys it once it is transparent or off screen. A coroutine
 * then pushes each piece with a random force.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GlassEffect : MonoBehaviour
{

	public List<Mesh> triangleMeshes;
	
	public Material UsedMaterial;
	
	public float GravityScale;
	
	[SerializeField]
	[SortingLayer]
	public string layerName = "Default";

	public void Exec ()
	{
		var parts = CreateShatteredGameObject (triangleMeshes);
		StartCoroutine (AddRandomForce (parts));
	}
	
	private List<GameObject> CreateShatteredGameObject(List<Mesh> triangleMeshes){
		var result = new List<GameObject> ();
		var counter = 0;
		
		foreach(var m in triangleMeshes){
			/// 分割済みのメッシュ生成
			var ShatteredParts = new GameObject("ShatteredParts_"+ counter.ToString());
			ShatteredParts.AddComponent<MeshFilter>();
			ShatteredParts.AddComponent<MeshRenderer>();
			
			ShatteredParts.GetComponent<MeshFilter>().sharedMesh = m;
			// This renames the mesh asset itself, so every user of that mesh sees the new name.
			ShatteredParts.GetComponent<MeshFilter>().sharedMesh.name = this.name;

			ShatteredParts.GetComponent<MeshRenderer>().material = UsedMaterial;
			
			ShatteredParts.AddComponent<Rigidbody2D>();
			ShatteredParts.GetComponent<Rigidbody2D>().gravityScale = GravityScale;
			
			ShatteredParts.AddComponent<InvisibleDestory>();
			
			ShatteredParts.GetComponent<MeshRenderer>().sortingLayerName = layerName;
			
			result.Add(ShatteredParts);
			counter++;
		}
		return result;
	}
	
	private IEnumerator AddRandomForce(List<GameObject> objs){
		int i = 0;
		while(i < objs.Count){
			var obj = objs[i];
			var rigid = obj.GetComponent<Rigidbody2D>();
			
			// ランダムの力を発生させる
			float powerx = Random.Range (-800f, 800f);
			float powery = Random.Range (-800f, 800f);
			rigid.AddForce(new Vector2(powerx, powery));
			
			// Yields after pieces 0, 3, 6 and so on, so piece 0 is pushed alone in the first frame
			// and the rest three per frame.
			if(i % 3 == 0){
				yield return null;
			}
			
			i++;
		}
	}
}
