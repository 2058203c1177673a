// Stand-in for PoolManager (PathologicalGames): a pool that registers itself under its name,
// copies a prefab on Spawn and takes the copy back on Despawn, for the next Spawn of that prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
		readonly Dictionary<Transform, Stack<Transform>> despawned = new Dictionary<Transform, Stack<Transform>>();
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		void Awake()
		{
			PoolManager.Pools[name] = this;
		}

		public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
		{
			return Spawn(prefab, position, rotation, transform);
		}

		/// <summary>Activates an instance there and sends it OnSpawned.</summary>
		public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation, Transform parent)
		{
			if (!despawned.TryGetValue(prefab, out Stack<Transform> ready))
			{
				despawned[prefab] = ready = new Stack<Transform>();
			}
			Transform instance = ready.Count > 0 ? ready.Pop() : prefab.gameObject.Clone().transform;
			prefabOf[instance] = prefab;
			instance.parent = parent;
			instance.position = position;
			instance.rotation = rotation;
			instance.gameObject.SetActive(true);
			instance.SendMessage("OnSpawned", null, SendMessageOptions.DontRequireReceiver);
			return instance;
		}

		/// <summary>Deactivates the instance after that much game time.</summary>
		public void Despawn(Transform instance, float seconds)
		{
			PlayerLoop.After(seconds, delegate
			{
				if (instance.gameObject.activeSelf)
				{
					instance.gameObject.SetActive(false);
					despawned[prefabOf[instance]].Push(instance);
				}
			});
		}
	}
}
