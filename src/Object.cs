/*
 * Places this object at a random x and z within the configured rectangle, heightOffset above the
 * surface of Terrain.activeTerrain, once at start and again each time the Player enters its
 * trigger.
 */
using UnityEngine;

public class Object : MonoBehaviour
{
    public string terrainTag = "GameController";
    public string playerTag = "Player";
    public float minX = -100f;
    public float maxX = 100f;
    public float minZ = -100f;
    public float maxZ = 100f;
    public float heightOffset = .5f;

    void Start()
    {
        Spawn();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == playerTag)
        {
            Spawn();
        }
    }

    void Spawn()
    {
        GameObject[] terrains = GameObject.FindGameObjectsWithTag(terrainTag);
        GameObject terrain = terrains[Random.Range(0, terrains.Length)];
        
      
         float x = Random.Range(minX, maxX);
         float z = Random.Range(minZ, maxZ);
 

     // Height is sampled from the active terrain relative to its origin, then heightOffset is
     // added.
     float y = Terrain.activeTerrain.SampleHeight(new Vector3(x, 0f, z)) + heightOffset;
      
 
        transform.position = new Vector3(x, y, z);
    }
}
