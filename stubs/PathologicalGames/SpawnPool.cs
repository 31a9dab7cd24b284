// Stand-in for PathologicalGames' SpawnPool (asset-store library, not here): a working pool. Spawn
// reuses a despawned instance of the prefab or instantiates a new one under the pool, and activates it
// (OnEnable runs); Despawn deactivates it (OnDisable runs) and keeps it for the next Spawn.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        class Entry { internal Transform prefab, instance; internal bool spawned; internal int serial; }

        public readonly PrefabsByName prefabs = new PrefabsByName();
        readonly List<Entry> entries = new List<Entry>();
        int created, serials;

        // For the host: a pool object in the scene being built, registered under its object's name now,
        // as the scene's builders fill it before its Awake runs.
        public static SpawnPool Create(string name)
        {
            var pool = new GameObject(name).AddComponent<SpawnPool>();
            PoolManager.Pools.Add(pool);
            return pool;
        }

        // For the host: a prefab the pool serves, by its name (as the pool's inspector list does).
        public void AddPrefab(Transform prefab) { prefabs.Add(prefab); }

        void Awake() { PoolManager.Pools.Add(this); }

        void OnDestroy() { PoolManager.Pools.Remove(this); }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            if (!prefabs.ContainsKey(prefab.name)) prefabs.Add(prefab);
            entries.RemoveAll(e => e.instance == null);
            Entry entry = entries.Find(e => ReferenceEquals(e.prefab, prefab) && !e.spawned);
            if (entry != null)
            {
                entry.instance.position = pos;
                entry.instance.rotation = rot;
            }
            else
            {
                entry = new Entry { prefab = prefab };
                entries.Add(entry);
                entry.instance = Instantiate(prefab, pos, rot, transform);
                entry.instance.name += (++created).ToString("000");
            }
            entry.spawned = true;
            entry.serial = ++serials;
            entry.instance.gameObject.SetActive(true);
            return entry.instance;
        }
        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot); }
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot) { return Spawn(prefabs[prefabName], pos, rot); }

        public void Despawn(Transform instance)
        {
            Entry entry = entries.Find(e => ReferenceEquals(e.instance, instance) && e.spawned);
            if (entry == null) { Debug.LogError("SpawnPool " + name + ": " + instance.name + " is not a spawned instance of this pool"); return; }
            entry.spawned = false;
            instance.gameObject.SetActive(false);
            if (instance.parent != transform) instance.SetParent(transform, true);
        }

        public void Despawn(Transform instance, float seconds)
        {
            Entry entry = entries.Find(e => ReferenceEquals(e.instance, instance) && e.spawned);
            if (entry == null || seconds <= 0f) Despawn(instance);
            else StartCoroutine(DespawnLater(entry, entry.serial, seconds));
        }

        IEnumerator DespawnLater(Entry entry, int serial, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (entry.spawned && entry.serial == serial && entry.instance != null) Despawn(entry.instance);
        }
    }

    public class PrefabsByName
    {
        readonly Dictionary<string, Transform> byName = new Dictionary<string, Transform>();

        public Transform this[string prefabName]
        {
            get
            {
                Transform prefab;
                if (byName.TryGetValue(prefabName, out prefab)) return prefab;
                throw new KeyNotFoundException("A Prefab with the name '" + prefabName + "' is not in the pool");
            }
        }

        internal bool ContainsKey(string prefabName) { return byName.ContainsKey(prefabName); }
        internal void Add(Transform prefab) { byName[prefab.name] = prefab; }
    }
}
