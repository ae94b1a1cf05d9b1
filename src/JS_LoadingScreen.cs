/*
 * Start hides the loading background, label and bar. Pressing space loads levelToLoad
 * asynchronously, and each frame's progress drives the label text and the bar's x scale.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class JS_LoadingScreen : MonoBehaviour
{
    public string levelToLoad;

    public string level;

    public GameObject background;

    public GameObject text;

    public GameObject progressBar;

    private int loadProgress;

    public virtual void Start()
    {
        background.SetActive(false);
        text.SetActive(false);
        progressBar.SetActive(false);
    }

    public virtual void Update()
    {
        // The background's active state serves as a busy flag, so presses during a load start no
        // second load.
        if (Input.GetKeyDown("space") && !background.activeSelf)
        {
            StartCoroutine(DisplayLoadingLevel(levelToLoad));
        }
    }

    /// <summary>
    /// Loads the given level asynchronously and refreshes the label and bar once per frame until
    /// loading finishes.
    /// </summary>
    public virtual IEnumerator DisplayLoadingLevel(string level)
    {
        var async = Application.LoadLevelAsync(level);
        background.SetActive(true);
        text.SetActive(true);
        progressBar.SetActive(true);
        progressBar.transform.localScale = new Vector3(loadProgress, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
        text.GetComponent<GUIText>().text = "Loading " + loadProgress + "%";
        while (!async.isDone)
        {
            // Progress is a fraction from 0 to 1. A value of 0.45 shows as 45% in the label, while
            // the bar's x scale takes 0.45 directly.
            loadProgress = (int) (async.progress*100);
            text.GetComponent<GUIText>().text = "Loading " + loadProgress + "%";
            progressBar.transform.localScale = new Vector3(async.progress, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
            yield return null;
        }
    }
}
