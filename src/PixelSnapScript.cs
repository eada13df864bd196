/*
 * Each frame rounds this object's x and y to the nearest multiple of 0.125 and leaves z alone; for
 * example, 1.30 becomes 1.25.
 */
using UnityEngine;

public class PixelSnapScript : MonoBehaviour
{
    void Update()
    {
        Vector3 position = transform.position;
        
        position.x = Mathf.Round(position.x / 0.125f) * 0.125f;
        position.y = Mathf.Round(position.y / 0.125f) * 0.125f;
        
        transform.position = position;
    }
}
