/*
 * Runs a water tank carried by a hook. A Hook trigger parents the tank to the hook and pins it
 * there each frame, and an Ocean trigger fills it. Jump, while the tank is filled and attached,
 * releases a timed burst of water with a sound. Pressing q, or any collision at a relative speed
 * of 2 or more, detaches the tank, stops it and returns it to the respawn point.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class JS_Watertank : MonoBehaviour
{
    public Transform water;

    public Transform waterBucket;

    public int maxWaterRelease = 2;

    public bool releaseWater = true;

    public Transform respawnPoint;

    public GameObject waterBucketPrefab;

    public GameObject hook;

    public bool positionFix;

    public bool waterEmpty = true;

    public AudioClip waterSound;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // waterEmpty is set as soon as the burst starts, so holding Jump starts only one burst per
        // fill.
        if (CFInput.GetButton("Jump") && !waterEmpty && positionFix)
        {
            StartCoroutine(BurstWater());
            waterEmpty = true;
            GetComponent<AudioSource>().PlayOneShot(waterSound);
        }
        if (Input.GetKey("q"))
        {
            Respawn();
        }
        // While attached, each frame the tank is pinned to the hook's x and y at z = -0.5,
        // overriding physics movement.
        if (positionFix)
        {
            transform.position = new Vector3(hook.transform.position.x, hook.transform.position.y, -0.5f);
        }
    }

    /// <summary>
    /// Five spawns with four 0.3-second waits between them, so a burst lasts about 1.2 seconds.
    /// </summary>
    public virtual IEnumerator BurstWater()
    {
        CreateWater();
        yield return new WaitForSeconds(0.3f);
        CreateWater();
        yield return new WaitForSeconds(0.3f);
        CreateWater();
        yield return new WaitForSeconds(0.3f);
        CreateWater();
        yield return new WaitForSeconds(0.3f);
        CreateWater();
    }

    public virtual void OnTriggerEnter(Collider hitInfo)
    {
        if (hitInfo.gameObject.tag == "Hook")
        {
            transform.parent = hook.transform;
            positionFix = true;
        }
        if (hitInfo.gameObject.tag == "Ocean")
        {
            waterEmpty = false;
        }
    }

    public virtual void OnCollisionEnter(Collision hitInfo)
    {
        if (hitInfo.relativeVelocity.magnitude >= 2f)
        {
            Respawn();
        }
    }

    /// <summary>
    /// Clearing the parent and positionFix stops Update from pulling the tank back to the hook.
    /// waterEmpty is left as it was, so a filled tank stays filled.
    /// </summary>
    public virtual void Respawn()
    {
        transform.parent = null;
        positionFix = false;
        releaseWater = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        transform.position = respawnPoint.transform.position;
        transform.rotation = Quaternion.identity;
    }

    public virtual void CreateWater()
    {
        Instantiate(water, waterBucket.position, waterBucket.rotation);
    }
}
