using UnityEngine;

public class BackGroundMusic : MonoBehaviour {
    private AudioSource music;
	// Use this for initialization
	void Start () {
        music = GetComponent<AudioSource>();
        
        
    }
	
	// Update is called once per frame
	void Update () {

        // Restarts the clip whenever it stops, so the music loops even without the loop flag.
        if (music)
            if (!music.isPlaying)
                music.Play();
	}
}
