/*
 * On the player's entry, hides the pre-storm object, shows the storm and turns on background audio
 * through the audio manager. Only on the first entry does it show the incoming-storm object for
 * three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsStormTrigger : MonoBehaviour
{
    public GameObject storm;
    public GameObject preStorm;
    public GameObject incomingStorm;
    public bool calmBeforeStorm = true;
    public CsAudioManager audiomanager;

    void OnTriggerEnter(Collider other)
    {
        // if player collides with trigger, weather intensifies
        if (other.CompareTag("Player"))
        {
            storm.SetActive(true);
            audiomanager.backgroundAudioOn = true;
            preStorm.SetActive(false);
            // Later entries still set the storm state again but skip the message, because the flag
            // is cleared here.
            if (calmBeforeStorm)
            {
                // The coroutine is started by name, so renaming Text means updating this string
                // too.
                StartCoroutine("Text");
                calmBeforeStorm = false;
            }
        }
    }

    IEnumerator Text()
    {
        incomingStorm.SetActive(true);
        yield return new WaitForSeconds(3f);
        incomingStorm.SetActive(false);
        yield return null;
    }

   
}
