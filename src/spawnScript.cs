/*
 * Spawns wall obstacles and pickups at a set of spawn points on separate timers, all driven from
 * Update. Each wall wave raises the shared speed and shortens the kill time and the wave interval.
 * Every spawned object gets the current values through its ObstacleScript, so later spawns are
 * faster and shorter-lived. Pickups read the lane of the latest wall so they avoid it. Scene names
 * decide the extras: Level4 adds a second wall on a cooldown, and Level3 and Level4 use the light
 * pickup when its timer is due.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class spawnScript : MonoBehaviour
{
    public GameObject[] spawnPoints;
    public GameObject WallPrefab;
    public GameObject PickupPrefab;
    public GameObject lightPickupPrefab;
    /// <summary>
    /// Shrinks by spawnWaveIncrement on each wave, so 1000 waves take it from 1 to 0.75 seconds.
    /// </summary>
    public float timeBetweenWaves = 1f;
    /// <summary>
    /// Handed to every spawned object and lowered by killTimeIncrement per wave, so it goes from 10
    /// to 9.75 after 100 waves.
    /// </summary>
    public float killTime = 10f;
    public float lightPickupSpawnRate = 6f;
    public float pickupSpawnRate = 15f;
    public bool lightPickupCanSpawn = true;
    public bool pickupCanSpawn = true;
    public float speedIncrement = .01f;
    public float speed = 120f;
    public float godModeSpawnDelay = 5f;
    /// <summary>
    /// Absolute Time.time deadlines: the first wall and green pickup are due at 2 seconds, and the
    /// first light pickup at 6.
    /// </summary>
    float nextWaveTime = 2f;
    float nextGodModeSpawn = 2f;
    float nextPickupTime = 2f;
    float nextLightPickupTime = 6f;
    float timeToKill;
    /// <summary>
    /// Lane of the most recent wall. The pickup code also reads it to keep pickups out of that
    /// lane, even when the wave ran in an earlier frame.
    /// </summary>
    private int index;
    private int pickupIndex;
    GameObject wallSpawn;
    GameObject pickupSpawn;
    GameObject pickup2Spawn;
    GameObject pickup3Spawn;
    private ObstacleScript obstacleScript;
    private float rand;
    private float killTimeIncrement = .0025f;
    private float spawnWaveIncrement = .00025f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //pickup cooldown timer
        if(Time.time >= nextPickupTime)
        {
            pickupCanSpawn = true;
        }
        if(Time.time >= nextLightPickupTime)
        {
            lightPickupCanSpawn = true;
        }

        //Wall wave timer/ difficulty
        if (Time.time >= nextWaveTime)
        {
            //Spawns wall prefab at a random spawnpoint and decreases kill time
            speed = speed + speedIncrement;
            killTime = killTime - killTimeIncrement;
            timeBetweenWaves = timeBetweenWaves - spawnWaveIncrement;
            // Flooring a value between .01 and 3.99 gives lanes 0 to 3, so 2.5 becomes lane 2.
            index = Mathf.FloorToInt(Random.Range(.01f, 3.99f));
            // Only the iteration where i equals index spawns, so an index past the end of the
            // array spawns no wall.
            for (int i = 0; i < spawnPoints.Length; i++)
            {
                if(i == index)
                {
                    wallSpawn = Instantiate(WallPrefab, spawnPoints[i].transform.position, Quaternion.identity);
                    obstacleScript = wallSpawn.GetComponent<ObstacleScript>();   
                    obstacleScript.setSpeed(speed);
                    obstacleScript.setKillTime(killTime);

                    //double spawn in god mode
                    if(Time.time > nextGodModeSpawn)
                    {
                        Scene scene = SceneManager.GetActiveScene();
                        if(scene.name == "Level4")
                        {
                            // A 0 adds a wall in the previous lane, and any other value adds one
                            // in the opposite lane, so a wall in lane 0 pairs with lane 3 or lane
                            // 2.
                            rand = Mathf.FloorToInt(Random.Range(0f, 2f));
                            if(rand == 0)
                            {
                                // The modulo by 4 wraps lane numbers on the basis of four spawn
                                // points.
                                wallSpawn = Instantiate(WallPrefab, spawnPoints[((i + 3) % 4)].transform.position, Quaternion.identity);
                                obstacleScript = wallSpawn.GetComponent<ObstacleScript>();   
                                obstacleScript.setSpeed(speed);
                                obstacleScript.setKillTime(killTime);
                            }
                            else
                            {
                                wallSpawn = Instantiate(WallPrefab, spawnPoints[((i + 2) % 4)].transform.position, Quaternion.identity);
                                obstacleScript = wallSpawn.GetComponent<ObstacleScript>();   
                                obstacleScript.setSpeed(speed);
                                obstacleScript.setKillTime(killTime);
                            }
                        }
                        
                        nextGodModeSpawn = Time.time + godModeSpawnDelay;
                    }
                }
            }
            // Measured from the current time, using the interval that was just shortened above.
            nextWaveTime = Time.time + timeBetweenWaves;
        }

        // The wall lane is usually already set this frame, because the first wave and the first
        // pickup are both due at 2 seconds and the wave block runs first.
        if(Time.time >= nextPickupTime)
        {
            //Green Pickup Spawn
            pickupIndex = Mathf.FloorToInt(Random.Range(.01f, 3.99f));
            // If Time to spawn light pickup
            if(Time.time >= nextLightPickupTime)
            {
                Scene scene = SceneManager.GetActiveScene();
                // Only Level3 and Level4 spawn light pickups. Elsewhere the green pickup is used
                // and nextLightPickupTime stays expired, so this branch is taken on every later
                // pickup.
                if(scene.name == "Level4" || SceneManager.GetActiveScene().name == "Level3")
                {
                    for (int i = 0; i < spawnPoints.Length; i++)
                    {
                        // When the pickup lane matches the wall lane, the pickup moves up one lane
                        // and 3 wraps to 0, so a pickup and that wall never share a spawn point.
                        if(i == pickupIndex && i != index)
                        {
                            pickupSpawn = Instantiate(lightPickupPrefab, spawnPoints[i].transform.position, Quaternion.identity);
                            obstacleScript = pickupSpawn.GetComponent<ObstacleScript>();   
                            obstacleScript.setSpeed(speed);
                            obstacleScript.setKillTime(killTime);
                        }
                        else if(i == pickupIndex && i == index)
                        {
                            pickupSpawn = Instantiate(lightPickupPrefab, spawnPoints[((i + 1) % 4)].transform.position, Quaternion.identity);
                            obstacleScript = pickupSpawn.GetComponent<ObstacleScript>();   
                            obstacleScript.setSpeed(speed);
                            obstacleScript.setKillTime(killTime);
                        }
                    }
                    // Reset only here, so the light timer runs only in the two levels that use it.
                    nextLightPickupTime = Time.time + lightPickupSpawnRate;
                }
                //if not in level 3 or 4
                else
                {
                    for (int i = 0; i < spawnPoints.Length; i++)
                    {
                        if(i == pickupIndex && i != index)
                        {
                            pickupSpawn = Instantiate(PickupPrefab, spawnPoints[i].transform.position, Quaternion.identity);
                            obstacleScript = pickupSpawn.GetComponent<ObstacleScript>();   
                            obstacleScript.setSpeed(speed);
                            obstacleScript.setKillTime(killTime);
                        }
                        else if(i == pickupIndex && i == index)
                        {
                            pickupSpawn = Instantiate(PickupPrefab, spawnPoints[((i + 1) % 4)].transform.position, Quaternion.identity);
                            obstacleScript = pickupSpawn.GetComponent<ObstacleScript>();   
                            obstacleScript.setSpeed(speed);
                            obstacleScript.setKillTime(killTime);
                        }
                    }
                }
            }
            //if not time for light pickup
            else
            {
                for (int i = 0; i < spawnPoints.Length; i++)
                {
                    if(i == pickupIndex && i != index)
                    {
                        pickupSpawn = Instantiate(PickupPrefab, spawnPoints[i].transform.position, Quaternion.identity);
                        obstacleScript = pickupSpawn.GetComponent<ObstacleScript>();   
                        obstacleScript.setSpeed(speed);
                        obstacleScript.setKillTime(killTime);
                    }
                    else if(i == pickupIndex && i == index)
                    {
                        pickupSpawn = Instantiate(PickupPrefab, spawnPoints[((i + 1) % 4)].transform.position, Quaternion.identity);
                        obstacleScript = pickupSpawn.GetComponent<ObstacleScript>();   
                        obstacleScript.setSpeed(speed);
                        obstacleScript.setKillTime(killTime);
                    }
                }
            }
            
            // Set after both kinds of pickup, so a light pickup takes the place of a green one
            // rather than adding to it.
            nextPickupTime = Time.time + pickupSpawnRate;
        }
    }
}
