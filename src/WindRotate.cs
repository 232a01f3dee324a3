/*
 * Spins the object about its local X axis at 200 degrees per second.
 */
using UnityEngine;

public class WindRotate : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Time.deltaTime * 200.0f, 0.0f, 0.0f);
    }
}
