/*
 * Multiplies the attached Rigidbody's velocity by boostAmount when it enters a trigger tagged
 * triggerTag, then divides by the same factor after boostDuration seconds; eatingSound plays on
 * every trigger entry, matching tag or not.
 */
using UnityEngine;

public class BoostPlayer : MonoBehaviour
{
    public string triggerTag = "RandomObject";
    public float boostAmount = 2f;
    public float boostDuration = 5f;
    public AudioSource eatingSound;
    private Rigidbody playerRigidbody;

    private void Start()
    {
        playerRigidbody = GetComponent<Rigidbody>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == triggerTag)
        {
            StartCoroutine(Boost());
        }
        eatingSound.Play();
    }

    private System.Collections.IEnumerator Boost()
    {
        playerRigidbody.velocity *= boostAmount;

        yield return new WaitForSeconds(boostDuration);

        playerRigidbody.velocity /= boostAmount;
    }
}
