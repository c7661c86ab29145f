// Stand-in for PoolManager (which no registry serves): named pools of copies of prefabs. Spawn
// reuses a despawned copy or instantiates one, then sends OnSpawned; Despawn sends OnDespawned and
// deactivates the copy.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
	readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPool this[string name] { get { return pools[name]; } }

	public SpawnPool Create(string name)
	{
		if (!pools.ContainsKey(name)) pools[name] = new SpawnPool();
		return pools[name];
	}

	/// <summary>Destroys every pool and every copy that it holds.</summary>
	public void DestroyAll()
	{
		foreach (SpawnPool pool in pools.Values)
			foreach (Transform copy in pool.prefabs.Keys)
				Object.Destroy(copy.gameObject);
		pools.Clear();
	}
}

public class SpawnPool
{
	internal readonly Dictionary<Transform, Transform> prefabs = new Dictionary<Transform, Transform>();
	readonly List<Transform> despawned = new List<Transform>();

	public Transform Spawn(Transform prefab)
	{
		Transform copy = despawned.Find(t => t && prefabs[t] == prefab);
		if (copy != null) {
			despawned.Remove(copy);
			copy.gameObject.SetActive(true);
		} else {
			copy = ((GameObject)Object.Instantiate(prefab.gameObject)).transform;
			prefabs[copy] = prefab;
		}
		copy.gameObject.SendMessage("OnSpawned");
		return copy;
	}

	public void Despawn(Transform copy)
	{
		copy.gameObject.SendMessage("OnDespawned");
		copy.gameObject.SetActive(false);
		despawned.Add(copy);
	}
}
