/*
 * Pools GameObjects by tag. Awake finds one scene object for each listed tag, deactivates it to
 * serve as the template and gives it an empty stack. GetObject pops a pooled instance or clones
 * the template, parenting clones under this object. It then reactivates the object and resets it
 * to the origin with no rotation. PutObject pushes an object onto the stack for its tag and
 * deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cache : MonoBehaviour {

	private Dictionary<string, Stack<GameObject>> cache = new Dictionary<string, Stack<GameObject>> ();

	private Dictionary<string, GameObject> originals = new Dictionary<string, GameObject> ();

	public void Awake() {
		// Each tag must have an active object in the scene when Awake runs: otherwise
		// FindGameObjectWithTag returns null and SetActive throws. A repeated tag makes
		// Dictionary.Add throw.
		AddOriginal("TILE_0");
		
		AddOriginal("TILE_2");
		AddOriginal("TILE_3");
		AddOriginal("TILE_4");
		AddOriginal("TILE_5");
		AddOriginal("TILE_6");
		AddOriginal("TILE_7");
		AddOriginal("TILE_8");
		AddOriginal("TILE_9");		
		AddOriginal("TILE_10");
		AddOriginal("TILE_11");
		AddOriginal("TILE_12");
		AddOriginal("TILE_13");
		AddOriginal("TILE_14");		
		AddOriginal("TILE_15");
		AddOriginal("TILE_16");
		AddOriginal("TILE_17");

		AddOriginal("MTILE_1");
		
		AddOriginal("MTILE_2");
		AddOriginal("MTILE_3");
		AddOriginal("MTILE_4");
		AddOriginal("MTILE_5");
		AddOriginal("MTILE_6");
		AddOriginal("MTILE_7");
		AddOriginal("MTILE_8");
		AddOriginal("MTILE_9");		
		AddOriginal("MTILE_10");
		AddOriginal("MTILE_11");
		AddOriginal("MTILE_12");
		AddOriginal("MTILE_13");
		AddOriginal("MTILE_14");		
		AddOriginal("MTILE_15");
	}

	private void AddOriginal(string tag) {
		GameObject go = GameObject.FindGameObjectWithTag (tag);
		go.SetActive (false);
		originals.Add (tag, go);
		Stack<GameObject> s = new Stack<GameObject> ();
		cache.Add (tag, s);
	}
	
	public GameObject GetObject(string tag) {
		Stack<GameObject> s = cache [tag];
		GameObject go;
		if (s.Count == 0) {
			// Cloning the inactive template gives an inactive clone, so the SetActive(true) below
			// is needed for fresh and pooled objects alike.
			go = (GameObject) Instantiate (originals[tag]);
			go.transform.parent = transform;
		} else {
			go = s.Pop ();
		}
		go.SetActive (true);
		// Pooled objects keep their last transform, so position and rotation are reset every time.
		go.transform.position = Vector3.zero;
		go.transform.rotation = Quaternion.identity;
		return go;
	}
	
	public void PutObject(GameObject go) {
		// The object's current tag picks the stack; a tag not registered in Awake throws
		// KeyNotFoundException.
		Stack<GameObject> s = cache [go.tag];
		s.Push (go);
		go.SetActive (false);
	}
}
