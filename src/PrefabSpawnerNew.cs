/*
 * Spawns copies of a prefab at this object's position on a repeating timer, limited by a live
 * count, an optional lifetime total and an optional time window. StartSpawning rolls the delay,
 * interval and window, then schedules CheckSpawnPrefabs with InvokeRepeating. Awake calls
 * StartSpawning at once unless the spawner waits for an alarm; in that case Update polls the
 * alarmed object each frame until its flag is set. OnEnable and OnDisable keep the static Register
 * current, so ResetSpawners can restart every enabled spawner that has begun.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabSpawnerNew : MonoBehaviour
{
    
    [Header("-------------------- SPAWN LIMIT", order = 1)]
    public bool stopSpawningAtLifetimeMax;
    public int lifetimeMaxSpawned;
    /// <summary>
    /// Counts only successful spawns and is never reset; it is compared against lifetimeMaxSpawned
    /// when stopSpawningAtLifetimeMax is set.
    /// </summary>
    private int lifetimeSpawnCount;
    


    [Header("-------------------- SPAWN TIME", order = 1)]
    public bool stopSpawningAfterTime;
    float lengthOfSpawningInSeconds;
    public float minLengthOfSpawningInSeconds;
    public float maxLengthOfSpawningInSeconds;
    /// <summary>
    /// Advanced in Update only while stopSpawningAfterTime is set; otherwise it stays 0.
    /// </summary>
    float secondsSinceSpawningBegan;

    public bool ifDestroyedThenDestroyPrefabs;
    public Transform prefab;
    

    [Header("-------------------- SPAWN IF ALARMED", order = 1)]
    public bool startSpawningOnlyIfGameobjectIsAlarmed;
    public GameObject gameobjectThatGetsAlarmed;
    /// <summary>
    /// Set by StartSpawning; it keeps Update from calling StartSpawning again and lets
    /// ResetSpawners skip spawners still waiting.
    /// </summary>
    private bool spawningHasBegun;
    

    [Header("-------------------- START DELAY", order = 1)]
    public float minDelayUntilSpawnerBecomesActiveInSeconds = 5;  
    public float maxDelayUntilSpawnerBecomesActiveInSeconds = 5; 

    [HideInInspector]
    public float delayUntilSpawnerBecomesActiveInSeconds = 5; 


    
    [Header("-------------------- SPAWN FREQUENCY", order = 1)]
    public float minSpawnFrequencyInSeconds = 5;  
    public float maxSpawnFrequencyInSeconds = 5;  
    public int maximumSpawnCount = 5;

    [HideInInspector]
    public float spawnFrequencyInSeconds = 5;



    [Header("-------------------- PREFABS", order = 1)]

    public bool movePrefabsToSpawnPoints = true; 

    /// <summary>
    /// Holds the instances this spawner created; entries turn null once destroyed elsewhere and are
    /// pruned before each check.
    /// </summary>
    private readonly List<Transform> _activeInstances = new List<Transform>();

    /// <summary>
    /// Static and shared by all spawners; membership follows enabled state through OnEnable and
    /// OnDisable.
    /// </summary>
    public static readonly HashSet<PrefabSpawnerNew> Register = new HashSet<PrefabSpawnerNew>();

    /// <summary>
    /// Restarts every enabled spawner's repeating check, reusing its last rolled delay and interval
    /// rather than rolling new ones. A spawner still waiting for its alarm is left waiting.
    /// </summary>
    public static void ResetSpawners()
    {
        foreach (var spawner in Register)
        {
            if (spawner.spawningHasBegun == false) continue;
            // Cancelling first keeps the restarted call from running alongside the old repeating
            // one.
            spawner.CancelInvoke("CheckSpawnPrefabs");
            spawner.InvokeRepeating("CheckSpawnPrefabs", spawner.delayUntilSpawnerBecomesActiveInSeconds, spawner.spawnFrequencyInSeconds);
        }
    }


    private void Awake()
    {
        if (!startSpawningOnlyIfGameobjectIsAlarmed)
        {
            StartSpawning();
        }
    }


    public void StartSpawning()
    {
        delayUntilSpawnerBecomesActiveInSeconds = Random.Range(minDelayUntilSpawnerBecomesActiveInSeconds, maxDelayUntilSpawnerBecomesActiveInSeconds);
        spawnFrequencyInSeconds = Random.Range(minSpawnFrequencyInSeconds, maxSpawnFrequencyInSeconds);
        lengthOfSpawningInSeconds = Random.Range(minLengthOfSpawningInSeconds, maxLengthOfSpawningInSeconds);

        spawningHasBegun = true;

        // The interval is fixed here; later re-rolls of spawnFrequencyInSeconds take effect only
        // when ResetSpawners restarts the timer.
        InvokeRepeating("CheckSpawnPrefabs", delayUntilSpawnerBecomesActiveInSeconds, spawnFrequencyInSeconds);
    }


    void OnEnable()
    {
        Register.Add(this);
    }


    void OnDisable()
    {
        Register.Remove(this);
    }


    void OnDestroy()
    {
        foreach (var instance in _activeInstances)
        {
            // Skips instances already destroyed elsewhere.
            if (instance != null)
                if (ifDestroyedThenDestroyPrefabs == true)
                {
                    Destroy(instance.gameObject);                
                }
        }

        _activeInstances.Clear();
    }


    void Update()
    {
        // The clock runs from when spawning begins, so an alarm that comes late still gets the whole window.
        if (stopSpawningAfterTime == true && spawningHasBegun == true)
         { secondsSinceSpawningBegan += Time.deltaTime; }

        if (spawningHasBegun == false)
        {
            if (startSpawningOnlyIfGameobjectIsAlarmed == true)
            {
                if (gameobjectThatGetsAlarmed != null)
                { 
                    // Polled every frame until the flag turns true; needs a Sandbag component on
                    // that object.
                    if (gameobjectThatGetsAlarmed.GetComponent<Sandbag>().thisSandbagHasAlreadyBeenAlarmed == true)
                    {
                        StartSpawning();
                    }
                }
            }
        }        
    }


    private void CheckSpawnPrefabs()
    {
        if (movePrefabsToSpawnPoints == true)
        { 
            // Needs a MoveMeToSpawnPoints component on this object, and runs on every tick, even
            // when the limits below stop the spawn.
            MoveMeToSpawnPoints script = gameObject.GetComponent<MoveMeToSpawnPoints>();
            script.InstantiateSpawnIdentifier();
        }

        spawnFrequencyInSeconds = Random.Range(minSpawnFrequencyInSeconds, maxSpawnFrequencyInSeconds);

        _activeInstances.RemoveAll(instance => instance == null);

        // With maximumSpawnCount 5 and five live instances, nothing spawns until one is destroyed
        // and pruned above.
        if (_activeInstances.Count >= maximumSpawnCount)
            return;

        if (stopSpawningAtLifetimeMax == true)
            if (lifetimeSpawnCount >= lifetimeMaxSpawned)
                return;

        // The clock includes the start delay, so with delay 5 and length 10, spawning stops after
        // 15 seconds.
        if (secondsSinceSpawningBegan > (lengthOfSpawningInSeconds+delayUntilSpawnerBecomesActiveInSeconds)) 
            return;

        
        // Spawns only when nothing on the prefab's layer lies within 0.5 units of the spawner.
        if (Physics2D.OverlapCircle(transform.position, 0.5f, 1 << prefab.gameObject.layer) == null)
        { 
            // Integer Random.Range excludes its max, so the Z rotation is a whole degree from 0 to
            // 359.
            var instance = Instantiate(prefab, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360))); 
            spawnFrequencyInSeconds = Random.Range(minSpawnFrequencyInSeconds, maxSpawnFrequencyInSeconds);
            _activeInstances.Add(instance);
            lifetimeSpawnCount += 1;
        }

    }

    
}
