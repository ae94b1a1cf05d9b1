/*
 * Finds the Player-tagged object at start, and on colliding with it parents itself to that object
 * so it follows along.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_Hook : MonoBehaviour
{
    public Transform player;

    public virtual void Start()
    {
        player = GameObject.FindWithTag("Player").transform;
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            transform.parent = player;
        }
    }
}
