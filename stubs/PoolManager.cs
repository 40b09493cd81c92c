// Stand-in for PathologicalGames' PoolManager (PoolManager.Pools and SpawnPool): only what the
// game's scripts call, written from their calls.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPools Pools = new SpawnPools();
    }

    /// <summary>The SpawnPools that are awake, by poolName.</summary>
    public class SpawnPools
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (poolName != null && pools.TryGetValue(poolName, out pool) && pool != null) return pool;
                throw new KeyNotFoundException("No SpawnPool named '" + poolName + "' is awake");
            }
        }

        internal void Add(SpawnPool pool) { pools[pool.poolName] = pool; }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool known;
            if (pools.TryGetValue(pool.poolName, out known) && ReferenceEquals(known, pool)) pools.Remove(pool.poolName);
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        readonly Dictionary<Transform, List<Transform>> idle = new Dictionary<Transform, List<Transform>>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

        public void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
            PoolManager.Pools.Add(this);
        }

        public void OnDestroy() { PoolManager.Pools.Remove(this); }

        public Transform Spawn(Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation); }

        /// <summary>Reuses a despawned copy of prefab (or makes one), places it, activates it and sends OnSpawned.</summary>
        public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            Transform inst = null;
            List<Transform> free;
            if (idle.TryGetValue(prefab, out free))
                while (inst == null && free.Count > 0)   // copies destroyed meanwhile compare equal to null
                {
                    inst = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                }
            if (inst == null)
            {
                inst = ((GameObject)Instantiate(prefab.gameObject, position, rotation)).transform;
                prefabOf[inst] = prefab;
            }
            inst.position = position;
            inst.rotation = rotation;
            inst.gameObject.SetActive(true);
            inst.gameObject.SendMessage("OnSpawned");
            return inst;
        }

        /// <summary>Deactivates a copy this pool spawned and keeps it for reuse; anything else is only deactivated.</summary>
        public void Despawn(Transform instance)
        {
            if (instance == null) return;
            instance.gameObject.SetActive(false);
            Transform prefab;
            if (!prefabOf.TryGetValue(instance, out prefab)) return;
            List<Transform> free;
            if (!idle.TryGetValue(prefab, out free)) idle[prefab] = free = new List<Transform>();
            if (!free.Contains(instance)) free.Add(instance);
        }
    }
}
