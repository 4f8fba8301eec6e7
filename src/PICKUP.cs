/*
 * Lets the player hold one object at a time. Space drops the held object, or, with nothing held,
 * raycasts 1 unit ahead and picks up a hit tagged Pickup, Pickup1 or Pickup2. A pickup calls
 * LOLLY.PickUp and sets the matching MOVE flag that slows flight; a drop calls LOLLY.Drop and
 * clears all three flags. DROP clears the same state on a Respawn collision.
 */
using UnityEngine;

public class PICKUP : MonoBehaviour
{
    public Rigidbody rb;
    public GameObject pickup;
    public AudioSource pickupSound;
    public AudioSource dropDownSound;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        pickup = null;
    }

    void Update()
    {

        // Keeps the held object on the player every frame, alongside LOLLY's own following.
        if (pickup != null)
        {
            pickup.transform.position = transform.position;
        }

        // Check for space key input
        if (Input.GetKeyDown(KeyCode.Space))
        { 
            
            // Holding something always means this press drops it, so a single press never drops
            // and picks up at once.
            if (pickup != null)
            {
                pickup.GetComponent<LOLLY>().Drop();
                pickup = null;
                dropDownSound.Play();
                GetComponent<MOVE>().isCarryingObject = false;
                GetComponent<MOVE>().neseliz1 = false;
                GetComponent<MOVE>().neseliz2 = false;
            }
           
            else
            {
                RaycastHit hit;

                // Cast a ray forward from the player's position and check for a collision within a certain distance
                if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit, 1f))
                {
                    // Check if the object hit by the ray has the "Pickup" tag
                    if (hit.collider.gameObject.tag == "Pickup")
                    {
                        pickupSound.Play();
                        pickup = hit.collider.gameObject;
                        pickup.GetComponent<LOLLY>().PickUp();
                        GetComponent<MOVE>().isCarryingObject = true;
                    }

                    else if (hit.collider.gameObject.tag == "Pickup1")
                    {
                        pickupSound.Play();
                        pickup = hit.collider.gameObject;
                        pickup.GetComponent<LOLLY>().PickUp();
                        GetComponent<MOVE>().neseliz1 = true;
                    }

                    // An object has a single tag, so at most one of these branches runs for a
                    // given hit.
                    if (hit.collider.gameObject.tag == "Pickup2")
                    {
                        pickupSound.Play();
                        pickup = hit.collider.gameObject;
                        pickup.GetComponent<LOLLY>().PickUp();
                        GetComponent<MOVE>().neseliz2 = true;
                    }

                }

            }
        }
    }
}
