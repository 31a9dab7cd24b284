using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script is attached to a collectable item like a coin that is destroyed when the player collects it.
/// </summary>
public class CollectablePrize : MonoBehaviour
{
    [SerializeField] protected bool disappearAfterSomeTime;
    public float DestroyInSeconds = 0;
    [SerializeField] protected GameObject explodeAnimPrefab;
    [SerializeField] protected float scoreBonus = 2;

	void Awake(){
        if( this.disappearAfterSomeTime )
        {
    		// The timer starts at spawn. With 0 seconds, the prize is removed at the end of the
    		// frame.
    		Destroy(this.gameObject, DestroyInSeconds);
        }
	}
    IEnumerator turnColliderBackOnAfterSomeTime(){
        yield return new WaitForSeconds (0.0f);
        GetComponent<Collider>().enabled = true;
	}
    /// <summary>
    /// Collection uses collision events, not trigger events, so both objects need non-trigger
    /// colliders.
    /// </summary>
    void OnCollisionEnter(Collision collisionInfo) {
        if(collisionInfo.gameObject.CompareTag("Player"))
        {
            MonoBehaviour.print("PRIZE COLLECTED!");
            // a little explosion
            var explodeAnim = Instantiate(explodeAnimPrefab, transform.position - Vector3.forward, Quaternion.identity);
            Destroy(explodeAnim.gameObject, 1.0f);
            // remove this prize from the board upon collection
            Destroy(gameObject);
        }
    }

    void OnCollisionStay(Collision collisionInfo) { }
    void OnCollisionExit(Collision collisionInfo) { }
}
