/*
 * Spins the object about its local Y axis at speed degrees per second.
 */
using UnityEngine;

public class CraneRotate : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.Rotate(0.0f, Time.deltaTime * speed, 0.0f);
    }
}
