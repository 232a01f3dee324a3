/*
 * Turns the object about its local Z axis at speed degrees per second.
 */
using UnityEngine;

public class SkyRotate : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.Rotate(0.0f, 0.0f, Time.deltaTime * speed);
    }
}
