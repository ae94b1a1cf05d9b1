/*
 * When the player enters the trigger, reveals the dam damage and flags surviveDam for
 * achievements. It then runs a five-second sequence of explosion sound, screen shake and a voice
 * line before deactivating its own object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsDamExplosion : MonoBehaviour
{
    public CsAudioManager audioManager;
    public GameObject damDamage;
    public CameraFilterPack_FX_EarthQuake earthquakeShake;
    public CsTypeAchievement achievement;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            damDamage.SetActive(true);
            StartCoroutine(Shake());
            achievement.surviveDam = true;
        }
    }

    IEnumerator Shake()
    {
        audioManager.Explosion();
        earthquakeShake.enabled = true;
        yield return new WaitForSeconds(1f);
        audioManager.TheDamIsBreaking();
        yield return new WaitForSeconds(4f);

        earthquakeShake.enabled = false;
        // Deactivating the object after the shake is switched off keeps the trigger from firing on
        // later entries.
        gameObject.SetActive(false);
        yield return null;
    }
}
