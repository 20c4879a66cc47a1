using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A level built with the engine stand-in: GameController with one level and one vehicle, Timer,
/// DamageManager, AdsHandler and a bridge with two joints, played with the stand-in's loop.
/// </summary>
public class GameControllerTests
{
    public GameControllerTests()
    {
        Engine.RegisterScene("Level", build);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level");
        Engine.Play(0f);
    }

    static void build()
    {
        new GameObject("Ads").AddComponent<AdsHandler>();
        new GameObject("Timer").AddComponent<Timer>();
        new GameObject("Damage").AddComponent<DamageManager>();
        GameController game = new GameObject("Game").AddComponent<GameController>();
        game.vehicleArray = new[] { car("Car", 2) };
        car("FreeCar", 0);
        game.levelInfo = new[] { new LevelInfo { vehiclePosition = new GameObject("Spawn").transform, levelTime = 30f,
            parentLevelObject = new GameObject("Level0"), objectsToEnable = new GameObject[0], objectsToDisable = new GameObject[0] } };
        game.gameCompleteScreen = new GameObject("Complete");
        game.gameCompleteScreen.SetActive(false);
        game.starCountText = new GameObject("StarCount").AddComponent<Text>();
        game.coinsText = new GameObject("Coins").AddComponent<Text>();
        game.coinsAfterLevelCompletion = 100;
        new GameObject("Hurdle").tag = "Hurdle";
        game.gameFailedScreen = new GameObject("Failed");
        game.gameFailedScreen.SetActive(false);
        game.damageText = new GameObject("DamageText").AddComponent<Text>();
        game.starsArray = new[] { new GameObject("Star1"), new GameObject("Star2"), new GameObject("Star3") };
        foreach (GameObject star in game.starsArray)
            star.SetActive(false);
        GameObject bridge = new GameObject("Bridge");
        bridge.AddComponent<HingeJoint>();
        bridge.AddComponent<FixedJoint>();
        bridge.AddComponent<JointsManager>();
    }

    static GameObject car(string name, int hitLimit)
    {
        GameObject car = new GameObject(name);
        car.AddComponent<Rigidbody>();
        ParkingCollisionHandler parking = car.AddComponent<ParkingCollisionHandler>();
        parking.collisionText = new GameObject(name + "Hits").AddComponent<Text>();
        parking.collisionText.transform.parent = new GameObject(name + "HitsPanel").transform;
        parking.totalNumberOfCollisions = hitLimit;
        return car;
    }

    static string log(System.Action action)
    {
        TextWriter console = System.Console.Out;
        StringWriter written = new StringWriter();
        System.Console.SetOut(written);
        action();
        System.Console.SetOut(console);
        return written.ToString();
    }

    [Fact]
    public void CountdownRunningOutFailsTheLevelOnce()
    {
        GameObject failed = GameController.Instance.gameFailedScreen;
        Engine.Play(29.9f);
        Assert.False(failed.activeSelf);
        Engine.Play(0.2f);
        Assert.True(failed.activeSelf);
        Assert.Equal(0.01f, Time.timeScale);
        failed.SetActive(false);
        Engine.Play(30f);
        Assert.False(failed.activeSelf);
    }

    [Fact]
    public void BrokenJointsAddDamageShownInTheDamageText()
    {
        GameObject bridge = Engine.Find("Bridge");
        Object.Destroy(bridge.GetComponent<HingeJoint>());
        Engine.Play(0f);
        Assert.Equal(5f, DamageManager.damageScore);
        Object.Destroy(bridge.GetComponent<FixedJoint>());
        Engine.Play(0f);
        Assert.Equal("7.5", GameController.Instance.damageText.text);
    }

    [Fact]
    public void StarsFollowTheDamageAndTheBestIsKept()
    {
        GameController game = GameController.Instance;
        Assert.Equal(1, game.updateStar(40f));
        Assert.Equal(2, game.updateStar(60f));
        Assert.False(game.starsArray[2].activeSelf);
        Assert.Equal(3, game.updateStar(80f));
        Assert.True(game.starsArray[2].activeSelf);
        Assert.Equal(1, game.updateStar(30f));
        Assert.Equal(3, PlayerPrefs.GetInt("Star0"));
    }

    [Fact]
    public void CompletingRatesTheStarsAndUnlocksOnlyAfterTheNewestLevel()
    {
        GameController game = GameController.Instance;
        PlayerPrefs.SetInt("TotalLevels", 2);
        DamageManager.damageScore = 60f;
        string ads = log(game.LevelCompleted);
        Assert.Equal("2", game.starCountText.text);
        Assert.Equal(0f, DamageManager.damageScore);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevelsCount"));
        Assert.True(game.gameCompleteScreen.activeSelf);
        Assert.Equal(0.01f, Time.timeScale);
        Assert.Contains("Chartboost interstitial", ads);
        Assert.Contains("Unity Ads rewardedAndSimpleVideo", ads);
        game.continuePlaying();
        Assert.False(game.gameCompleteScreen.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        game.LevelCompleted();
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevelsCount"));
        game.currentLevelNo = 1;
        game.LevelCompleted();
        game.currentLevelNo = 2;
        game.LevelCompleted();
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevelsCount"));
    }

    [Fact]
    public void MegaStuntStoresTheCoinsAndCompletesTheLevelTenSecondsLater()
    {
        GameController game = GameController.Instance;
        PlayerPrefs.SetInt("TotalCoins", 50);
        game.megaStuntSuccessful();
        Assert.Equal(150, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("150", game.coinsText.text);
        Engine.Play(9.9f);
        Assert.False(game.gameCompleteScreen.activeSelf);
        Engine.Play(0.2f);
        Assert.True(game.gameCompleteScreen.activeSelf);
    }

    [Fact]
    public void HurdleHitsCountOncePerResetTimeAndFailTheLevelAtTheLimit()
    {
        GameObject car = Engine.Find("Car");
        Text hits = Engine.Find("CarHits").GetComponent<Text>();
        Assert.Equal("Hits:0/2", hits.text);
        Collision hurdle = new Collision(Engine.Find("Hurdle"));
        car.SendMessage("OnCollisionEnter", hurdle);
        car.SendMessage("OnCollisionEnter", hurdle);
        Assert.Equal("1/2", hits.text);
        Engine.Play(2.1f);
        car.SendMessage("OnCollisionEnter", hurdle);
        Assert.Equal("2/2", hits.text);
        Engine.Play(2.9f);
        Assert.False(GameController.Instance.gameFailedScreen.activeSelf);
        Engine.Play(0.2f);
        Assert.True(GameController.Instance.gameFailedScreen.activeSelf);
        Assert.False(Engine.Find("FreeCarHitsPanel").activeSelf);
    }
}
