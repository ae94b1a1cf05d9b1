/*
 * When a Player-tagged collider enters this trigger, sends ApplyDamage with the damage amount to
 * it and its children, without requiring a receiver.
 */
using System;
using UnityEngine;

[Serializable]
public class JS_FireDamage : MonoBehaviour
{
    public int damage = 50;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.gameObject.BroadcastMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
        }
    }
}
