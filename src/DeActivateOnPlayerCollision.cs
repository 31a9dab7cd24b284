using UnityEngine;

/// <summary>
/// When a Player-tagged collider enters this trigger, three independent inspector flags decide the
/// response. It can deactivate activateThis, set an Animator bool to true, and destroy this object.
/// They run in that order, so the first two finish before destruction.
/// </summary>
public class DeActivateOnPlayerCollision : MonoBehaviour
{
    public GameObject activateThis;

    [Header("-------------------- PLAY ANIMATION ON TRIGGER?", order = 1)]
    public bool playAnimationOnTrigger;
    public Animator animatorToPlayOnTrigger;
    public string animationStateToPlayOnTrigger;

    [Header("-------------------- DESTROY GAMEOBJECT WHEN COMPLETE?", order = 1)]
    public bool destroyWhenComplete;
    [Header("-------------------- DEACTIVE GAMEOBJECT?", order = 1)]
    public bool deActiveGameobjectOnTrigger = true;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // sometimes we want to deactivate, sometimes we don't.
            if (deActiveGameobjectOnTrigger)
            {
                activateThis.SetActive(false);
            }
            if (playAnimationOnTrigger)
            {
                // The string is used as an Animator bool parameter name, so a parameter with that
                // exact name must exist.
                animatorToPlayOnTrigger.SetBool(animationStateToPlayOnTrigger, true);
            }
            if (destroyWhenComplete)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
