using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Base for pickups: optional timed self-destruction, and destruction with an optional explosion
/// when a collector accepts it.
/// </summary>
public abstract class PowerUp : MonoBehaviour {

  #region Serialized Private Fields

  /// <summary>
  /// FormerlySerializedAs keeps values set under the old field names in existing scenes and
  /// prefabs.
  /// </summary>
  [FormerlySerializedAs("disappearAfterSomeTime")]
  [SerializeField]
  private bool _destroyAfterSomeTime;

  [SerializeField]
  [FormerlySerializedAs("DestroyInSeconds")]
  private float _destroyInSeconds;

  [SerializeField]
  [FormerlySerializedAs("explodeAnimPrefab")]
  private GameObject _destroyExplodePrefab;

  [SerializeField]
  private float _explosionLifetimeInSeconds = 1f;

  #endregion // Serialized Private Fields

  #region Public Properties

  /// <summary>
  ///   Is this <c>PowerUp</c> gonna be destroyed after some time?
  /// </summary>
  public bool DestroyAfterSomeTime
  {
    get
    {
      // True only when enabled and the delay is clearly above zero, so a 0 delay never destroys at
      // once.
      return _destroyAfterSomeTime &&
             _destroyInSeconds > 0 &&
             !Mathf.Approximately(_destroyInSeconds, 0);
    }
    set { _destroyAfterSomeTime = value; }
  }

  /// <summary>
  ///   What it says.
  /// </summary>
  public float DestroyInSeconds
  {
    get { return _destroyInSeconds; }
    set { _destroyInSeconds = value; }
  }

  /// <summary>
  ///   The prefab to spawn when this <c>PowerUp</c> gets destroyed.
  /// </summary>
  public GameObject DestroyExplodePrefab
  {
    get { return _destroyExplodePrefab; }
    set { _destroyExplodePrefab = value; }
  }

  /// <summary>
  ///   The number of seconds before <see cref="DestroyExplodePrefab" /> gets destroyed.
  /// </summary>
  public float ExplosionLifetimeInSeconds
  {
    get { return _explosionLifetimeInSeconds; }
    set { _explosionLifetimeInSeconds = value; }
  }

  #endregion // Public Properties

  #region MonoBehaviour Methods

  protected virtual void Awake() {
    if (DestroyAfterSomeTime) {
      // The timed destroy is scheduled once at spawn; it does not spawn the explosion.
      Destroy(gameObject, DestroyInSeconds);
    }
  }

  private void OnTriggerEnter(Collider other) {
    // Subclasses decide per collider; returning false leaves the pickup in place.
    if (OnActorCollect(other.gameObject)) {
      DestroyNow();
    }
  }

  #endregion // MonoBehaviour Methods

  #region Public Methods

  /// <summary>
  ///   Destroys this <c>PowerUp</c>.
  /// </summary>
  /// <param name="withExplosion">
  ///   Should <see cref="DestroyExplodePrefab" /> be spawned
  ///   when this <c>PowerUp</c> gets destroyed?
  /// </param>
  public void DestroyNow(bool withExplosion) {
    if (withExplosion && DestroyExplodePrefab != null) {
      var go =
        Instantiate(DestroyExplodePrefab,
                    transform.position - Vector3.forward,
                    Quaternion.identity);
      // A lifetime of zero or less leaves the explosion object alive.
      if (ExplosionLifetimeInSeconds > 0 &&
          !Mathf.Approximately(ExplosionLifetimeInSeconds, 0)) {
        Destroy(go, ExplosionLifetimeInSeconds);
      }
    }

    Destroy(gameObject);
  }

  /// <summary>
  ///   Destroys this <c>PowerUp</c>, with <see cref="DestroyExplodePrefab" />.
  /// </summary>
  public void DestroyNow() {
    DestroyNow(true);
  }

  #endregion // Public Methods

  #region Abstract and Virtual Methods

  /// <summary>
  ///   Defines the actor-collect behaviour.
  /// </summary>
  /// <param name="actor">The GameObject collisioned with this object's collider.</param>
  /// <returns><c>true</c> if this <c>PowerUp</c> should get destroyed now.</returns>
  protected abstract bool OnActorCollect(GameObject actor);

  #endregion // Abstract and Virtual Methods
}
