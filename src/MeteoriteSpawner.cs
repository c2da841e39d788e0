/*
 * Launches a random meteor prefab from the spawner's position, aims it at the ship or the coin,
 * and every two seconds shortens the launch interval and drifts the speed limits. The first launch
 * waits time_till_Next, 5 seconds by default; after that each gap is TimeBetween plus 0.4 to 0.7
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MeteoriteSpawner : MonoBehaviour {
    public GameObject[] Meteorites;

    public float maxVelX;
    public float minVelX;

    public float maxVelY;
    public float minVelY;
    private GameObject meteorite;
    private Rigidbody2D rbmeteorite;
    public float MeteoriteTime;
    public float time;
    private float timeSinceSpawn;
    public float time_till_Next = 5f;
    private Vector2 vel;
    public float TimeBetween;
    [Range(-1,1)]
    public int multiplier;
    public bool XSpeed;
    public bool YSpeed;

    // Update is called once per frame
    void Update()
    {
        
        time += Time.deltaTime;
        timeSinceSpawn += Time.deltaTime;
        if(timeSinceSpawn >= time_till_Next)
        {
            timeSinceSpawn = 0;
           
            meteorite = Instantiate(Meteorites[Random.Range(0, Meteorites.Length)]);
            meteorite.transform.position = transform.position;
            rbmeteorite = meteorite.GetComponent<Rigidbody2D>();
            // Only minVelX and maxVelX set the speed, and a negative draw sends the meteor away
            // from its target. For example minVelX 1 and maxVelX 2 give a speed from -1 up to 4.
            float speed = Random.Range(-minVelX, maxVelX * 2);
            // The int overload excludes its upper bound, so this is 0 or 1, an even pick between
            // ship and coin.
            int targetOption = Random.Range(0, 2);
            // With its target gone (the ship destroyed, or the coin just picked up), the meteor
            // heads for the origin.
            Vector3 positionToGo = Vector3.zero;
            SpaceShipController ship = FindObjectOfType<SpaceShipController>();
            Coin coin = FindObjectOfType<Coin>();
            if (targetOption == 0 && ship)
            {
                positionToGo = ship.transform.position;
            }
            if (targetOption == 1 && coin)
            {
                positionToGo = coin.transform.position;
            }
            Vector3 vec = positionToGo - this.gameObject.transform.position;
            float squaredX = vec.x * vec.x;
            float squaredY = vec.y * vec.y;
            // Normalises the offset so speed alone sets how fast it flies; if the target sits exactly
            // on the spawner this divides by zero.
            float distance = Mathf.Sqrt(squaredX + squaredY);
            vec = new Vector3(vec.x / distance, vec.y / distance);
            vel.x = vec.x * speed;
            vel.y = vec.y * speed;
            meteorite.GetComponent<Meteorite>().lifeSpan = MeteoriteTime;
            rbmeteorite.velocity = vel;
            // Int range again: a whole spin rate from -2 to 2.
            meteorite.GetComponent<Meteorite>().rotation = Random.Range(-2, 3);
            time_till_Next = TimeBetween + Random.Range(0.4f, 0.7f);
            
           
            

        }
        // Every two seconds TimeBetween drops by 0.03 while it is above zero, and the speed limits
        // move by small steps whose sign comes from multiplier (-1, 0 or 1; zero leaves them
        // unchanged).
        if(time >= 2)
        {
            time = 0;
            if(TimeBetween > 0)
            {
                TimeBetween -= 0.03f;
            }
            if(XSpeed)
            {
                maxVelX += 0.05f * multiplier;
                minVelX += 0.04f * multiplier;
                maxVelY -= 0.05f * multiplier;
                minVelY += 0.05f * multiplier;
            } if(YSpeed)
            {
                maxVelY += 0.05f * multiplier;
                minVelY += 0.04f * multiplier;
                maxVelX -= 0.05f * multiplier;
                minVelX += 0.05f * multiplier;
            }

        }
	}
}
