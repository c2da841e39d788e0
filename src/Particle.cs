using UnityEngine;

public class Particle : MonoBehaviour {
    public Vector2 velocity;
    public float lifeTime;
    private Vector3 currentPosition;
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
        currentPosition = this.transform.localPosition;
        // Moves in local space; its parent is a plain holder object.
        this.transform.localPosition = currentPosition + (Vector3)velocity * Time.deltaTime; 
	}
}
