/*
 * On Player trigger entry, multiplies that player's MOVE.DefaultSpeed by multiplier, hides the
 * child renderers and disables this collider. After duration it divides the speed back and
 * destroys itself, so with the defaults a speed of 14 becomes 70 for 5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    public float multiplier = 5f;
    public float duration = 5f;
    private void OnTriggerEnter(Collider other){
        if(other.gameObject.tag == "Player"){
            StartCoroutine(Pickup(other));
        }
    }

    IEnumerator Pickup(Collider player){
        MOVE movement = player.GetComponent<MOVE>();
        movement.DefaultSpeed *= multiplier;
        GetComponent<Collider>().enabled = false; 

        foreach(Transform child in transform){
            child.gameObject.GetComponent<Renderer>().enabled = false;
        }

        yield return new WaitForSeconds(duration);
        movement.DefaultSpeed /= multiplier;
        Destroy(gameObject);
    }
}
