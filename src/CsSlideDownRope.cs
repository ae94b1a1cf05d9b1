/*
 * Slides a soldier down the rope. Entering a "RopeStart" trigger starts RappelDown. Over one
 * second, it moves the object from where it stood towards endPos. Every step keeps x locked to the
 * rope's x. At the end, the object is placed exactly at the rope's x and endPos's y and z. Spawn
 * puts the object back at ropeStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CsSlideDownRope : MonoBehaviour
{

    public  CsharpChopper     grounded;
    public  GameObject      hook;
    public  CsharpChopper player;
    public  bool positionFix;
    public  AudioClip       voiceSound;
    public bool soldierAttached; 





    public Transform ropeStart;
    public float chopperPos;
    public Transform rope;
    public Transform endPos;


    // Use this for initialization
    void Start ()
    {
      



	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public IEnumerator RappelDown()
    {

        float time = 1;
        float elapseTime = 0;
        Vector3 startingPos = transform.position;

        while(elapseTime<time)
        {
           
            // The fraction runs from 0 towards 1 over the one-second duration.
            transform.position = Vector3.Lerp(startingPos,endPos.position, (elapseTime/time));



            // This overrides the lerped x, so the object follows the rope sideways while sliding.
            transform.position =new Vector3( rope.position.x, transform.position.y, transform.position.z);
            elapseTime += Time.deltaTime;
            yield return null;
        }
        // The loop exits before the fraction reaches 1. With deltaTime 0.3, the last step uses 0.9
        // and elapseTime becomes 1.2. This line closes that final gap.
        transform.position = new Vector3(rope.position.x, endPos.position.y, endPos.position.z);

        

    }
    public  void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "RopeStart")
        {
            StartCoroutine(RappelDown());
        }
    }
    public void Spawn()
    {
        transform.position = new Vector3(ropeStart.position.x, ropeStart.position.y, ropeStart.position.z);

    }
}
