using System;
using UnityEngine;

[Serializable]
public class JS_Cable : MonoBehaviour
{
    private bool isActivated = true;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Each press of m hides or shows the cable; the object stays active, so the next press is
        // still read. The return stops the second check from showing it again in the same frame.
        if (isActivated && Input.GetKeyDown("m"))
        {
            GetComponent<Renderer>().enabled = false;
            isActivated = false;
            return;
        }
        if (!isActivated && Input.GetKeyDown("m"))
        {
            GetComponent<Renderer>().enabled = true;
            isActivated = true;
        }
    }
}
