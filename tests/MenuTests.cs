/*
 * Checks the MainMenu, Loading and LevelSelection scenes and the ads handler. Each scene change
 * passes through Loading: a button writes its target scene to the SceneToLoad key, Loading opens
 * on the next frame, and Loading then loads that target after its progress finishes, or GamePlay
 * when no key was written. Level and vehicle choices live in PlayerPrefs, and LevelSelection
 * resets some of them when it loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu, the loading screen, level and vehicle selection, ads.</summary>
public class MenuTests : SceneTest
{
    [Fact]
    public void StartGoesThroughLoadingToLevelSelection()
    {
        open("MainMenu");
        run("call MainMenu startButtonPressed");
        // The target is stored before any scene changes, so Loading can read it.
        Assert.Equal("LevelSelection", PlayerPrefs.GetString("SceneToLoad"));
        Engine.Play(0f);
        // Loading replaces MainMenu on the next frame and is gone 0.2 seconds later, once
        // LevelSelection has loaded.
        Assert.True(find("Loading"));
        Engine.Play(0.2f);
        Assert.False(find("Loading"));
        Assert.True(find("SelectionScreens"));
    }

    [Fact]
    public void StoreLinksOpenTheDeveloperPageAndTheAppsPage()
    {
        open("MainMenu");
        // Both commands are logged together; each link is printed as an OpenURL line, and the
        // second link is built from Application.identifier.
        string urls = log("call MainMenu moreAppsButtonPressed", "call MainMenu rateUsButtonPressed");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", urls);
        Assert.Contains("OpenURL market://details?id=" + Application.identifier, urls);
    }

    [Fact]
    public void LoadingFollowsTheProgressThenLoadsGamePlayWhenNoSceneWasAsked()
    {
        open("Loading");
        Assert.True(shown("LoadingScreen"));
        Assert.Equal("0%", get<Text>("LoadingText").text);
        Engine.Play(0f);
        // The first frame shows 30 percent on both the slider and the text, 0.04 seconds later it
        // shows 90, and the next frame loads GamePlay because SceneToLoad was never set.
        Assert.Equal(0.3f, get<Slider>("Slider").value);
        Assert.Equal("30%", get<Text>("LoadingText").text);
        Engine.Play(0.04f);
        Assert.Equal("90%", get<Text>("LoadingText").text);
        Engine.Play(0f);
        Assert.True(find("GameController"));
    }

    [Fact]
    public void LevelListOpensOneLevelPastTheUnlockedCount()
    {
        // One level unlocked and level 2 selected; on load the scene sets TotalLevels to 3 and
        // resets the selection to 0.
        PlayerPrefs.SetInt("UnlockedLevelsCount", 1);
        PlayerPrefs.SetInt("SelectedLevel", 2);
        open("LevelSelection");
        Assert.Equal(3, PlayerPrefs.GetInt("TotalLevels"));
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedLevel"));
        // Level 1 is playable even though the unlocked count is 1, because the list opens one
        // level past the count; level 2 stays locked.
        Assert.False(shown("Level1Lock"));
        Assert.True(get<Toggle>("Level1").interactable);
        Assert.True(shown("Level2Lock"));
        Assert.False(get<Toggle>("Level2").interactable);
        run("call LevelManager selectLevel 1");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
    }

    /// <summary>
    /// Joins the three panel flags into one string so that each assertion checks every panel at
    /// once; an empty string means no panel is shown.
    /// </summary>
    static string panels() => (shown("LevelPanel") ? "level " : "") + (shown("CarPanel") ? "car " : "") + (shown("ModePanel") ? "mode" : "");

    [Fact]
    public void SelectionShowsOnePanelAtATimeStartingWithLevels()
    {
        // LevelSelection resets a stored vehicle to 0 when it loads.
        PlayerPrefs.SetInt("SelectedVehicle", 2);
        open("LevelSelection");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedVehicle"));
        Assert.Equal("level ", panels());
        run("call SelectionScreens showCarSelectionPanel");
        Assert.Equal("car ", panels());
        run("call SelectionScreens showGameModePanel");
        Assert.Equal("mode", panels());
        run("call SelectionScreens showLevelSelectionPanel");
        Assert.Equal("level ", panels());
        // showSelectionScreen takes a screen name and opens the same panels as the dedicated
        // methods.
        run("call SelectionScreens showSelectionScreen CAR_SELECTION");
        Assert.Equal("car ", panels());
        run("call SelectionScreens showSelectionScreen GAME_MODE");
        Assert.Equal("mode", panels());
    }

    [Fact]
    public void VehicleIsStoredOnlyWhileItsToggleIsOn()
    {
        open("LevelSelection");
        // carSelection stores the index only while the matching toggle is on; Car2 is off, so the
        // stored value stays 1.
        run("set Car1 isOn true");
        run("call SelectionScreens carSelection 1");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicle"));
        run("call SelectionScreens carSelection 2");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicle"));
    }

    [Fact]
    public void FreeModeShowsTheNoticeBelowTheThresholdAndStartsLevelZeroAtIt()
    {
        // With four levels unlocked, free mode shows the notice and requests no scene.
        PlayerPrefs.SetInt("UnlockedLevelsCount", 4);
        open("LevelSelection");
        run("call SelectionScreens freeMode GamePlay");
        Assert.True(shown("NoticeScreen"));
        Assert.False(PlayerPrefs.HasKey("SceneToLoad"));
        run("call SelectionScreens NoticeOkButton");
        Assert.False(shown("NoticeScreen"));

        // At five unlocked levels it goes ahead, and it starts level 0 even though level 2 was
        // selected.
        PlayerPrefs.SetInt("UnlockedLevelsCount", 5);
        run("call LevelManager selectLevel 2");
        run("call SelectionScreens freeMode GamePlay");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal("GamePlay", PlayerPrefs.GetString("SceneToLoad"));
        Engine.Play(0f);
        Assert.True(find("Loading"));
    }

    [Fact]
    public void StartGameAndBackToMenuLoadTheirScenesThroughLoading()
    {
        open("LevelSelection");
        run("call SelectionScreens startGamePlay GamePlay");
        Assert.Equal("GamePlay", PlayerPrefs.GetString("SceneToLoad"));
        // Reopening LevelSelection gives the second command a fresh scene to start from.
        open("LevelSelection");
        run("call SelectionScreens backToMainMenu MainMenu");
        Engine.Play(0f);
        Assert.True(find("Loading"));
        Engine.Play(0.2f);
        Assert.True(find("MainMenu"));
    }

    [Fact]
    public void EachAdCallShowsItsAdsAndTheNewScenesHandlerServes()
    {
        // After opening MainMenu and then GamePlay, Instance is the handler found in the open
        // scene.
        open("MainMenu", "GamePlay");
        Assert.Same(get<AdsHandler>("AdsHandler"), AdsHandler.Instance);
        // Each ad shown writes one log line: completion shows two ads, and every other call shows
        // one.
        Assert.Equal("Ad shown: Chartboost interstitial\nAd shown: Unity Ads rewardedAndSimpleVideo\n", log("call AdsHandler showGameCompleteAd"));
        Assert.Equal("Ad shown: Unity Ads video\n", log("call AdsHandler showGameFailAd"));
        Assert.Equal("Ad shown: Unity Ads video\n", log("call AdsHandler showGamePauseAd"));
        Assert.Equal("Ad shown: AdMob interstitial\n", log("call AdsHandler showBackToHomeAd"));
        Assert.Equal("Ad shown: Unity Ads rewardedVideo\n", log("call AdsHandler showRewardedVideoAd"));
    }
}
