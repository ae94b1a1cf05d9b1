using System;
using UnityEngine;

/// <summary>
/// Draws one arrow per object tagged tagToFind. Targets on screen get an arrow hovering beside
/// them; targets off screen get an arrow pinned to the screen edge, pointing toward them.
/// </summary>
[Serializable]
public class RadarArrows : MonoBehaviour
{
    public Texture arrow;

    public float size = 30f;

    public string tagToFind = "Enemy";

    public bool hoverOnScreen = true;

    public float distanceAbove = 1f;

    public float blindSpot = 0.5f;

    public float hoverAngle = 270f;

    private float xCenter;

    private float yCenter;

    private float halfSize;

    private float screenSlope;

    private bool errorless;

    private Camera cam;

    /// <summary>
    /// The errorless flag lets OnGUI skip all work when the camera or arrow texture is missing, so
    /// the problem is logged once at start instead of every frame.
    /// </summary>
    public virtual void Start()
    {
        cam = GetComponent<Camera>();
        if (cam)
        {
            if (arrow)
            {
                errorless = true;
                return;
            }
            Debug.Log("Please attach an arrow texture to the RadarArrow script.");
            errorless = false;
        }
        else
        {
            Debug.Log("RadarArrows must be attached to a camera.");
            errorless = false;
        }
    }

    public virtual void OnGUI()
    {
        // OnGUI runs for several events per frame, so drawing only on Repaint draws each arrow
        // once.
        if (Event.current.type.Equals(EventType.Repaint) && errorless)
        {
            xCenter = cam.pixelWidth/2;
            yCenter = cam.pixelHeight/2;
            float num = cam.pixelWidth;
            float num2 = cam.pixelHeight;
            screenSlope = num2/num;
            halfSize = size/2f;
            GameObject[] array = GameObject.FindGameObjectsWithTag(tagToFind);
            GameObject[] array2 = array;
            for (int i = 0; i < array2.Length; i++)
            {
                // The hover offset direction is measured around the camera: 270 gives 90 degrees
                // here, so cos is 0 and sin is 1, placing the arrow straight up along camera.up.
                float num3 = hoverAngle - 180f;
                // Degrees to radians.
                float d = num3*0.0174532924f;
                Vector3 vector = (cam.transform.right*Mathf.Cos(d)) + (cam.transform.up*(Mathf.Sin(d)));
                Vector3 position = (array2[i].transform.position + vector*distanceAbove);
                Vector3 vector2 = cam.WorldToViewportPoint(position);
                // Behind the camera the projection comes out mirrored, so x and y are negated
                // before the edge placement uses them.
                if (!(vector2.z >= 0f))
                {
                    vector2.x = vector2.x*-1f;
                    vector2.y = vector2.y*-1f;
                }
                // Targets in front of the camera always pass. Targets behind it pass only when
                // both x and y lie outside the central blindSpot band; 0.5 gives a band from 0.25
                // to 0.75. A z of exactly 0 is always skipped.
                if (!(vector2.z > 0f || (vector2.z < 0f && (vector2.x > (0.5f + (blindSpot/2f)) || vector2.x < (0.5f - (blindSpot/2f))) && (vector2.y < (0.5f - (blindSpot/2f)) || vector2.y > (0.5f + (blindSpot/2f))))))
                {
                    continue;
                }
                float num4 = vector2.x*cam.pixelWidth;
                // Viewport y grows upward and GUI y grows downward, hence the flip.
                float num5 = cam.pixelHeight - (vector2.y*cam.pixelHeight);
                if ((vector2.z >= 0f) && (num5 >= 0f) && (num5 <= cam.pixelHeight) && (num4 >= 0f) && num4 <= cam.pixelWidth)
                {
                    if (!hoverOnScreen)
                    {
                        continue;
                    }
                    float num6 = Mathf.Sin(d)*size;
                    float num7 = Mathf.Cos(d)*size;
                    // Rotate, draw, then rotate back by the opposite angle so later GUI drawing is
                    // not left rotated.
                    GUIUtility.RotateAroundPivot(-num3 + 180f, new Vector2(num4 + num7, num5 - num6));
                    Graphics.DrawTexture(new Rect((num4 + num7) - halfSize, (num5 - num6) - halfSize, size, size), arrow);
                    GUIUtility.RotateAroundPivot(num3 - 180f, new Vector2(num4 + num7, num5 - num6));
                }
                else
                {
                    // This angle runs from the screen centre to the target and turns the edge
                    // arrow toward it.
                    float num8 = CalculateAngle(cam.pixelWidth/2, cam.pixelHeight/2, num4, num5);
                    Vector2 vector3 = ProjectToEdge(num4, num5);
                    GUIUtility.RotateAroundPivot(num8, vector3);
                    Graphics.DrawTexture(new Rect((vector3.x - halfSize), (vector3.y - halfSize), size, size), arrow);
                    GUIUtility.RotateAroundPivot(-num8, vector3);
                }
            }
        }
    }

    /// <summary>
    /// Atan only returns -90 to 90 degrees, so 180 is added when dx is negative to cover the left
    /// half. For example, dx -10 and dy 10 give -45, which becomes 135. A dx of 0 gives an infinite
    /// ratio and 90 or -90, while dx and dy both 0 give NaN.
    /// </summary>
    public virtual float CalculateAngle(float x1, float y1, float x2, float y2)
    {
        float num = x2 - x1;
        float num2 = y2 - y1;
        float num3 = Mathf.Atan(num2/num);
        float num4 = num3*180f/3.14159274f;
        if (num < 0f)
        {
            num4 += 180f;
        }
        return num4;
    }

    /// <summary>
    /// Scales the centre-to-target vector until it meets the screen border, inset by halfSize so
    /// the whole arrow stays visible.
    /// </summary>
    public virtual Vector2 ProjectToEdge(float x2, float y2)
    {
        float num = x2 - cam.pixelWidth/2;
        float num2 = y2 - cam.pixelHeight/2;
        float num3 = num2/num;
        Vector2 result = new Vector2(0f, 0f);
        float num4;
        // A slope within the screen's height/width ratio means the ray leaves through the left or
        // right edge. On 800x600 that limit is 0.75.
        if (num3 <= screenSlope && num3 >= -screenSlope)
        {
            // This scale stretches dx to exactly xCenter - halfSize. At 800 wide with size 30, a
            // dx of 800 gives 385/800 = 0.48125.
            num4 = (xCenter - halfSize)/num;
            if (num < 0f)
            {
                result.x = halfSize;
                num4 *= -1f;
            }
            else
            {
                result.x = cam.pixelWidth - halfSize;
            }
            result.y = yCenter + num2*num4;
        }
        else
        {
            num4 = (yCenter - halfSize)/num2;
            if (num2 < 0f)
            {
                result.y = halfSize;
                num4 *= -1f;
            }
            else
            {
                result.y = cam.pixelHeight - halfSize;
            }
            result.x = xCenter + num*num4;
        }
        return result;
    }

    public static void Main()
    {
    }
}
