// Stand-in for the PoolManager plugin: named spawn pools of prefab instances. Spawn reuses a
// despawned instance before making a new one and keeps to a prefab pool's limit; Despawn
// deactivates the instance and keeps it for reuse.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
		public int Count { get { pools.Where(p => !p.Value).ToList().ForEach(p => pools.Remove(p.Key)); return pools.Count; } }
		public SpawnPool this[string name] { get { return pools[name]; } }
		public bool ContainsKey(string name) { return pools.ContainsKey(name) && pools[name]; }

		public SpawnPool Create(string poolName)
		{
			if (ContainsKey(poolName)) { Debug.LogError("A pool with the name '" + poolName + "' already exists"); return null; }
			SpawnPool pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
			pool.poolName = poolName;
			pools[poolName] = pool;
			return pool;
		}

		internal void Remove(SpawnPool pool) { if (pools.ContainsKey(pool.poolName) && pools[pool.poolName] == pool) pools.Remove(pool.poolName); }
	}

	public class PrefabPool
	{
		public Transform prefab;
		public int preloadAmount = 1;
		/// <summary>
		/// This stub stores the cull settings but never uses them. PoolManager destroys despawned
		/// instances above cullAbove when cullDespawned is set, at most cullMaxPerPass every
		/// cullDelay seconds.
		/// </summary>
		public bool cullDespawned;
		public int cullAbove = 50;
		public int cullDelay = 60;
		public int cullMaxPerPass = 5;
		public bool limitInstances;
		public int limitAmount = 100;
		internal List<Transform> spawned = new List<Transform>(), despawned = new List<Transform>();

		public PrefabPool(Transform prefab) { this.prefab = prefab; }
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
		readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (prefabs.ContainsKey(prefabPool.prefab.name)) return;
			prefabPools.Add(prefabPool);
			prefabs[prefabPool.prefab.name] = prefabPool.prefab;
			for (int i = 0; i < prefabPool.preloadAmount; i++) prefabPool.despawned.Add(MakeInstance(prefabPool, false));
		}

		Transform MakeInstance(PrefabPool pool, bool active)
		{
			GameObject instance = null;
			Engine.Build(() =>
			{
				instance = (GameObject)Instantiate(pool.prefab.gameObject);
				instance.SetActive(active);
				instance.transform.parent = transform;
			});
			return instance.transform;
		}

		public Transform Spawn(Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation); }
		public Transform Spawn(string prefabName) { return Spawn(prefabs[prefabName]); }
		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 position, Quaternion rotation)
		{
			Transform t = Spawn(prefab.transform, position, rotation);
			return t != null ? t.GetComponent<ParticleSystem>() : null;
		}

		public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
		{
			PrefabPool pool = prefabPools.FirstOrDefault(p => p.prefab == prefab);
			if (pool == null)
			{
				pool = new PrefabPool(prefab) { preloadAmount = 0 };
				CreatePrefabPool(pool);
			}
			pool.despawned.RemoveAll(t => !t);
			pool.spawned.RemoveAll(t => !t);
			Transform instance = pool.despawned.FirstOrDefault();
			if (instance != null) pool.despawned.Remove(instance);
			else if (pool.limitInstances && pool.spawned.Count >= pool.limitAmount) return null;
			else instance = MakeInstance(pool, false);
			instance.position = position;
			instance.rotation = rotation;
			pool.spawned.Add(instance);
			instance.gameObject.SetActive(true);
			return instance;
		}

		public bool IsSpawned(Transform instance) { return prefabPools.Any(p => p.spawned.Contains(instance)); }

		public void Despawn(Transform instance)
		{
			PrefabPool pool = prefabPools.FirstOrDefault(p => p.spawned.Contains(instance));
			if (pool == null) { Debug.LogError(instance.name + " was not spawned by pool " + poolName); return; }
			pool.spawned.Remove(instance);
			pool.despawned.Add(instance);
			instance.gameObject.SetActive(false);
			instance.parent = transform;
		}

		void OnDestroy() { PoolManager.Pools.Remove(this); }
	}
}
