/*
 * On spawn, applies sortingOrder to this and child renderers.
 */
using UnityEngine;

public class ParticleSortOrder : MonoBehaviour {
	public int sortingOrder=0;
	void OnSpawned(){		
		renderer.sortingOrder=sortingOrder;
		// Iterates direct children only; grandchildren keep their order.
		foreach(Transform child in transform){
			child.renderer.sortingOrder=sortingOrder;
		}
	}
}
