/*
 * Spins the object about its local z axis at pignon degrees per second.
 */
using UnityEngine;

public class CsPignon : MonoBehaviour 
{
    public  float   pignon;

    void Update()
    {
        transform.Rotate(0, 0, pignon * Time.deltaTime);
    }
}
