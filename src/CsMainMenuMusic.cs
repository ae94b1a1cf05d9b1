using UnityEngine;

public class CsMainMenuMusic : MonoBehaviour {

	// Use this for initialization
	void Awake ()
	{
		// The music object is kept across scene loads until CsMenuMusicStop destroys it by name.
		DontDestroyOnLoad(this.gameObject);    
    }
}
