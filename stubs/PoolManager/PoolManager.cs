// Stands in for PoolManager (PathologicalGames): PoolManager.Pools finds a SpawnPool by name; a
// SpawnPool spawns copies of its prefabs by name under a parent, and Despawn deactivates a copy
// and keeps it for the next Spawn of that prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>The live pools, looked up by their poolName.</summary>
    public class SpawnPoolsDict
    {
        readonly List<SpawnPool> pools = new List<SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool = Find(poolName);
                if (pool == null)
                    throw new KeyNotFoundException("PoolManager: no SpawnPool named " + poolName);
                return pool;
            }
        }

        internal void Add(SpawnPool pool)
        {
            if (!pools.Contains(pool))
                pools.Add(pool);
        }

        internal void Remove(SpawnPool pool)
        {
            pools.Remove(pool);
        }

        SpawnPool Find(string poolName)
        {
            pools.RemoveAll(p => p == null);
            return pools.Find(p => p.PoolName == poolName);
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        /// <summary>The name PoolManager.Pools knows this pool by (the object's name if empty).</summary>
        public string poolName = "";

        /// <summary>The prefabs this pool spawns, each by its name (a scene builder fills this).</summary>
        public List<GameObject> prefabs = new List<GameObject>();

        readonly List<Instance> instances = new List<Instance>();

        sealed class Instance
        {
            public string prefabName;
            public Transform transform;
            public bool spawned;
        }

        internal string PoolName => string.IsNullOrEmpty(poolName) ? gameObject.name : poolName;

        void Awake()
        {
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        /// <summary>
        /// A copy of the named prefab, active under the parent: a despawned one if there is one,
        /// else a new one at the prefab's place.
        /// </summary>
        public Transform Spawn(string prefabName, Transform parent)
        {
            instances.RemoveAll(i => i.transform == null);
            Instance inst = instances.Find(i => !i.spawned && i.prefabName == prefabName);
            if (inst == null)
            {
                GameObject prefab = prefabs.Find(p => p != null && p.name == prefabName);
                if (prefab == null)
                    throw new KeyNotFoundException("SpawnPool " + PoolName + ": no prefab named " + prefabName);
                GameObject copy = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
                copy.name = prefabName;
                inst = new Instance { prefabName = prefabName, transform = copy.transform };
                instances.Add(inst);
            }
            else
            {
                Transform prefab = prefabs.Find(p => p != null && p.name == prefabName)?.transform;
                if (prefab != null)
                {
                    inst.transform.position = prefab.position;
                    inst.transform.rotation = prefab.rotation;
                }
            }
            inst.spawned = true;
            inst.transform.SetParent(parent != null ? parent : transform, true);
            inst.transform.gameObject.SetActive(true);
            return inst.transform;
        }

        /// <summary>Deactivates a spawned copy and keeps it, under the pool, for reuse.</summary>
        public void Despawn(Transform instance)
        {
            Instance inst = instances.Find(i => i.transform == instance);
            if (inst == null || !inst.spawned)
            {
                Debug.LogError("SpawnPool " + PoolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            inst.spawned = false;
            instance.gameObject.SetActive(false);
            instance.SetParent(transform, false);
        }
    }
}
