/*
 * Checks the props of level 0 in GamePlay, which the constructor opens; xUnit runs the constructor
 * once per test, so each test starts from a fresh scene. Collisions and trigger events are sent by
 * name through run as "hit", "enter" or "exit" followed by the two objects, and time passes with
 * Engine.Play. Results are read from rigidbody velocities, transforms, UI text and shown flags.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>The obstacles and props of level 0.</summary>
public class ObstacleTests : SceneTest
{
    public ObstacleTests()
    {
        open("GamePlay");
    }

    [Fact]
    public void HitReactionPushesOnlyThePlayerAndItselfWhenAsked()
    {
        // With the torque pointing up, a hit sets the car's velocity to 300 on each axis and its
        // spin to 10 about that axis.
        get<HitReaction>("HitBlock").playerHitTorqueDirection = new Vector3(0f, 1f, 0f);
        run("hit HitBlock Vehicle0");
        Rigidbody car = get<Rigidbody>("Vehicle0");
        Assert.Equal(new Vector3(300f, 300f, 300f), car.velocity);
        Assert.Equal(new Vector3(0f, 10f, 0f), car.angularVelocity);
        // Entering the trigger adds 6 on each axis to the current velocity instead of replacing
        // it.
        run("enter HitBlock Vehicle0");
        Assert.Equal(new Vector3(306f, 306f, 306f), car.velocity);

        // With ObjectShowReaction on, the block pushes itself as well, but only when the player
        // hits it; a hit from the hurdle leaves it still.
        run("set HitBlock ObjectShowReaction true");
        run("hit HitBlock Hurdle");
        Assert.Equal(Vector3.zero, get<Rigidbody>("HitBlock").velocity);
        run("hit HitBlock Vehicle0");
        Assert.Equal(new Vector3(6f, 6f, 6f), get<Rigidbody>("HitBlock").velocity);

        // Tag an object with no rigidbody as Player, so the player branch logs an error instead of
        // pushing.
        find("Hurdle").tag = "Player";
        Assert.Contains("Rigid Body Not Found In Player", log("hit HitBlock Hurdle"));
    }

    [Fact]
    public void RoadCrawlerPushesWhatHitsIt()
    {
        run("hit RoadCrawler Vehicle0");
        Assert.Equal(new Vector3(6f, 6f, 6f), get<Rigidbody>("Vehicle0").velocity);
    }

    [Fact]
    public void RotatorTurnsThreeDegreesEachPhysicsStep()
    {
        // 0.2 seconds covers ten physics steps at 3 degrees each, giving 30 degrees.
        float before = find("Rotator").transform.eulerAngles.y;
        Engine.Play(0.2f);
        Assert.Equal(before + 30f, find("Rotator").transform.eulerAngles.y, 2);
    }

    [Fact]
    public void SpringAlternatesBetweenItsScales()
    {
        // The spring is at scale 0.5 after 1.1 seconds and back at 1 after 4.1 seconds.
        Engine.Play(1.1f);
        Assert.Equal(0.5f, find("Spring").transform.localScale.z);
        Engine.Play(3f);
        Assert.Equal(1f, find("Spring").transform.localScale.z);
    }

    [Fact]
    public void ThrowerLandsTheProjectileOnTheTargetOnceUntilLeft()
    {
        Transform projectile = find("Projectile").transform;
        // Entering starts a throw: after 0.4 seconds the projectile is 2 units up, and by 2.9
        // seconds it lies within 0.3 of the target.
        run("enter Thrower Vehicle0");
        Engine.Play(0.4f);
        Assert.Equal(2f, projectile.position.y);
        Engine.Play(2.5f);
        Assert.True(Vector3.Distance(projectile.position, find("ThrowTarget").transform.position) < 0.3f);
        // A second entry without leaving does not throw again, so the projectile stays past x 9;
        // after an exit, the next entry throws again and it returns below x 5.
        run("enter Thrower Vehicle0");
        Engine.Play(0.6f);
        Assert.True(projectile.position.x > 9f);
        run("exit Thrower Vehicle0");
        run("enter Thrower Vehicle0");
        Engine.Play(0.6f);
        Assert.True(projectile.position.x < 5f);
    }

    [Fact]
    public void HurdleHitsCountOncePerResetTimeAndFailTheLevelAtTheLimit()
    {
        // The label starts with a "Hits:" prefix, but updates show only the count; two quick hits
        // count as one, and a hit after 2.1 seconds counts again.
        Text hits = get<Text>("HitsText0");
        Assert.Equal("Hits:0/2", hits.text);
        run("hit Vehicle0 Hurdle");
        run("hit Vehicle0 Hurdle");
        Assert.Equal("1/2", hits.text);
        Engine.Play(2.1f);
        run("hit Vehicle0 Hurdle");
        Assert.Equal("2/2", hits.text);
        // Reaching the limit fails the level about 3 seconds later, not at once.
        Engine.Play(2.9f);
        Assert.False(shown("FailScreen"));
        Engine.Play(0.2f);
        Assert.True(shown("FailScreen"));

        // With vehicle 1 the hits panel is hidden and hurdle hits do not fail the level; timeScale
        // is reset because the fail screen slowed it.
        PlayerPrefs.SetInt("SelectedVehicle", 1);
        Time.timeScale = 1f;
        open("GamePlay");
        Assert.False(shown("HitsPanel1"));
        run("hit Vehicle1 Hurdle");
        Engine.Play(3.2f);
        Assert.False(shown("FailScreen"));
    }

    [Fact]
    public void CrateShattersIntoFlungTrianglesThatAreRemoved()
    {
        // On the next frame the crate hides its renderer and gives its triangle pieces velocity;
        // the crate is removed after about 1 second, and the pieces by about 10 seconds.
        run("call Crate SplitMesh true");
        Engine.Play(0f);
        Assert.False(get<Renderer>("Crate").enabled);
        foreach (string piece in new[] { "Triangle 0", "Triangle 1" })
            Assert.NotEqual(Vector3.zero, get<Rigidbody>(piece).velocity);
        Engine.Play(1.1f);
        Assert.False(find("Crate"));
        Assert.True(find("Triangle 0"));
        Engine.Play(9f);
        Assert.False(find("Triangle 0") || find("Triangle 1"));
    }

    [Fact]
    public void WalkerHeadsForItsGoal()
    {
        Assert.Equal(find("WalkerGoal").transform.position, get<NavMeshAgent>("Walker").destination);
    }

    [Fact]
    public void StoryStartsWalkingAfterThreeSeconds()
    {
        // The Walking trigger fires after 3 seconds and not before.
        Engine.Play(2.9f);
        Assert.Empty(get<Animator>("Ronny").triggers);
        Engine.Play(0.2f);
        Assert.Equal(new[] { "Walking" }, get<Animator>("Ronny").triggers);
    }
}
