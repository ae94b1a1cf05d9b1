/*
 * Loads the Credits level when GameWon is called.
 */
using UnityEngine;
using MadLevelManager;

public class CsGameFinished : MonoBehaviour {

    public void GameWon()
    {
        MadLevel.LoadLevelByName("Credits");
    }

}
