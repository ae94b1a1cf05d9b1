/*
 * Removes the persistent menu music object on entering this scene.
 */
using UnityEngine;

public class CsMenuMusicStop : MonoBehaviour {

	// Use this for initialization
	void Awake ()
	{
        GameObject menuMusic = GameObject.Find("MenuMusic");
        // Find returns null when no such object exists, so the destroy is skipped.
        if (menuMusic)
        {
            Destroy(menuMusic);
        }
    }
}
