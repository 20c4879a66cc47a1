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
        game.vehicleArray = new[] { new GameObject("Car") };
        game.vehicleArray[0].AddComponent<Rigidbody>();
        game.levelInfo = new[] { new LevelInfo { vehiclePosition = new GameObject("Spawn").transform, levelTime = 2f,
            parentLevelObject = new GameObject("Level0"), objectsToEnable = new GameObject[0], objectsToDisable = new GameObject[0] } };
        game.gameCompleteScreen = new GameObject("Complete");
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

    [Fact]
    public void CountdownRunningOutFailsTheLevelOnce()
    {
        GameObject failed = GameController.Instance.gameFailedScreen;
        Engine.Play(1.9f);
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
}
