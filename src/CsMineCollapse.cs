/*
 * When the player enters the trigger, swaps the open passage for a debris blockage and starts the
 * falling debris. It then runs an eleven-second sequence of explosion sound, screen shake and a
 * voice line before deactivating its own object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsMineCollapse : MonoBehaviour
{
    public CsAudioManager audioManager;
    public GameObject debrisBlockage;
    public CameraFilterPack_FX_EarthQuake earthquakeShake;
    public GameObject debrisFall;
    public GameObject passageOpen;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            debrisBlockage.SetActive(true);
            passageOpen.SetActive(false);
            debrisFall.SetActive(true);
            StartCoroutine(Shake());
        }

    }

    IEnumerator Shake()
    {
        audioManager.Explosion();
        earthquakeShake.enabled = true;
        yield return new WaitForSeconds(1f);
        audioManager.WeCantTakeMuchMore();
        yield return new WaitForSeconds(10f);
        earthquakeShake.enabled = false;
        // The shake is switched off before deactivation, and the inactive object no longer reacts
        // to entries.
        gameObject.SetActive(false);
        yield return null;
    }


    
}
