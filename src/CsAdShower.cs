using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class CsAdShower : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID", true);
        StartCoroutine(ShowAdWhenReady());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator ShowAdWhenReady()
    {
        // Polls each frame until an ad is ready, then waits one more frame before showing it.
        while(!Advertisement.IsReady())
        {
            yield return null;
        }
        yield return null;
        Advertisement.Show();
    }
}
