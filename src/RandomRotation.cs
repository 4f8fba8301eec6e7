/*
 * Spins the object about rotateAxis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour
{
    public float rotationSpeed = 5f;
    public Vector3 rotateAxis = Vector3.up;

    void Update()
    {
        transform.Rotate(rotateAxis, Time.deltaTime * rotationSpeed);
    }
}
