/*
 * Drives the pre-game selection scene by showing one of three panels at a time and recording the
 * chosen vehicle index. It hands off to the loading scene by writing SceneToLoad. Free mode is
 * gated on UnlockedLevelsCount reaching levelToUnlockForFreeMode; otherwise a notice panel opens,
 * and its OK button closes it.
 */
using UnityEngine;
using CustomAdsPackage;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectionScreensManager : MonoBehaviour
{

    [Header("Car Selection Managemen")]
    public GameObject[] carButtonsArray;
    [Space]
    public GameObject noticeScreen;
    [Header("Selection Screens Panel")]
    public GameObject levelSelectionPanel;
    public GameObject carSelectionPanel;
    public GameObject gameModePanel;
    public string carPrefs="SelectedVehicle";

    [Header("Game Mode Management")]
    public int levelToUnlockForFreeMode=5;


    void Start()
    {
        showSelectionScreen(SELECTION_SCREENS_ENUM.LEVEL_SELECTION);
        // The vehicle choice resets to index 0 each time the scene starts, so a previous pick is
        // not kept.
        PlayerPrefs.SetInt(carPrefs, 0);

    }

    //backToMainMenu button click listener
    public void backToMainMenu(string sceneToLoad)
    {
        Debug.Log("back to Main Menu");
        PlayerPrefs.SetString("SceneToLoad", sceneToLoad);
         SceneManager.LoadScene("Loading");

    }
    public void freeMode(string sceneToLoad)
    {
        Debug.Log("free mode unlock count "+PlayerPrefs.GetInt("UnlockedLevelsCount",0));

        // With the default threshold of 5, a stored count of 4 shows the notice and a count of 5
        // enters free mode.
        if(PlayerPrefs.GetInt("UnlockedLevelsCount",0)>=levelToUnlockForFreeMode)
        {
            // Free mode always starts from level 0, whatever level was picked earlier.
            PlayerPrefs.SetInt("SelectedLevel", 0);
            PlayerPrefs.SetString("SceneToLoad", sceneToLoad);
            SceneManager.LoadScene("Loading");
        }
        else
        {
            noticeScreen.SetActive(true);
        }

    }


    //start Game Play Method
    public void startGamePlay(string sceneToLoad)
    {
        Debug.Log("GamePlay");
        PlayerPrefs.SetString("SceneToLoad", sceneToLoad);
        SceneManager.LoadScene("Loading");

    }

    //===============panels sections =================================
    public void showLevelSelectionPanel()
    {
        gameModePanel.SetActive(false);
        levelSelectionPanel.SetActive(true);
        carSelectionPanel.SetActive(false);

    }
    public void showCarSelectionPanel()
    {
        carSelectionPanel.SetActive(true);
        gameModePanel.SetActive(false);
        levelSelectionPanel.SetActive(false);
    }
    public void showGameModePanel()
    {
        gameModePanel.SetActive(true);
        carSelectionPanel.SetActive(false);
        levelSelectionPanel.SetActive(false);
    }
    /// <summary>
    /// All three panels are hidden first, so exactly one ends up active. Any value other than car
    /// selection or game mode falls back to level selection.
    /// </summary>
    public void showSelectionScreen(SELECTION_SCREENS_ENUM selectionScreen)
    {
        carSelectionPanel.SetActive(false);
        levelSelectionPanel.SetActive(false);
        gameModePanel.SetActive(false);

        if (selectionScreen == SELECTION_SCREENS_ENUM.CAR_SELECTION)
        {
            carSelectionPanel.SetActive(true);
        }
        else if (selectionScreen == SELECTION_SCREENS_ENUM.GAME_MODE)
        {
            gameModePanel.SetActive(true);
        }
        else
        {
            levelSelectionPanel.SetActive(true);
        }
    }



   public void NoticeOkButton()
   {
       noticeScreen.SetActive(false);
   }


    public void carSelection(int index)
    {
        // Toggle callbacks fire when a toggle turns on and when it turns off, so only the toggle
        // that turns on records its index.
        if (carButtonsArray[index].GetComponent<Toggle>().isOn)
        {
            PlayerPrefs.SetInt(carPrefs, index);
            Debug.Log("car selection index "+index);
        }
    }
}
