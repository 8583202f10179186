/*
 * Checks the spawner through Level.Build and Engine.Step: when walls appear and how many, how
 * speed, killTime and timeBetweenWaves change per wave, where pickups land in each scene, and how
 * obstacles move and leave. Each test rebuilds its level, which clears the scene and restarts the
 * clock.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the engine's state is static, so no two tests run side by side
public class SpawnScriptTests
{
    static void Run(float seconds)
    {
        // Runs seconds * 50 frames of .02 s each, so Run(1f) is 50 frames.
        for (int frame = 1; frame <= seconds * 50; frame++)
        {
            Engine.Step(.02f);
        }
    }

    static GameObject[] Named(string name)
    {
        // Instantiate names clones after their prefab with "(Clone)" appended, so "Wall(Clone)"
        // matches spawned walls and never the prefab.
        return Object.FindObjectsOfType<GameObject>().Where(o => o.name == name).ToArray();
    }

    [Fact]
    public void WavesSpawnAWallAtASpawnPointAndGetHarder()
    {
        spawnScript spawner = Level.Build("Level1");
        // The first wave is expected between 1.9 s and 2.1 s.
        Run(1.9f);
        Assert.Empty(Named("Wall(Clone)"));
        Run(.2f);
        GameObject wall = Named("Wall(Clone)").Single();
        Assert.Contains(wall.transform.position.x, new[] { 0f, 10f, 20f, 30f });
        Assert.Equal(120.01f, spawner.speed, 4);
        Assert.Equal(9.9975f, spawner.killTime, 4);
        Assert.Equal(.99975f, spawner.timeBetweenWaves, 5);
        // After one more second a second wall is expected, with speed up by another .01.
        Run(1f);
        Assert.Equal(2, Named("Wall(Clone)").Length);
        Assert.Equal(120.02f, spawner.speed, 4);
    }

    [Fact]
    public void GodModeSpawnsASecondWallAtAnotherSpawnPoint()
    {
        Level.Build("Level4");
        Run(2.1f);
        GameObject[] walls = Named("Wall(Clone)");
        Assert.Equal(2, walls.Length);
        Assert.NotEqual(walls[0].transform.position.x, walls[1].transform.position.x);
    }

    [Theory]
    [InlineData("Level1", "Pickup(Clone)")]
    [InlineData("Level3", "LightPickup(Clone)")]
    public void PickupsSpawnOffTheWallAndLightPickupsInLevel3And4(string sceneName, string pickupAt17s)
    {
        // seeds 0 to 7 draw the wall's spawn point for the pickup too, and other points
        for (int seed = 0; seed < 8; seed++)
        {
            // Seeding before Build makes each iteration's draws repeatable, and Build's scene load
            // drops the previous iteration's objects.
            Random.InitState(seed);
            Level.Build(sceneName);
            Run(2.1f);
            GameObject pickup = Named("Pickup(Clone)").Single();
            Assert.NotEqual(Named("Wall(Clone)").Single().transform.position.x, pickup.transform.position.x);
        }
        // Continues the last seed's level to 17.1 s in total.
        Run(15f);
        Assert.Single(Named(pickupAt17s));
    }

    [Fact]
    public void ObstaclesMoveAtTheirSpeedAndLeaveAfterTheirKillTime()
    {
        spawnScript spawner = Level.Build("Level1");
        Run(2.1f);
        ObstacleScript wall = Named("Wall(Clone)").Single().GetComponent<ObstacleScript>();
        float z = wall.transform.position.z;
        Run(.5f);
        // Obstacles move along -z at speed units per second, so half a second moves them by speed
        // * .5.
        Assert.Equal(z - spawner.speed * .5f, wall.transform.position.z, .01);
        // The wall is expected to remain at 11.9 s and be gone by 12.1 s. Its removal time counts
        // from its Start, which runs on the frame after it spawns, because Step walks a snapshot
        // of the scripts.
        Run(9.3f);
        Assert.Contains(wall, Object.FindObjectsOfType<ObstacleScript>());
        Run(.2f);
        Assert.DoesNotContain(wall, Object.FindObjectsOfType<ObstacleScript>());
    }
}
