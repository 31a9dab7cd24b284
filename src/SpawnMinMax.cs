/*
 * Keeps up to a target number of live spawned objects. Each timer tick picks a target, forgets
 * destroyed instances and, if below target, spawns at most one random prefab, and only when no 2D
 * collider on that prefab's layer lies within 0.5 units. The static Register tracks enabled
 * spawners so ResetSpawners can restart all their timers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpawnMinMax : MonoBehaviour
{
	public Transform[] myPrefabs;
	public int flipCoin;
	public float delayUntilSpawnerBecomesActiveInSeconds = 5f;
	public float spawnFrequencyInSeconds = 5f;
	public int spawnCount = 5;
    public int minSpawnCount = 5;
    public int maxSpawnCount = 5;

	private List<Transform> _activeInstances = new List<Transform>();

    public static readonly HashSet<SpawnMinMax> Register = new HashSet<SpawnMinMax>();

    public static void ResetSpawners()
    {
        foreach (var spawner in Register)
        {
            spawner.CancelInvoke("CheckSpawnPowerUp");
            // Cancelling first makes the full start delay apply again before the next tick.
            spawner.InvokeRepeating("CheckSpawnPowerUp", spawner.delayUntilSpawnerBecomesActiveInSeconds,
                spawner.spawnFrequencyInSeconds);
        }
    }
	
	private void Awake()
	{
		InvokeRepeating("CheckSpawnPowerUp", delayUntilSpawnerBecomesActiveInSeconds, spawnFrequencyInSeconds);
	}

    void OnEnable()
    {
        Register.Add(this);
    }

    void OnDisable()
    {
        Register.Remove(this);
    }

    private void CheckSpawnPowerUp()
	{
        // Integer Range excludes its max unless both ends match: the defaults of 5 and 5 give 5,
        // while 2 and 5 give 2 to 4.
        spawnCount = UnityEngine.Random.Range(minSpawnCount, maxSpawnCount);
		// Remove any instances that were destroyed
		_activeInstances.RemoveAll((instance) => instance == null);

		if (_activeInstances.Count >= spawnCount)
		{
			return; 
		}

		flipCoin = UnityEngine.Random.Range(0, myPrefabs.Length);
		if (Physics2D.OverlapCircle( transform.position, 0.5f, 1 << myPrefabs[flipCoin].gameObject.layer) == null)
		{
            Transform instance = Instantiate(myPrefabs[flipCoin], transform.position, Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 0)));

			_activeInstances.Add(instance);
		}
	}
}
