using UnityEngine;

public class ExplosionController : MonoBehaviour {
    private float time;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
        // The explosion object removes itself 1.7 seconds after it appears.
        if (time >= 1.7f)
            Destroy(this.gameObject);
	}
}
