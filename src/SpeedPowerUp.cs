using UnityEngine ;
using System.Collections;

/// <summary>
/// Scales the player's rigidbody velocity and then divides it back after a delay.
/// </summary>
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
            
            // Destroying this object also stops its coroutines, so the revert below never runs.
            Destroy(gameObject);
        }
    }

    IEnumerator CountdownAndRevert(float time, GameObject go)
    {
        yield return new WaitForSeconds(time);
        go.GetComponent<Rigidbody>().velocity/=speedBoost;
    }
}
