/*
 * Flies the player's ship from keyboard input and keeps it inside the camera view. A fuel-limited
 * boost also widens the trail particles, an optional ice blast runs on a cooldown, and the R key
 * blows the ship up and ends the run. Other scripts find the ship by this component and read
 * canExplode.
 */
using UnityEngine;


public class SpaceShipController : MonoBehaviour
{
    private Rigidbody2D rb2D;
    public float SpeedX;
    public float SpeedY;
    public GameObject ExplosionPrefab;

    public float MaxFuel;
    private float currentFuel;
    public float FuelRecharge;

    public Vector2 Acceleration;
    private ParticleSpawnerr[] particleSpawners;
    private bool canBoost;

    public bool canExplode = true;
    public float timeUntillExplode;
    public float currentExplodeTime;
    public GameObject IceExplosion;

    private float currentSpeedX;
    private float currentSpeedY;
    public Vector2 RangeParticle;
    public float ChanceParticle;
    public Vector2 ChangeParticleDirecttion;

    private float basicLifeTimeParticle;
    private Vector2 basicDirectionParticle;
    private Vector2 basicRangeParticle;
    // Use this for initialization
    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        currentFuel = MaxFuel;
        particleSpawners = this.GetComponentsInChildren<ParticleSpawnerr>();
        // A ship without an ice blast prefab never has the blast ready.
        if (!IceExplosion)
        {
            canExplode = false;
        }
        // Each pass overwrites the stored base values, so the last spawner found supplies the base
        // lifetime, direction and range applied to all of them.
        for (int i = 0; i < particleSpawners.Length; i++)
        {
            basicLifeTimeParticle = particleSpawners[i].LifeTime;
            basicDirectionParticle = particleSpawners[i].Direction;
            basicRangeParticle = particleSpawners[i].Range;
        }


    }

    // Update is called once per frame
    void Update()
    {
        // Cooldown: after a blast, currentExplodeTime counts down from timeUntillExplode, and the
        // blast is ready again at zero.
        if (!canExplode && IceExplosion)
        {
            currentExplodeTime -= Time.deltaTime;
            if (currentExplodeTime <= 0)
            {
                canExplode = true;
            }
        }
        if (IceExplosion)
        {
            if (Input.GetKey(KeyCode.Q) && canExplode)
            {
                Instantiate(IceExplosion, this.gameObject.transform.position, Quaternion.identity);
                currentExplodeTime = timeUntillExplode;
                canExplode = false;
            }
        }
        if (Input.GetKey(KeyCode.R))
        {
            Destroy(this.gameObject);
            // Destroy takes effect at the end of the frame, so the transform is still readable
            // here.
            Instantiate(ExplosionPrefab, this.gameObject.transform.position, Quaternion.identity);
            WinController win = FindObjectOfType<WinController>();
            win.isFinihsed = true;
        }
        // Boost needs Space and canBoost; once fuel reaches zero, canBoost turns off until fuel
        // recharges above 1.
        if (Input.GetKey(KeyCode.Space) && canBoost)
        {
            currentSpeedX = SpeedX + Acceleration.x;
            currentSpeedY = SpeedY + Acceleration.y;
            // Fuel is checked before it is drained, so it can end up one frame's deltaTime below
            // zero.
            if (currentFuel <= 0)
                canBoost = false;
            for (int i = 0; i < particleSpawners.Length; i++)
            {
                particleSpawners[i].Range = basicRangeParticle + RangeParticle;
                particleSpawners[i].LifeTime = basicLifeTimeParticle + ChanceParticle;
                particleSpawners[i].Direction = basicDirectionParticle + ChangeParticleDirecttion;
            }
            currentFuel -= Time.deltaTime;
        }
        else
        {
            currentSpeedX = SpeedX;
            currentSpeedY = SpeedY;
            if (currentFuel <= MaxFuel)
            {
                currentFuel += Time.deltaTime * FuelRecharge;
            }
            for (int i = 0; i < particleSpawners.Length; i++)
            {
                particleSpawners[i].Direction = basicDirectionParticle;
                particleSpawners[i].LifeTime = basicLifeTimeParticle;
                particleSpawners[i].Range = basicRangeParticle;
            }
            // canBoost starts false and turns on in the first frame without boost, since fuel
            // starts full. With MaxFuel 0.5, fuel never exceeds 1, so boost returns only once fuel
            // is back to 0.5.
            if (currentFuel > 1 || currentFuel >= MaxFuel)
            {
                canBoost = true;
            }
        }
       if (transform.rotation != Quaternion.identity)
        {
            transform.rotation = Quaternion.identity;
        }
        
        Vector2 vel = new Vector2();
        
        
        // W and S set vertical speed from currentSpeedX, and A and D set horizontal speed from
        // currentSpeedY; when both keys of a pair are held, S or D wins because it is checked
        // last.
        if (Input.GetKey(KeyCode.W))
        {
            vel.y = currentSpeedX;
        }
        if (Input.GetKey(KeyCode.S))
        {
            vel.y = -currentSpeedX;
        }
        if (Input.GetKey(KeyCode.A))
        {
            vel.x = -currentSpeedY;
        }
        if (Input.GetKey(KeyCode.D))
        {
            vel.x = currentSpeedY;
        }
        
        
        rb2D.velocity = vel;
        // Clamps the position to the 0..1 viewport box, which keeps the ship's pivot on screen.
        Vector3 clampedView = Camera.main.WorldToViewportPoint(transform.position);
        clampedView.x = Mathf.Clamp01(clampedView.x);
        clampedView.y = Mathf.Clamp01(clampedView.y);
        transform.position = Camera.main.ViewportToWorldPoint(clampedView);


    }
}
