/*
 * Asks the attached Animation every frame to play the crane spin clip.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_Crane : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        GetComponent<Animation>().Play("Anim_CraneSpin");
    }
}
