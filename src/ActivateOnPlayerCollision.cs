using UnityEngine;

public class ActivateOnPlayerCollision : MonoBehaviour
{
    // drag gameobject to active into this one
    public GameObject activateThis;

    // play the animation on trigger?
    [Header("-------------------- PLAY ANIMATION ON TRIGGER?", order = 1)]
    public bool playAnimationOnTrigger = false;
    public Animator animatorToPlayOnTrigger;
    public string animationStateToPlayOnTrigger;

    // destroy gameObject when over - put true/false in the box below
    [Header("-------------------- DESTROY GAMEOBJECT WHEN COMPLETE?", order = 1)]
    public bool destroyWhenComplete = false;

    // gameobject to trigger if true
    [Header("-------------------- ACTIVE GAMEOBJECT?", order = 1)]
    public bool activeGameobjectOnTrigger = true;

    void OnTriggerEnter(Collider other)
    {
        // Compares the tag string exactly, so objects tagged otherwise are ignored.
        if (other.tag == "Player")
        {
            if (activeGameobjectOnTrigger)
            {
                activateThis.SetActive(true);
            }
            if (playAnimationOnTrigger)
            {
                // Sets a bool parameter named by the string, not a state; nothing here ever resets
                // it to false.
                animatorToPlayOnTrigger.SetBool(animationStateToPlayOnTrigger, true);
            }
            if (destroyWhenComplete)
            {
                // Destroy takes effect at end of frame, so the steps above still run first.
                Destroy(gameObject);
            }
        }
        
    }
}
