/*
 * Sets its material's main texture offset to elapsed time times each speed, so at 0.5 the offset
 * reads 2 after four seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollUV : MonoBehaviour
{
    public float scrollSpeed_X = 0.5f;

    public float scrollSpeed_Y = 0.5f;

    public virtual void Update()
    {
        float offsetX = Time.time*scrollSpeed_X;
        float offsetY = Time.time*scrollSpeed_Y;
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }
}
