using UnityEngine;

public class Particle : MonoBehaviour {
    public Vector2 velocity;
    public float lifeTime;
    private Vector3 currentPoz;
    private float myTime;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        myTime += Time.deltaTime;
        // The particle is destroyed after lifeTime, but this frame still moves it.
        if (myTime > lifeTime)
            Destroy(this.gameObject);
        currentPoz = this.transform.localPosition;
        // Moves in local space; its parent is a plain holder object.
        this.transform.localPosition = currentPoz + (Vector3)velocity * Time.deltaTime; 
	}
}
