using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsLightningStrike : MonoBehaviour
{
    public bool colliderBox, fireEnabled;
    public bool thunderActive = true;
    public float lightningTime =3;
    public ParticleSystem lightningStrike;
    public ParticleSystem ligthningHit;
    public Collider lightningZone;
    public Light thunderLight;
    public float lowIntensity;
    private float targetIntensity;

    public float fadeSpeed = 4;

    private void Awake()
    {
        targetIntensity = lowIntensity;
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Thunder());
    }
    // lightning strikes repeatedly while thunder is active
    public IEnumerator Thunder()
    {
        // thunderActive is checked only between cycles, so clearing it stops after the current
        // wait.
        while(thunderActive)
        {
            lightningZone.enabled = true;
            lightningStrike.Play();
            ligthningHit.Play();
            thunderLight.intensity = 5;
            yield return new WaitForSeconds(1);
            lightningZone.enabled = false;
            ligthningHit.Stop();
            lightningStrike.Stop();
            // The light fades toward the low intensity each frame of the wait.
            for (float wait = 0; wait < lightningTime; wait += Time.deltaTime)
            {
                thunderLight.intensity = Mathf.Lerp(thunderLight.intensity, targetIntensity, fadeSpeed * Time.deltaTime);
                yield return null;
            }
        }
    }

}
