/*
 * Draws a dial and a needle rotated over it to show fuel. UpdateFuelMeter uses GUI calls, so it
 * must run inside OnGUI.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_FuelGauge : MonoBehaviour
{
    public Texture2D dialTexture;

    public Texture2D needleTexture;

    public Vector2 dialPos;

    public float topSpeed;

    public float stopAngle;

    public float topAngle;

    public float speed;

    public virtual void UpdateFuelMeter(float newFuelAmount)
    {
        GUI.DrawTexture(new Rect(dialPos.x, dialPos.y, dialTexture.width, dialTexture.height), dialTexture);
        var pivot = new Vector2((dialPos.x + (dialTexture.width/2.5f)), (dialPos.y + (dialTexture.height/2.5f)));
        var matrix = GUI.matrix;
        // The amount is treated as a percent, so 50 gives the angle halfway between stopAngle and
        // topAngle.
        var angle = Mathf.Lerp(stopAngle, topAngle, newFuelAmount*0.01f);
        GUIUtility.RotateAroundPivot(angle, pivot);
        GUI.DrawTexture(new Rect(pivot.x, (pivot.y - needleTexture.height/2), needleTexture.width, needleTexture.height), needleTexture);
        GUI.matrix = matrix;
    }
}
