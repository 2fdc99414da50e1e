/*
 * Shows a random tip and preloads a random level while the loading screen is up. Start picks the
 * tip and the scene, begins the async load one frame later with activation held back, and allows
 * activation after three seconds, so the screen stays up at least that long.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreenTips : MonoBehaviour
{

    public GameObject[] tipTexts;

    private AsyncOperation async;

    // Start is called before the first frame update
    void Start()
    {
        SetRandomTip();
        SceneRandomizer();
        StartCoroutine("LoadLevelAsyncro");
        Invoke("AsyncAllowedToLoad", 3.0f);
    }


    private int tipIndex;

    public void SetRandomTip()
    {
        // randomizes the tips that get shown on the loading screen

        int tmp;
        int tip = Random.Range(0, 4);
        for (tmp = tip; tip == tmp; tip = Random.Range(0, 4)) ;
        tipIndex = tip;
        tipTexts[tipIndex].gameObject.SetActive(true);
        Debug.Log("Tip selected! " + this.gameObject.name + SceneManager.GetActiveScene().name);
    }

    public void AsyncAllowedToLoad()
    {
        async.allowSceneActivation = true;
    }

    IEnumerator LoadLevelAsyncro()
    {
        yield return null;
        async = SceneManager.LoadSceneAsync(sceneIndex);
        async.allowSceneActivation = false;
    }

    int sceneIndex;

    public void SceneRandomizer()
    {
        int excludeSceneIndex = SceneManager.GetActiveScene().buildIndex;
        int sIndex = Random.Range(1, 5);
        // Draws build indices 1 to 4 until one differs from the current scene, so in scene 2 it
        // accepts 1, 3 or 4.
        for (; sIndex == excludeSceneIndex; sIndex = Random.Range(1, 5));
        sceneIndex = sIndex;
    }
}
