using System;
using UnityEngine;

[Serializable]
public class k : MonoBehaviour
{
    public float scrollX = 5.0f*Time.time;

    public float scrollY = 5.0f*Time.time;

    /// <summary>
    /// The offset keeps growing with time and is set on the property named "Particle Texture", not
    /// on the main texture.
    /// </summary>
    public virtual void Update()
    {
        float num = Time.time*scrollX;
        float num2 = Time.time*scrollY;
        ((Component) this).GetComponent<Renderer>().material.SetTextureOffset("Particle Texture", new Vector2(num, num2));
    }

    public static void Main()
    {
    }
}
