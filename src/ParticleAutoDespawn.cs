/*
 * On each spawn, queues return to the Particle pool after delayDespawn seconds.
 */
using UnityEngine;

public class ParticleAutoDespawn : MonoBehaviour {
	public float delayDespawn=3.0f;
	void OnSpawned() {
		PathologicalGames.PoolManager.Pools["Particle"].Despawn(transform, delayDespawn);			
	}
}
