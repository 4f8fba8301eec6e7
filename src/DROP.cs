using UnityEngine;

/// <summary>
/// On hitting a "Respawn" object, releases the carried item and resets every carry flag in MOVE.
/// </summary>
public class DROP : MonoBehaviour
{
    public AudioSource collisionSound;
    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Respawn")
        {
            PICKUP dequeComponent = GetComponent<PICKUP>();
            collisionSound.Play();
            if (dequeComponent.pickup != null)
            {
                // Drop re-enables the item's collider so it can be picked up again.
                dequeComponent.pickup.GetComponent<LOLLY>().Drop();
                dequeComponent.pickup = null;
                GameObject player = GameObject.FindWithTag("Player");
                MOVE move = player.GetComponent<MOVE>();
                // All three flags are cleared because MOVE picks its speed from whichever is set.
                move.isCarryingObject = false;
                move.neseliz1=false;
                move.neseliz2=false;
            }
        }
    }
}
