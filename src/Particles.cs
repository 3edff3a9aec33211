/*
 * Sets global physics gravity from x and y every frame.
 */
using UnityEngine;

public class Particles : MonoBehaviour
{
    public float x = 0;
    public float y = -1;
    void Update()
    {
        Physics.gravity = new Vector3(x, y, 0);
    }
}
