/*
 * Loops a gas-fire burst while fireActive holds. The particles play, and one second later the zone
 * collider and a bright light turn on for timeOn seconds. The zone and particles then stop while
 * the light fades for timeOff seconds, and the cycle repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsFireBurst : MonoBehaviour
{
    public bool colliderBox, fireEnabled;
    public bool fireActive = true;
    public float timeOn = 5;
    public float timeOff = 7;
    public ParticleSystem fireBurst;
    public Collider fireZone;
    public Light fireLight;
    public float lowIntensity;
    private float targetIntensity;

    public float fadeSpeed = 30;

    private void Awake()
    {
        // The fade target is copied once here, so changing lowIntensity later does not move it.
        targetIntensity = lowIntensity;
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(GasFireLeak());
    }


    public IEnumerator GasFireLeak()
    {
        // fireActive is checked only between cycles, so clearing it lets the current cycle finish.
        while(fireActive)
        {
            fireBurst.Play();
            yield return new WaitForSeconds(1);
            fireZone.enabled = true;
            fireLight.intensity = 4f;
            yield return new WaitForSeconds(timeOn);
            fireZone.enabled = false;
            fireBurst.Stop();
            // The light fades toward the low intensity each frame of the off period.
            for (float wait = 0; wait < timeOff; wait += Time.deltaTime)
            {
                // With fadeSpeed 30 at 60 fps (deltaTime about 0.0167) the lerp factor is 0.5, so
                // the intensity closes half the gap each frame. At 0.033 s or slower frames the
                // factor clamps to 1 and the intensity jumps straight to the target.
                fireLight.intensity = Mathf.Lerp(fireLight.intensity, targetIntensity, fadeSpeed * Time.deltaTime);
                yield return null;
            }
        }
    }

}
