/*
 * Main menu buttons: start stores the target scene for the loading scene to read, then opens it;
 * the other two open store pages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuButtonHandler : MonoBehaviour
{
    public void startButtonPressed(string sceneToLoad= "LevelSelection")
    {
      PlayerPrefs.SetString("SceneToLoad", sceneToLoad);
      SceneManager.LoadScene("Loading");

    }
    public void moreAppsButtonPressed()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio%20Ltd.");
    }
    public void rateUsButtonPressed()
    {
        // Builds the store link from the app's own package identifier.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
