/*
 * Extends a line renderer from origin toward destination a little each frame, so the bolt appears
 * to grow.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_Lightning : MonoBehaviour
{
    private LineRenderer lineRenderer;

    private float counter;

    private float dist;

    public Transform origin;

    public Transform destination;

    public float lineDrawSpeed;

    public virtual void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.SetPosition(0, origin.position);
        lineRenderer.SetWidth(0.45f, 0.45f);
        dist = Vector3.Distance(origin.position, destination.position);
    }

    public virtual void Update()
    {
        if (!(counter >= dist))
        {
            // The end reaches full length once counter hits 1. For example, a lineDrawSpeed of 1
            // adds 0.1 per frame, so it takes ten frames whatever the distance.
            counter += 0.1f/lineDrawSpeed;
            var length = Mathf.Lerp(0f, dist, counter);
            lineRenderer.SetPosition(1, length*Vector3.Normalize(destination.position - origin.position) + origin.position);
        }
    }
}
