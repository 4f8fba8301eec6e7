/*
 * On start, spawns donutCount copies of donutPrefab at random x and z within the configured
 * rectangle, each raised above the tagged terrain's surface by a random 0 to heightOffset.
 */
using UnityEngine;

public class DonutSpawner : MonoBehaviour
{
   public string terrainTag = "GameController";
   public float minX = -100f;
   public float maxX = 100f;
   public float minZ = -100f;
   public float maxZ = 100f;
   public float heightOffset = 10f;
   public GameObject donutPrefab;
   private int donutCount = 30;

   void Start()
   {
      Terrain terrain = GameObject.FindGameObjectWithTag(terrainTag).GetComponent<Terrain>();

      for (int i = 0; i < donutCount; i++)
      {
         float x = Random.Range(minX, maxX);
         float z = Random.Range(minZ, maxZ);

           GameObject donut = Instantiate(donutPrefab);
         // SampleHeight is relative to the terrain, so the terrain's world y is added to get a
         // world height.
         float y = terrain.SampleHeight(new Vector3(x, 0f, z)) + terrain.transform.position.y +
            Random.Range(0f, heightOffset);

         donut.transform.position = new Vector3(x, y, z);
      }
    
   }
}
