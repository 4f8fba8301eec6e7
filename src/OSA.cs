/*
 * Moves this object straight toward the Player at flySpeed every frame, turning gradually to face
 * it, and keeps it inside the world bounds of the terrain collider captured at start. Inside a
 * trigger tagged Finish it slows to 1, and it returns to its starting speed on exit.
 */
using UnityEngine;

public class OSA : MonoBehaviour
{
    public float flySpeed = 6f;
    private GameObject player;
    public GameObject terrain;
    private Bounds terrainBounds;
    private float originalFlySpeed;

    void Start()
    {
        originalFlySpeed = flySpeed;
        player = GameObject.FindWithTag("Player");
        terrainBounds = terrain.GetComponent<Collider>().bounds;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Finish"))
        {
            flySpeed = 1f;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Finish"))
        {
            flySpeed = originalFlySpeed;
        }
    }

    void Update()
    {
        Vector3 dir = (player.transform.position - transform.position).normalized;
        transform.position += dir * flySpeed * Time.deltaTime;
        Quaternion rotToPlayer = Quaternion.LookRotation(dir);
        // Using Time.deltaTime as t closes a small fraction of the remaining angle each frame,
        // about 1/60 at 60 fps, so the turn eases in rather than snapping.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotToPlayer, Time.deltaTime);

        // Clamping each axis separately moves an outside point to the nearest point of the box.
        if (!terrainBounds.Contains(transform.position))
        {
            transform.position = new Vector3(
                Mathf.Clamp(transform.position.x, terrainBounds.min.x, terrainBounds.max.x),
                Mathf.Clamp(transform.position.y, terrainBounds.min.y, terrainBounds.max.y),
                Mathf.Clamp(transform.position.z, terrainBounds.min.z, terrainBounds.max.z)
            );
        }
    }
}
