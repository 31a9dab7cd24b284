using System;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Weapon pickup: only objects tagged "Player" can collect it, and it is always used up on
/// collection.
/// </summary>
public sealed class PowerUpChangeWeapon : PowerUp {

  /// <summary>
  ///   Number of seconds until the weapon is restored to player's natural gun.
  /// </summary>
  [FormerlySerializedAs("LengthOfPowerupInSeconds")]
  [SerializeField]
  private float _lengthOfPowerupInSeconds;

  /// <summary>
  ///   Type of weapon to set as current weapon when the player collects this powerup.
  /// </summary>
  [FormerlySerializedAs("weaponType")]
  [SerializeField]
  private WeaponType _weaponType;

  /// <summary>
  ///   Number of seconds until the weapon is restored to player's natural gun.
  /// </summary>
  public float LengthOfPowerupInSeconds {
    get { return _lengthOfPowerupInSeconds; }
    set { _lengthOfPowerupInSeconds = value; }
  }

  /// <summary>
  ///   Type of weapon to set as current weapon when the player collects this powerup.
  /// </summary>
  public WeaponType WeaponType {
    get { return _weaponType; }
    set { _weaponType = value; }
  }

  /// <summary>
  /// Defines the actor-collect behaviour, called when a collider enters this object's trigger.
  /// </summary>
  /// <param name="actor">The GameObject collisioned with this object's collider.</param>
  /// <returns><c>true</c> if this <c>PowerUp</c> should get destroyed now.</returns>
  protected override bool OnActorCollect(GameObject actor) {
    if (actor.CompareTag("Player")) {
      return OnPlayerCollect(actor);
    }
    return false;
  }

  /// <summary>
  /// Defines powerup behaviour when the player collects the object.
  /// </summary>
  /// <param name="actor">The player.</param>
  /// <returns><c>true</c> if this <c>PowerUp</c> should get destroyed now.</returns>
  private bool OnPlayerCollect(GameObject actor) {
    // Sets static Player state; resetting the elapsed time restarts the timer even if a weapon
    // change was already running.
    Player.changeWeaponEnabled = true;
    Player.lengthOfChangeWeaponInSeconds = LengthOfPowerupInSeconds;
    Player.currentWeaponType = WeaponType;
    Player.secondsSinceChangeWeaponBegan = 0f;
    return true;
  }

}
