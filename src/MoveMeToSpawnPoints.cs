using UnityEngine;

/// <summary>
/// Sits beside PrefabSpawnerNew or PrefabSpawnerMultiplePrefabs: at each spawn tick it moves the
/// spawner to one of its spawn points and marks that point with the spawn identifier prefab.
/// </summary>
public class MoveMeToSpawnPoints : MonoBehaviour {

	public Transform[] spawnPoints;
	public GameObject spawnIdentifierPrefab;

	public void InstantiateSpawnIdentifier () {
		transform.position = spawnPoints[Random.Range(0, spawnPoints.Length)].position;
		if (spawnIdentifierPrefab != null)
			Instantiate(spawnIdentifierPrefab, transform.position, Quaternion.identity);
	}
}
