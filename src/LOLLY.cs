/*
 * A carriable object. PickUp turns on particle emission, disables the collider and makes Update
 * move the object onto the Player every frame. Drop re-enables the collider and stops that
 * following, leaving the particles as they are.
 */
using UnityEngine;

public class LOLLY : MonoBehaviour
{
    private GameObject player;
    private bool isHeld;
    public ParticleSystem ps;
    public bool moduleEnabled;

    void Start()
    {
        player = null;
        isHeld = false;
        ps =GetComponent<ParticleSystem>();
   }

    void Update()
    {
        if (player != null && isHeld == true)
        {
            transform.position = player.transform.position;
        }
    }
    private void OnCollisionEnter(Collision collision)
    {

    }

    public void PickUp()
    {
        ParticleSystem.EmissionModule em = ps.emission;
        em.enabled = true;
        ps.Play();
        player = GameObject.FindWithTag("Player");
        isHeld = true;
        // With the collider off, the held object is out of collisions and raycasts until Drop
        // turns it back on.
        GetComponent<Collider>().enabled = false;
    }

    public void Drop()
    {
        isHeld = false;
        GetComponent<Collider>().enabled = true;
        player = null;
    }
}
