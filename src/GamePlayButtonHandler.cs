/*
 * Handles in-game pause, resume, restart, next-level and home buttons. Each toggles the pause
 * screen or loads a scene, then sets Time.timeScale from GameSettings.Instance, which must already
 * exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlayButtonHandler : MonoBehaviour
{
    [Header("LevelScreens")]
    public GameObject pauseScreen;
    [Space]
    private int totalLevels;

    void Awake()
    {
        // Defaults to 1 if no count was ever stored, and the clamp below then keeps SelectedLevel
        // at 0.
        totalLevels = PlayerPrefs.GetInt("TotalLevels", 1);
    }

    public void ResumeBtnClicked()
    {
        if (pauseScreen)
            pauseScreen.SetActive(false);
        else
            Debug.LogError("Pause Screen Missing!!!");

        Time.timeScale = GameSettings.Instance.resumedTimeScale;
    }
    public void NextLevelBtnClicked()
    {
        int selectedLevelPrefs= PlayerPrefs.GetInt("SelectedLevel", 0);

    selectedLevelPrefs++;
    // The clamp stops at the last level: with 5 levels and SelectedLevel 4, the increment gives 5
    // and the clamp returns 4, so the last level replays.
    selectedLevelPrefs=Mathf.Clamp(selectedLevelPrefs, 0,totalLevels-1);
    PlayerPrefs.SetInt("SelectedLevel",selectedLevelPrefs);

        SceneManager.LoadScene(GameSettings.Instance.gamePlaySceneName);

        // Time.timeScale is global, so a paused scale would otherwise carry into the loaded scene.
        Time.timeScale = GameSettings.Instance.resumedTimeScale;

    }

    public void BackToHomeBtnClicked()
    {
        SceneManager.LoadScene(GameSettings.Instance.homeSceneName);
        Time.timeScale = GameSettings.Instance.resumedTimeScale;
    }

    public void RestartBtnClicked()
    {
         SceneManager.LoadScene(GameSettings.Instance.gamePlaySceneName);

        Time.timeScale = GameSettings.Instance.resumedTimeScale;

    }
    public void PauseBtnClicked()
    {
        if(pauseScreen)
            pauseScreen.SetActive(true);
        else 
            Debug.LogError("Pause Screen Missing!!!");

        Time.timeScale = GameSettings.Instance.pausedTimeScale;

    }

}
