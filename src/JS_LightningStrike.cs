/*
 * Toggles a lightning hazard every two seconds. A coroutine flips a shared flag, plays or stops
 * the strike and hit particles together, then switches the zone collider to match.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class JS_LightningStrike : MonoBehaviour
{
    public bool colliderBox;

    public ParticleSystem lightningStrike;

    public ParticleSystem lightningHit;

    public bool fireEnabled;

    public Collider lightningZone;

    public virtual void Start()
    {
        // The starting state is read from the collider, so the first flip after two seconds
        // inverts the scene setting.
        colliderBox = lightningZone.GetComponent<Collider>().enabled;
        StartCoroutine(ThunderHit());
    }

    public virtual IEnumerator ThunderHit()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);
            colliderBox = !colliderBox;
            Thunder();
            lightningZone.GetComponent<Collider>().enabled = colliderBox;
        }
    }

    public virtual bool Thunder()
    {
        if (colliderBox)
        {
            lightningStrike.Play();
            lightningHit.Play();
        }
        else
        {
            if (!colliderBox)
            {
                lightningStrike.Stop();
                lightningHit.Stop();
            }
        }
        return false;
    }
}
