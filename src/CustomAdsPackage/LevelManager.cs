/*
 * Builds the level-select list from the children of levelsParent and stores their count as
 * TotalLevels. It resets SelectedLevel to 0 and opens or locks each level from
 * UnlockedLevelsCount.
 */
using UnityEngine;
using UnityEngine.UI;
using CustomAdsPackage;

namespace CustomAdsPackage
{
public class LevelManager : MonoBehaviour
{
    public GameObject levelsParent;

    GameObject[] levelsArray;
    
    public void Start()
    {
        levelsArray = MyUtilityFunctionsHandler.GetAllChildGameObjects(levelsParent, false);

        // GamePlayButtonHandler reads this TotalLevels to clamp the next-level index.
        PlayerPrefs.SetInt("TotalLevels", levelsArray.Length);
        
        int totalLevels=PlayerPrefs.GetInt("TotalLevels",0);
        Debug.Log("totalLevels"+totalLevels);
        selectLevel(0);

        //manage lock in start
        manageLockInStart();

    }

    public void manageLockInStart()
    {
        int unlockedLevelsCount=PlayerPrefs.GetInt("UnlockedLevelsCount",0);

        for (int i = 0; i < levelsArray.Length; i++)
        {
            // Indices 0 through UnlockedLevelsCount stay open, so a count of 2 opens levels 0, 1
            // and 2 by deactivating their fourth child. Later levels get non-interactable toggles.
            if (i<=unlockedLevelsCount)
            {
                levelsArray[i].transform.GetChild(3).gameObject.SetActive(false);
            }
           else
           {
             levelsArray[i].GetComponent<Toggle>().interactable=false;
           }

        }
        

    }

    public void selectLevel(int selectedLevel)
    {
        PlayerPrefs.SetInt("SelectedLevel", selectedLevel);
    }

}
}
