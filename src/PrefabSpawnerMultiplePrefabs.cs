using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Spawns a random prefab from a set, with randomised delay, frequency and spawning length. It can
/// also hold off until a Sandbag is alarmed.
/// </summary>
public class PrefabSpawnerMultiplePrefabs:MonoBehaviour {

	public static readonly HashSet<PrefabSpawnerMultiplePrefabs> Register = new HashSet<PrefabSpawnerMultiplePrefabs>();
	
	List<Transform> _activeInstances = new List<Transform>();

	/// <summary>
	/// When on, spawning stops for good once lifetimeMaxSpawned instances have been made, even if
	/// earlier ones were destroyed.
	/// </summary>
	public bool stopSpawningAtLifetimeMax;
	public int lifetimeMaxSpawned;

    private int lifetimeSpawnCount = 0;


    [Header("-------------------- SPAWN TIME")]
    public bool stopSpawningAfterTime;
    private float lengthOfSpawningInSeconds;
    public float minLengthOfSpawningInSeconds;
    public float maxLengthOfSpawningInSeconds;
    private float secondsSinceSpawningBegan;

    public bool ifDestroyedThenDestroyPrefabs;

    public Transform[] prefabsToSpawn;

    [Header("-------------------- SPAWN IF ALARMED")]
    public bool startSpawningOnlyIfGameobjectIsAlarmed;
    public GameObject gameobjectThatGetsAlarmed;
    bool spawningHasBegun;

    [Header("-------------------- START DELAY")]
	public float minDelayUntilSpawnerBecomesActiveInSeconds = 5.0f;
	public float maxDelayUntilSpawnerBecomesActiveInSeconds = 5.0f;
    private float delayUntilSpawnerBecomesActiveInSeconds = 5.0f;

    [Header("-------------------- SPAWN FREQUENCY")]
	public float minSpawnFrequencyInSeconds = 5.0f;
	public float maxSpawnFrequencyInSeconds = 5.0f;
    private float spawnFrequencyInSeconds = 5.0f;
 	
    [Header("-------------------- SPAWN LIMIT")]
	public int maximumSpawnCount = 5;

    [Header("-------------------- PREFABS")]
    // We May Need To Move The Spawn Locations
    public bool movePrefabsToSpawnPoints = true;
    public bool spawnWithRandomRotation = true;





	/// <summary>
	/// Reuses the delay and frequency last rolled in StartSpawning. A spawner still waiting for
	/// its alarm is left waiting.
	/// </summary>
	public static void ResetSpawners() {

		foreach (PrefabSpawnerMultiplePrefabs spawner in Register) {
			if (!spawner.spawningHasBegun) continue;
			spawner.CancelInvoke("CheckSpawnPrefabs");
			spawner.InvokeRepeating("CheckSpawnPrefabs", spawner.delayUntilSpawnerBecomesActiveInSeconds, spawner.spawnFrequencyInSeconds);
		}
	}

	void Awake () {

        // We Don't Usually Want To Start Spawning Right Away, But It Is Necessary If We Don't Need An Invoker/Event
        if (!startSpawningOnlyIfGameobjectIsAlarmed)
        {
            StartSpawning();
        }
	}


    public void StartSpawning()
    {

        // Randomize Things
        delayUntilSpawnerBecomesActiveInSeconds = Random.Range(minDelayUntilSpawnerBecomesActiveInSeconds, maxDelayUntilSpawnerBecomesActiveInSeconds);
        // The float Range can return the max itself. With min equal to max, the value is fixed.
        spawnFrequencyInSeconds = Random.Range(minSpawnFrequencyInSeconds, maxSpawnFrequencyInSeconds);
        lengthOfSpawningInSeconds = Random.Range(minLengthOfSpawningInSeconds, maxLengthOfSpawningInSeconds);

        // Don't Spawn Again Until This Variable Is False
        spawningHasBegun = true;

        InvokeRepeating("CheckSpawnPrefabs", delayUntilSpawnerBecomesActiveInSeconds, spawnFrequencyInSeconds);
    }



	
	void OnEnable() {
		
		Register.Add(this);
		
	}
	
