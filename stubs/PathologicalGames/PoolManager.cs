// Stand-in for PathologicalGames' PoolManager (asset-store library, not here): the pools in the loaded
// scene, by name. A pool is there from its Awake until it is destroyed (e.g. by a scene load).
using System.Collections.Generic;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly PoolsByName Pools = new PoolsByName();
    }

    public class PoolsByName
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                SpawnPool pool;
                if (pools.TryGetValue(key, out pool) && pool != null && pool.gameObject != null) return pool;
                throw new KeyNotFoundException("A SpawnPool named '" + key + "' is not in the scene");
            }
        }

        internal void Add(SpawnPool pool) { pools[pool.name] = pool; }
        internal void Remove(SpawnPool pool)
        {
            SpawnPool found;
            if (pools.TryGetValue(pool.name, out found) && ReferenceEquals(found, pool)) pools.Remove(pool.name);
        }
    }
}
