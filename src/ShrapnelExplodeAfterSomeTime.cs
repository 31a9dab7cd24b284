using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Script counts the shrapnel pieces it has spawned
/// Spawns shrapnel when a certain amount of delay / time has been reached
/// Includes option to destroy gameObject after spawning.
/// </summary>
public class ShrapnelExplodeAfterSomeTime : MonoBehaviour
{
    /// <summary>
    /// Holds only enabled spawners, since OnEnable adds and OnDisable removes them.
    /// </summary>
    public static readonly HashSet<ShrapnelExplodeAfterSomeTime> Register = new HashSet<ShrapnelExplodeAfterSomeTime>();

    /// <summary>
    /// Resets all shrapnel spawners in the scene.
    /// </summary>
    public static void ResetSpawners()
    {
        foreach (var ps in Register)
        {
            ps.CancelInvoke("CheckSpawnPowerUp");
            // Uses each spawner's current delay and frequency, chosen randomly in Awake, and does
            // not re-arm the warning blink.
            ps.InvokeRepeating("CheckSpawnPowerUp", ps.delayUntilSpawnerBecomesActive, ps.spawnFrequency);
        }
    }

    /// <summary>
    /// Sets when the first spawn should happen.
    /// </summary>
    public float delayUntilSpawnerBecomesActive = 3;
    public float minDelayUntilSpawnerBecomesActive = 2;
    public float maxDelayUntilSpawnerBecomesActive = 4;
    /// <summary>
    /// Time delay between each spawn.
    /// </summary>
    public float spawnFrequency = 2;
    public float minSpawnFrequency = 1;
    public float maxSpawnFrequency = 3;
    /// <summary>
    /// Amount of spawned instances allowed at once.
    /// </summary>
    public int maximumSpawnCount = 5;

    /// <summary>
    /// Seconds before the first spawn that the red warning starts; if it exceeds the delay, the
    /// warning begins at once.
    /// </summary>
    public float warnBlink = 1.75f;


    public Transform myPrefabs1;
    public Transform myPrefabs2;
    /// <summary>
    /// Never read in this class.
    /// </summary>
    public int flipCoin;


    /// <summary>
    /// Destroys the spawner gameObject after it spawns.
    /// </summary>
    [SerializeField] protected bool killGameObject = true;


    public Color colorStart = new Color(1, 1, 1, 1);
    public Color colorEnd = new Color(1, 1, 1, 1);
    public float duration = 0.1f;

    public float startBlinking = 0.5f;
    public float blinkThisLong = 1.5f;

    /// <summary>
    /// Spawned pairs still alive; destroyed along with this spawner.
    /// </summary>
    private readonly List<Transform> _activeInstances = new List<Transform>();
    private SpriteRenderer _spriteRenderer;

    void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();

        // Chosen once per spawner in Awake so spawners placed together fall out of step.
        spawnFrequency = UnityEngine.Random.Range(minSpawnFrequency, maxSpawnFrequency);
        delayUntilSpawnerBecomesActive = UnityEngine.Random.Range(minDelayUntilSpawnerBecomesActive, maxDelayUntilSpawnerBecomesActive);

        // Uses the same period as spawning, so the warning repeats before each spawn.
        InvokeRepeating("WarningColor", delayUntilSpawnerBecomesActive - warnBlink, spawnFrequency);
        InvokeRepeating("CheckSpawnPowerUp", delayUntilSpawnerBecomesActive, spawnFrequency);
    }

    void OnEnable() { Register.Add(this); }
    void OnDisable() { Register.Remove(this); }

    void OnDestroy()
    {
        foreach (var instance in _activeInstances)
        {
            if (instance != null)
            {
                Destroy(instance.gameObject);
            }
        }
        _activeInstances.Clear();
    }

    void WarningColor()
    {
         // Once called, the Update ping-pong fades between red and white; the colours are never
         // set back.
         colorStart = new Color(1, 0, 0, 1);
         colorEnd = new Color(1, 1, 1, 1);
    }

    void Update()
    {
       // Maps time to 0..1 and back every duration seconds; with 0.1 a full red-white-red cycle
       // takes 0.2 seconds.
       float t = Mathf.PingPong(Time.time, duration) / duration;
        _spriteRenderer.color = Color.Lerp(colorStart, colorEnd, t);

        // GetComponentsInChildren also returns this object's own renderer.
        foreach (var sr in GetComponentsInChildren<SpriteRenderer>())
        {
            sr.color = Color.Lerp(colorStart, colorEnd, t);
            _spriteRenderer.color = Color.Lerp(colorStart, colorEnd, t);
        }
    }

    

    void CheckSpawnPowerUp()
    {
        // Drops entries whose objects were destroyed elsewhere before counting them.
        _activeInstances.RemoveAll(instance => instance == null);

        // Two instances are added per spawn, so an odd limit can be passed by one.
        if (_activeInstances.Count >= maximumSpawnCount)
        {
            return;
        }

        Transform prefab1 = Instantiate(myPrefabs1, transform.position, Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 0)));
        Transform prefab2 = Instantiate(myPrefabs2, transform.position, Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 0)));
        _activeInstances.Add(prefab1);
        _activeInstances.Add(prefab2);

        if (killGameObject)
        {
            // Lets go of the pair first, so OnDestroy does not remove what was just spawned.
            _activeInstances.Clear();
            Destroy(gameObject);
        }
    }

}
