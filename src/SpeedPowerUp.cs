/*
 * On Player trigger entry, multiplies the player's Rigidbody velocity by speedBoost and disables
 * this collider so the effect fires once. After duration it divides the velocity back and destroys
 * itself.
 */
using UnityEngine ;
using System.Collections;

public class SpeedPowerUp : MonoBehaviour
{
    public float speedBoost = 2f;
    public float duration = 5f;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponent<Rigidbody>().velocity*=speedBoost;
            
            StartCoroutine(CountdownAndRevert(duration, other.gameObject));
            
            // Kept alive, its collider off, until the coroutine below has reverted the velocity.
            GetComponent<Collider>().enabled = false;
        }
    }

    IEnumerator CountdownAndRevert(float time, GameObject go)
    {
        yield return new WaitForSeconds(time);
        // Divides whatever velocity the player has at that moment, so any change since the boost
        // is scaled down as well.
        go.GetComponent<Rigidbody>().velocity/=speedBoost;
        Destroy(gameObject);
    }
}
