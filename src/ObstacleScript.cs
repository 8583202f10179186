using UnityEngine;

public class ObstacleScript : MonoBehaviour
{
    private float speed;
    private float killTime;

    // Start is called before the first frame update
    void Start()
    {
        // Uses killTime as set before the first frame; left at 0, the object leaves that same
        // frame.
        Destroy(gameObject, killTime);
    }

    // Update is called once per frame
    void Update()
    {
        //moves toward the player
        transform.position += Vector3.back * speed * Time.deltaTime;
    }

    public void setSpeed(float speed)
    {
        this.speed = speed;
    }

    public void setKillTime(float killTime)
    {
        this.killTime = killTime;
    }
}
