/*
 * Draws arrows on a camera's GUI toward every object carrying the chosen tag. Start sets errorless
 * only when a Camera and an arrow texture are present, and OnGUI draws nothing without it.
 * On-screen targets get an arrow offset and rotated by hoverAngle, if hoverOnScreen is set. Other
 * targets get an arrow at the screen edge, placed by ProjectToEdge and turned by CalculateAngle.
 */
using System;
using UnityEngine;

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
        if (Event.current.type.Equals(EventType.Repaint) && errorless)
        {
            // Centre, slope and half size are refreshed each repaint, and ProjectToEdge reads them
            // later in the same pass.
            xCenter = cam.pixelWidth/2;
            yCenter = cam.pixelHeight/2;
            float width = cam.pixelWidth;
            float height = cam.pixelHeight;
            screenSlope = height/width;
            halfSize = size/2f;
            GameObject[] targets = GameObject.FindGameObjectsWithTag(tagToFind);
            for (int i = 0; i < targets.Length; i++)
            {
                float angle = hoverAngle - 180f;
                float radians = angle*Mathf.Deg2Rad;
                Vector3 hoverOffset = (cam.transform.right*Mathf.Cos(radians)) + (cam.transform.up*(Mathf.Sin(radians)));
                // The aim point is lifted distanceAbove along a camera-space direction. With
                // hoverAngle 270, angle is 90, so the offset is camera up.
                Vector3 position = (targets[i].transform.position + hoverOffset*distanceAbove);
                Vector3 viewportPoint = cam.WorldToViewportPoint(position);
                if (!(viewportPoint.z >= 0f))
                {
                    viewportPoint.x = viewportPoint.x*-1f;
                    viewportPoint.y = viewportPoint.y*-1f;
                }
                // In-front targets are always kept. A target behind the camera is kept only if
                // both x and y lie outside the blind band: with blindSpot 0.5, outside 0.25 to
                // 0.75. A z of exactly zero is skipped.
                if (!(viewportPoint.z > 0f || (viewportPoint.z < 0f && (viewportPoint.x > (0.5f + (blindSpot/2f)) || viewportPoint.x < (0.5f - (blindSpot/2f))) && (viewportPoint.y < (0.5f - (blindSpot/2f)) || viewportPoint.y > (0.5f + (blindSpot/2f))))))
                {
                    continue;
                }
                float screenX = viewportPoint.x*cam.pixelWidth;
                float screenY = cam.pixelHeight - (viewportPoint.y*cam.pixelHeight);
                if ((viewportPoint.z >= 0f) && (screenY >= 0f) && (screenY <= cam.pixelHeight) && (screenX >= 0f) && screenX <= cam.pixelWidth)
                {
                    if (!hoverOnScreen)
                    {
                        continue;
                    }
                    float offsetY = Mathf.Sin(radians)*size;
                    float offsetX = Mathf.Cos(radians)*size;
                    // Rotates the GUI about the arrow centre, draws, then rotates back so later
                    // arrows are unaffected. With hoverAngle 270 the turn is 90 degrees and the
                    // arrow sits size pixels above the target.
                    GUIUtility.RotateAroundPivot(-angle + 180f, new Vector2(screenX + offsetX, screenY - offsetY));
                    Graphics.DrawTexture(new Rect((screenX + offsetX) - halfSize, (screenY - offsetY) - halfSize, size, size), arrow);
                    GUIUtility.RotateAroundPivot(angle - 180f, new Vector2(screenX + offsetX, screenY - offsetY));
                }
                else
                {
                    float edgeAngle = CalculateAngle(cam.pixelWidth/2, cam.pixelHeight/2, screenX, screenY);
                    Vector2 edgePoint = ProjectToEdge(screenX, screenY);
                    GUIUtility.RotateAroundPivot(edgeAngle, edgePoint);
                    Graphics.DrawTexture(new Rect((edgePoint.x - halfSize), (edgePoint.y - halfSize), size, size), arrow);
                    GUIUtility.RotateAroundPivot(-edgeAngle, edgePoint);
                }
            }
        }
    }

    /// <summary>
    /// Atan only spans -90 to 90 degrees, so 180 is added when dx is negative. For example, (0,0)
    /// to (-1,0) gives 180.
    /// </summary>
    public virtual float CalculateAngle(float x1, float y1, float x2, float y2)
    {
        float dx = x2 - x1;
        float dy = y2 - y1;
        float radians = Mathf.Atan(dy/dx);
        float degrees = radians*180f/Mathf.PI;
        if (dx < 0f)
        {
            degrees += 180f;
        }
        return degrees;
    }

    /// <summary>
    /// Pushes a point out from the centre along the same line to the border, inset by half the
    /// arrow. A slope within ±screenSlope exits through a side, otherwise through the top or
    /// bottom.
    /// </summary>
    public virtual Vector2 ProjectToEdge(float x2, float y2)
    {
        float dx = x2 - cam.pixelWidth/2;
        float dy = y2 - cam.pixelHeight/2;
        float slope = dy/dx;
        Vector2 result = new Vector2(0f, 0f);
        float scale;
        if (slope <= screenSlope && slope >= -screenSlope)
        {
            // Example, 800x600 screen with size 30: dx 200 and dy 50 give slope 0.25, below 0.75.
            // Scale is 385/200 = 1.925, so x is 785 and y is 396.25.
            scale = (xCenter - halfSize)/dx;
            if (dx < 0f)
            {
                result.x = halfSize;
                scale *= -1f;
            }
            else
            {
                result.x = cam.pixelWidth - halfSize;
            }
            result.y = yCenter + dy*scale;
        }
        else
        {
            scale = (yCenter - halfSize)/dy;
            if (dy < 0f)
            {
                result.y = halfSize;
                scale *= -1f;
            }
            else
            {
                result.y = cam.pixelHeight - halfSize;
            }
            result.x = xCenter + dx*scale;
        }
        return result;
    }
}
