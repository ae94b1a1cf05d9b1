/*
 * Each frame moves this object straight toward target by speed × deltaTime units. MoveFlood
 * instead eases the object toward the fixed point (0, 20, 0).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsFlood : MonoBehaviour
{
    public Transform target;
    public float speed;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        float step = speed * Time.deltaTime;
        // MoveTowards never overshoots: with speed 2 and 0.02 s frames it advances 0.04 units, and
        // it lands exactly on the target once closer than that.
        transform.position = Vector3.MoveTowards(transform.position, target.position, step);
    }

    IEnumerator MoveFlood()
    {
        Vector3 newPosition = new Vector3(0, 20, 0);
        float timeSinceStarted = 0;
        while (true)
        {
            // At 60 fps the factor grows by about 0.0000167 per frame, so the movement starts
            // extremely slowly.
            timeSinceStarted += Time.deltaTime / 1000;
            transform.position = Vector3.Lerp(transform.position, newPosition, timeSinceStarted);
            if (transform.position == newPosition)
                break;
            yield return null;
        }
    }

}
