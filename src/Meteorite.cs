/*
 * A spinning meteor that lives for lifeSpan seconds; touching the player ends the run, and
 * entering a Destroyer trigger blows it up with a sound.
 */
using UnityEngine;

public class Meteorite : MonoBehaviour {
    private float time;
    public float lifeSpan;
    public float rotation;
    private float angle;
    public GameObject ExplosionPrefab;


    private void Update()
    {
        transform.rotation = Quaternion.EulerRotation(0, 0, angle);
        angle += rotation * Time.deltaTime;
        time += Time.deltaTime;
        // lifeSpan is set by MeteoriteSpawner at spawn, and time counts up from zero for each
        // meteor.
        if (time >= lifeSpan)
        {
            Destroy(this.gameObject);
        }
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        
        if(coll.gameObject.tag == "Player")
        {
            Instantiate(ExplosionPrefab, coll.gameObject.transform.position, Quaternion.identity);
            WinController win = FindObjectOfType<WinController>();
            // WinController shows the end screen once this flag is set.
            win.isFinihsed = true;
            Destroy(coll.gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        
        if (coll.gameObject.tag == "Destroyer")
        {
            // The death clip plays from the world origin, not from the meteor.
            AudioSource.PlayClipAtPoint(FindObjectOfType<WinController>().AudioDeathPrefab.clip, Vector3.zero);
            Instantiate(ExplosionPrefab, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
