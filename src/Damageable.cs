/*
 * Declares the single method through which any hittable object receives damage.
 */
using UnityEngine;

public interface Damageable
{
    void TakeDamage(Vector3 position, Vector3 velocity, int damageInflicted, string whoDidTheDamage, int whatTypeOfBullet);
}
