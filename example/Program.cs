/*
 * Runs a level without the editor: builds it with Level.Build, then steps the engine for the
 * requested number of seconds. Once per simulated second it prints the spawner's speed, killTime
 * and timeBetweenWaves, and the position of every obstacle in the scene. The first argument picks
 * the scene and the second the duration.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// Does the engine's part: loads a level with its spawner and runs its frames, 50 a second
string sceneName = args.Length > 0 ? args[0] : "Level1";
// Invariant culture makes "2.5" parse the same under any locale.
float seconds = args.Length > 1 ? float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture) : 20f;
spawnScript spawner = Level.Build(sceneName);
// The frame count is seconds * 50, so the default 20 s gives 1000 frames, and 2.5 s gives 125
// frames with prints at frames 50 and 100.
for (int frame = 1; frame <= seconds * 50; frame++)
{
    Engine.Step(.02f);
    if (frame % 50 == 0)
    {
        System.Console.WriteLine(System.FormattableString.Invariant(
            $"t={frame / 50}s {sceneName} speed={spawner.speed:F2} killTime={spawner.killTime:F3} timeBetweenWaves={spawner.timeBetweenWaves:F3}"));
        // Prefabs are kept out of the scene, so only spawned clones are listed.
        foreach (ObstacleScript obstacle in Object.FindObjectsOfType<ObstacleScript>())
        {
            System.Console.WriteLine("  " + obstacle.gameObject.name + " at " + obstacle.transform.position);
        }
    }
}

public static class Level
{
    // Builds the level at time 0 as its scene and inspector would: the prefabs, four spawn points and the spawner
    public static spawnScript Build(string sceneName)
    {
        GameObject[] prefabs = new GameObject[3];
        string[] names = { "Wall", "Pickup", "LightPickup" };
        for (int i = 0; i < prefabs.Length; i++)
        {
            prefabs[i] = Engine.Prefab(names[i]);
            // The ObstacleScript on each prefab is copied, with its fields, onto every clone made
            // from it.
            prefabs[i].AddComponent<ObstacleScript>();
        }
        SceneManager.LoadScene(sceneName);
        // Resetting the clock makes destroy times count from 0 again when Build is called
        // repeatedly, as the tests do.
        Time.time = 0f;
        // The spawner is created after LoadScene, which clears the scene's objects, so it and its
        // spawn points survive the load.
        spawnScript spawner = new GameObject("Spawner").AddComponent<spawnScript>();
        spawner.spawnPoints = new GameObject[4];
        for (int i = 0; i < spawner.spawnPoints.Length; i++)
        {
            spawner.spawnPoints[i] = new GameObject("SpawnPoint" + i);
            // Spawn points lie at x = 0, 10, 20 and 30, all at z = 100.
            spawner.spawnPoints[i].transform.position = new Vector3(i * 10f, 0f, 100f);
        }
        spawner.WallPrefab = prefabs[0];
        spawner.PickupPrefab = prefabs[1];
        spawner.lightPickupPrefab = prefabs[2];
        return spawner;
    }
}