	void OnDisable() {
		
		Register.Remove(this);
		
	}
	
	void OnDestroy() {

        // When the flag is off, spawned instances outlive the spawner and only the list is
        // cleared.
        if (ifDestroyedThenDestroyPrefabs)
        {
            foreach (Transform instance in _activeInstances)
            {
                if (instance != null)
                {
                    Destroy(instance.gameObject);
                }
            }
        }

		_activeInstances.Clear();
	}

    void Update()
    {
        // Sometimes We Want To Spawn Only For A Certain Amount Of Time
        if (stopSpawningAfterTime && spawningHasBegun)
        {
            // The clock advances only while stopSpawningAfterTime is set, from when spawning began.
            // When it is off, the time check below stays at 0 and never stops spawning.
            secondsSinceSpawningBegan += Time.deltaTime;
        }

        // Sometimes We Want To Hold Spawning And Wait Until Something Else Happens, Like A Certain Animation
        if (!spawningHasBegun && startSpawningOnlyIfGameobjectIsAlarmed)
        {
            // The alarmed object must carry a Sandbag component, because GetComponent result is
            // used without a check.
            if (gameobjectThatGetsAlarmed != null)
            {
                // If This Is The First Time
                if (gameobjectThatGetsAlarmed.GetComponent<Sandbag>().thisSandbagHasAlreadyBeenAlarmed)
                {
                    StartSpawning();
                }
            }
        }


    }
	
	void CheckSpawnPrefabs () {

        // This Will Move It To A Spawn Point
        if (movePrefabsToSpawnPoints)
        {
            // Requires a MoveMeToSpawnPoints component on this object when
            // movePrefabsToSpawnPoints is true. This runs even on calls that go on to skip
            // spawning.
            MoveMeToSpawnPoints thisScript = GetComponent<MoveMeToSpawnPoints>();
            thisScript.InstantiateSpawnIdentifier();

        }


        // We May Have Custom Spawn Times, So We Need To Check In Each Sequence
        spawnFrequencyInSeconds = Random.Range(minSpawnFrequencyInSeconds, maxSpawnFrequencyInSeconds);

		// Filter the list to only retain the _activeInstances that aren't destroyed.
		_activeInstances.RemoveAll(instance => instance == null);

		// Don't spawn more items if there are too many already on the screen.
		if (_activeInstances.Count >= maximumSpawnCount) {
			return;
		}

        // Don't spawn too many lifetime prefabs
        if (stopSpawningAtLifetimeMax)
        {
            if (lifetimeSpawnCount >= lifetimeMaxSpawned)
            {
                return;
            }
        }

        // Stop Spawning Once The Spawning Time Is Over
        if (secondsSinceSpawningBegan > (lengthOfSpawningInSeconds + delayUntilSpawnerBecomesActiveInSeconds))
        {                
            return;
        }

            // The index ranges from 0 to Length - 1. An empty array throws on the lookup below.
            int flipCoin = Random.Range(0, prefabsToSpawn.Length); //Randomly selects from the array.

            // Do We Want Random Rotation?
            int rotVal = 0;
            // With rotVal at 0, Range(0, 0) returns 0, so the instance spawns unrotated.
            if (spawnWithRandomRotation)
            {
                rotVal = 360;

            }

            // Unlike PrefabSpawner, there is no overlap check here. Spawning goes ahead even if
            // the area is occupied.
            Transform prefabInstance = Instantiate(prefabsToSpawn[flipCoin], transform.position, Quaternion.Euler(0, 0, Random.Range(0, rotVal)));

            // Set A New Spawn Rate
            spawnFrequencyInSeconds = Random.Range(minSpawnFrequencyInSeconds, maxSpawnFrequencyInSeconds);

            // Add To List So We Can Do A Max Spawn Count
            _activeInstances.Add(prefabInstance);

            // Add To Max Spawn Count To Stop After It Hits Max
            lifetimeSpawnCount++;


	}

}
