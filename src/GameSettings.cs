/*
 * Holds scene names and the pause and resume time scales in an object that survives scene loads.
 * Each Awake overwrites Instance with the newest copy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameSettings : MonoBehaviour
{
    public static GameSettings Instance;

    public float pausedTimeScale=0.001f; 

    public float resumedTimeScale=1f; 

    public string gamePlaySceneName="GamePlay";
    public string homeSceneName="MainMenu";
    public string loadingSceneName="Loading";

    void Awake()
    {
        Instance=this;
        DontDestroyOnLoad(this);
    }
}
