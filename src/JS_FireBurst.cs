/*
 * Toggles a fire hazard every five seconds. A coroutine flips a shared flag, plays or stops the
 * burst to match, then switches the fire zone collider.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class JS_FireBurst : MonoBehaviour
{
    public bool colliderBox;

    public ParticleSystem fireBurst;

    public bool fireEnabled;

    public Collider fireZone;

    public virtual void Start()
    {
        // The starting state is read from the collider, so the first toggle inverts the scene
        // setting.
        colliderBox = fireZone.GetComponent<Collider>().enabled;
        StartCoroutine(FireLeak());
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator FireLeak()
    {
        while (true)
        {
            yield return new WaitForSeconds(5f);
            colliderBox = !colliderBox;
            Fire();
            fireZone.GetComponent<Collider>().enabled = colliderBox;
        }
    }

    public virtual bool Fire()
    {
        if (colliderBox)
        {
            fireBurst.Play();
        }
        else
        {
            if (!colliderBox)
            {
                fireBurst.Stop();
            }
        }
        return false;
    }
}
