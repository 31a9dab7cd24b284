/*
 * On Awake, picks a random speed between the min and max and applies it to the named Animation
 * state.
 */
using UnityEngine;

public class AnimationSpeed : MonoBehaviour
{
    public string myAnimationName;
    public float mySpeed = 1;
    public float minMySpeed = 1;
    public float maxMySpeed = 1;
    
    void Awake()
    {

        mySpeed = Random.Range(minMySpeed, maxMySpeed);

        GetComponent<Animation>()[myAnimationName].speed = mySpeed;
    }
}
