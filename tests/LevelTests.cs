/*
 * Drives the GamePlay scene through the shared helpers and checks how GameController, Timer,
 * DamageManager, Buttons and HelpManager change PlayerPrefs, Time.timeScale and which named
 * objects are shown. Each test seeds PlayerPrefs before opening the scene, because the scene reads
 * those keys when it loads. It then advances time with Engine.Play, or calls methods by name
 * through run and log, and asserts on the result. Screens are told apart by the exact timeScale
 * each one sets.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A level's start, countdown, completion, failure, damage, stars and buttons.</summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// Read again on each use, because a scene reload replaces the controller (see the restart
    /// test), so a stored reference would go stale.
    /// </summary>
    GameController game => GameController.Instance;

    [Fact]
    public void LevelStartsWithItsForcedVehicleAtItsSpawnAndItsTime()
    {
        // Set before opening, since the level is chosen on load; level 2 is the one that forces
        // Vehicle1.
        PlayerPrefs.SetInt("SelectedLevel", 2);
        // A leftover score from earlier play; loading the scene must reset this static to zero.
        DamageManager.damageScore = 10f;
        open("GamePlay");
        Assert.Equal(0f, DamageManager.damageScore);
        Assert.True(shown("Vehicle1"));
        Assert.False(shown("Vehicle0") || shown("Vehicle2"));
        Assert.Equal(new Vector3(200f, 1f, 0f), find("Vehicle1").transform.position);
        Assert.Equal(180f, find("Vehicle1").transform.eulerAngles.y, 3);
        Assert.True(shown("Level2"));
        Assert.False(shown("Level0") || shown("Level1"));
        Assert.True(shown("Enable2"));
        Assert.False(shown("Disable2"));
        // Level 2 starts with a 30 second countdown, which the next test lets run out.
        Assert.Equal(30f, get<Timer>("Timer").timeLeft, 1);
    }

    [Fact]
    public void CountdownRunningOutFailsTheLevelOnce()
    {
        PlayerPrefs.SetInt("SelectedLevel", 2);
        open("GamePlay");
        // 29.9 seconds leaves 0.1 on the clock, so there is no failure yet; the next 0.2 seconds
        // crosses zero.
        Engine.Play(29.9f);
        Assert.False(shown("FailScreen"));
        Engine.Play(0.2f);
        Assert.True(shown("FailScreen"));
        // The screen is hidden by hand and play goes on, to check that the expired timer does not
        // fail the level a second time.
        find("FailScreen").SetActive(false);
        Engine.Play(1f);
        Assert.False(shown("FailScreen"));
    }

    [Fact]
    public void CompletingRatesTheStarsUnlocksAfterTheNewestLevelAndFreezes()
    {
        // Three levels in total, so there is room to unlock more than one.
        PlayerPrefs.SetInt("TotalLevels", 3);
        open("GamePlay");
        // A damage of 60 falls between the 50 and 70 used in the star test, so it rates two stars.
        DamageManager.damageScore = 60f;
        string ads = log("call GameController LevelCompleted");
        Assert.Equal("2", get<Text>("StarCountText").text);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevelsCount"));
        Assert.True(shown("CompleteScreen"));
        Assert.Contains("Chartboost", ads);
        // Completion slows time to 0.01 rather than stopping it.
        Assert.Equal(0.01f, Time.timeScale);
        run("call GameController continuePlaying");
        Assert.False(shown("CompleteScreen"));
        Assert.Equal(1f, Time.timeScale);

        // With level 0 and one level already unlocked, the count stays at 1: the count rises only
        // when the current level equals the unlocked count, as level 0 did against 0 above.
        run("call GameController LevelCompleted");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevelsCount"));
        PlayerPrefs.SetInt("UnlockedLevelsCount", 2);
        // Level 2 against a count of 2 is the newest level, so the count rises to 3, which equals
        // TotalLevels.
        game.currentLevelNo = 2;
        run("call GameController LevelCompleted");
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevelsCount"));
        // With only two levels in total, the count is capped at 2 and does not rise.
        PlayerPrefs.SetInt("TotalLevels", 2);
        PlayerPrefs.SetInt("UnlockedLevelsCount", 2);
        run("call GameController LevelCompleted");
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevelsCount"));
    }

    [Fact]
    public void FailingShowsTheFailScreenAndAdAndFreezes()
    {
        open("GamePlay");
        Assert.Contains("Unity Ads video", log("call GameController levelFailed"));
        Assert.True(shown("FailScreen"));
        // Failure uses the same 0.01 slowdown as completion; pause uses 0.001.
        Assert.Equal(0.01f, Time.timeScale);
    }

    [Fact]
    public void BrokenJointsAddDamageOnePerPhysicsStep()
    {
        open("GamePlay");
        // After both joints are removed, each physics step adds to the score: the first step shows
        // 5 and the next step adds 2.5.
        run("destroy Bridge HingeJoint");
        run("destroy Bridge FixedJoint");
        Engine.Play(0f);
        Assert.Equal("5", get<Text>("DamageText").text);
        Engine.Play(0f);
        Assert.Equal("7.5", get<Text>("DamageText").text);
    }

    [Fact]
    public void StarsFollowTheDamageAndTheBestIsKept()
    {
        open("GamePlay");
        // 50 gives one star, 70 gives two, 80 gives three and 40 gives one; Star2 stays hidden at
        // one star, and Star3 only shows at three stars.
        Assert.Equal(1, game.updateStar(50f));
        Assert.False(shown("Star2"));
        Assert.Equal(2, game.updateStar(70f));
        Assert.False(shown("Star3"));
        Assert.Equal(3, game.updateStar(80f));
        Assert.True(shown("Star3"));
        Assert.Equal(1, game.updateStar(40f));
        // Star0 keeps the best rating for level 0, which is 3, even after the later call returned
        // 1.
        Assert.Equal(3, PlayerPrefs.GetInt("Star0"));
    }

    [Fact]
    public void MegaStuntStoresTheCoinsAndCompletesTheLevelTenSecondsLater()
    {
        // Start from 50 coins; the stunt adds 100 and writes both PlayerPrefs and the coins text.
        PlayerPrefs.SetInt("TotalCoins", 50);
        open("GamePlay");
        run("call GameController megaStuntSuccessful");
        Assert.Equal(150, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("150", get<Text>("CoinsText").text);
        // Completion follows 10 seconds after the stunt: 9.9 seconds is too early and 10.1 seconds
        // is past it.
        Engine.Play(9.9f);
        Assert.False(shown("CompleteScreen"));
        Engine.Play(0.2f);
        Assert.True(shown("CompleteScreen"));
    }

    [Fact]
    public void ObjectiveOkHidesTheObjective()
    {
        open("GamePlay");
        run("call GameController objectiveOkButton");
        Assert.False(shown("ObjectiveScreen"));
    }

    [Fact]
    public void CarIsResetUprightAndStoppedAndStartedAfterItsDelays()
    {
        open("GamePlay");
        Transform car = find("Vehicle0").transform;
        // Tilt the car on x and z so the reset has something to undo.
        car.eulerAngles = new Vector3(30f, 0f, 20f);
        run("call GameController resetCar");
        Assert.Equal(Quaternion.identity, car.rotation);
        // The reset also lifts the car to a height of 4.
        Assert.Equal(4f, car.position.y);

        Rigidbody body = get<Rigidbody>("Vehicle0");
        body.velocity = new Vector3(5f, 0f, 0f);
        // The argument is a delay in seconds: the body becomes kinematic only after 1 second, and
        // its velocity is cleared at the same time.
        run("call GameController stopCar 1");
        Engine.Play(0.9f);
        Assert.False(body.isKinematic);
        Engine.Play(0.2f);
        Assert.True(body.isKinematic);
        Assert.Equal(Vector3.zero, body.velocity);
        // startCar clears the kinematic flag after its 0.5 second delay.
        run("call GameController startCar 0.5");
        Engine.Play(0.6f);
        Assert.False(body.isKinematic);
    }

    [Fact]
    public void ButtonsPauseResumeRestartGoOnAndGoHome()
    {
        PlayerPrefs.SetInt("TotalLevels", 3);
        open("MainMenu", "GamePlay");
        run("call Buttons PauseBtnClicked");
        Assert.True(shown("PauseScreen"));
        // Pause slows time to 0.001, lower than the 0.01 used by the complete and fail screens.
        Assert.Equal(0.001f, Time.timeScale);
        run("call Buttons ResumeBtnClicked");
        Assert.False(shown("PauseScreen"));
        Assert.Equal(1f, Time.timeScale);

        GameController before = game;
        run("call Buttons RestartBtnClicked");
        // A restart reloads the scene, so one frame later Instance is a new controller.
        Engine.Play(0f);
        Assert.NotSame(before, game);
        // From level 0 the next level stored is 1; from level 2 it stays at 2, because with
        // TotalLevels at 3 there is no level after it.
        run("call Buttons NextLevelBtnClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
        PlayerPrefs.SetInt("SelectedLevel", 2);
        run("call Buttons NextLevelBtnClicked");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
        run("call Buttons BackToHomeBtnClicked");
        Engine.Play(0f);
        Assert.True(find("MainMenu"));
    }

    [Fact]
    public void PauseAndResumeWithoutAPauseScreenLogAnErrorAndStillSetTheTime()
    {
        open("MainMenu", "GamePlay");
        // Without the pause screen, both buttons log an error but still change timeScale.
        run("destroy PauseScreen");
        Assert.Contains("Pause Screen Missing", log("call Buttons PauseBtnClicked"));
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Contains("Pause Screen Missing", log("call Buttons ResumeBtnClicked"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AirControlsHelpShowsAndFreezesOnlyThreeTimes()
    {
        open("GamePlay");
        // The help may freeze time only three times; the fourth call shows nothing, yet firstTime
        // counts all four calls.
        for (int i = 0; i < 3; i++)
        {
            run("call HelpManager showAirControlsHelpImage");
            Assert.True(shown("AirHelpImage"));
            // The help slows time even further than pause does, to 0.0001.
            Assert.Equal(0.0001f, Time.timeScale);
            run("call HelpManager hideAirHelpImage");
            Assert.False(shown("AirHelpImage"));
            Assert.Equal(1f, Time.timeScale);
        }
        run("call HelpManager showAirControlsHelpImage");
        Assert.False(shown("AirHelpImage"));
        Assert.Equal(4, PlayerPrefs.GetInt("firstTime"));
    }
}
