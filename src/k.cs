using System;
using UnityEngine;

[Serializable]
public class k : MonoBehaviour
{
    public float scrollX = 5.0f;

    public float scrollY = 5.0f;

    /// <summary>
    /// The offset keeps growing with time and is set on the particle shader's texture, _MainTex.
    /// </summary>
    public virtual void Update()
    {
        float offsetX = Time.time*scrollX;
        float offsetY = Time.time*scrollY;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
    }
}
