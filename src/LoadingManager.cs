/*
 * Loads the scene named in the SceneToLoad preference (default GamePlay) asynchronously. Each
 * frame it mirrors the progress on a slider and a percentage text until the load is done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using CustomAdsPackage;
using UnityEngine.Advertisements;

public class LoadingManager : MonoBehaviour
{
    public GameObject loadingScreen;
    public Slider slider;
    public Text loadingText;
   
    void Start()
    {

        string sceneToLoad=PlayerPrefs.GetString("SceneToLoad","GamePlay");

        StartCoroutine(loadAsychronously(sceneToLoad));
    }
    public void LoadScene(string sceneName)
    {
        StartCoroutine(loadAsychronously(sceneName));
    }

    IEnumerator loadAsychronously(string sceneName)
    {
        AsyncOperation asynOperation = SceneManager.LoadSceneAsync(sceneName);
        loadingScreen.SetActive(true);
        while (!asynOperation.isDone)
        {
            // Clamp01 keeps the slider value between 0 and 1. The int cast below truncates, so
            // progress 0.456 shows as 45%.
            float progress = Mathf.Clamp01(asynOperation.progress);
            slider.value = progress;
            loadingText.text = (int)(progress * 100f) + "%";
            yield return null;
        }
    }

}
