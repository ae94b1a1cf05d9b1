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
        // The return stops the second check from reactivating the object in the same frame the
        // first one deactivated it.
        if (isActivated && Input.GetKey("m"))
        {
            ((Component) this).gameObject.active = false;
            isActivated = false;
            return;
        }
        if (!isActivated && Input.GetKey("m"))
        {
            ((Component) this).gameObject.active = true;
            isActivated = true;
        }
    }

    public static void Main()
    {
    }
}
