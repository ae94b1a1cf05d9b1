/*
 * Initializes ads in test mode when the object wakes. On ShowAd it freezes game time while an ad
 * plays and restores the earlier time scale once the ad ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class CsAdManager : MonoBehaviour
{
    [SerializeField] string gameId = "YOUR_GAME_ID";

    void Awake()
    {
        Advertisement.Initialize(gameId, true);
    }

    public void ShowAd()
    {
        // StartCoroutine runs WaitForAd up to its first yield at once, so time is already zero
        // when Show is called.
        StartCoroutine(WaitForAd());
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
       
            Time.timeScale = 0f;
        yield return null;

        while (Advertisement.isShowing)
        {
            yield return null;
        }
        Time.timeScale = currentTimeScale;
    }
}
