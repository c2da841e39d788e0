/*
 * Emits TimesPerSecond particles from its own position, each with Direction plus a random jitter
 * within plus or minus Range per axis, plus LifeTime and Color, all parented to one empty holder
 * object.
 */
using UnityEngine;

public class ParticleSpawnerr : MonoBehaviour {
    public Color Color;
    public GameObject ParticlePrefab;
    public Vector2 Direction;
    public Vector2 Range;
    public int TimesPerSecond;
    public float LifeTime;


    private GameObject particleGameObject;
    private Particle particle;
    private float time;
    private SpriteRenderer renderer;
    private GameObject particleManager;
	// Use this for initialization
	void Start () {
        particleManager = new GameObject();

    }
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
		// Accumulates elapsed time and spends it in 1/TimesPerSecond steps: with 20 per second and
		// a 0.12 s frame, two particles spawn and 0.02 s carries over.
		while( time > 1f / TimesPerSecond)
        {
            time -= 1f / TimesPerSecond;
            SpawnParticle();
        }
	}
    private void SpawnParticle()
    {
        particleGameObject = Instantiate(ParticlePrefab);
        particle = particleGameObject.GetComponent<Particle>();
        particle.lifeTime = LifeTime;
        particle.velocity.x = Direction.x + Random.Range(-Range.x, Range.x);
        particle.velocity.y = Direction.y + Random.Range(-Range.y, Range.y);
        renderer = particleGameObject.GetComponent<SpriteRenderer>();
        renderer.color = Color;
        // Placed before parenting; SetParent keeps this world position.
        particleGameObject.transform.position = transform.position;
        particleGameObject.transform.SetParent(particleManager.transform);


    }
}
