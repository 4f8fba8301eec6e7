/*
 * When this object collides with something tagged Respawn, it plays a sound and, if its PICKUP
 * holds an object, drops it and clears all three carry flags on the Player's MOVE, the same state
 * change as PICKUP's Space-key drop.
 */
using UnityEngine;

public class DROP : MonoBehaviour
{
    public AudioSource collisionSound;
    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Respawn")
        {
            PICKUP pickupComponent = GetComponent<PICKUP>();
            collisionSound.Play();
            if (pickupComponent.pickup != null)
            {
                pickupComponent.pickup.GetComponent<LOLLY>().Drop();
                pickupComponent.pickup = null;
                GameObject player = GameObject.FindWithTag("Player");
                MOVE move = player.GetComponent<MOVE>();
                move.isCarryingObject = false;
                move.neseliz1=false;
                move.neseliz2=false;
            }
        }
    }
}
