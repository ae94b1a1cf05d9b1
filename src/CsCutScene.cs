using UnityEngine;
using MadLevelManager;

public class CsCutScene : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Moves on from the cut scene: the next level in order if there is one, otherwise back to
    /// level select.
    /// </summary>
    public void button(){
        if (MadLevel.HasNext(MadLevel.Type.Level))
        {
            MadLevel.LoadNext(MadLevel.Type.Level);
        }
        else
        {
            MadLevel.LoadLevelByName("Level Select");
        }
    }
}
