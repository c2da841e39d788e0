using UnityEngine;

public class CoinSpawner : MonoBehaviour {
    public bool CoinExists;
    public AudioSource audioPrefab;
    private AudioSource thisAudio;
    public GameObject CoinPrefab;
	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		// Only one coin exists at a time; a new one spawns as soon as the flag is false.
		if (!CoinExists)
        {
            SpawnCoin();
        }

        // Removes the pickup sound object once its clip has finished.
        if (thisAudio != null)
            if (!thisAudio.isPlaying)
                Destroy(thisAudio.gameObject);
    }
    private void SpawnCoin()
    {
        // Viewport 0.1 to 0.9 keeps the coin a margin inside the screen; z=10 is the distance in
        // front of the camera.
        float viewX = Random.Range(0.1f, 0.9f);
        float viewY = Random.Range(0.1f, 0.9f);
        Vector3 newPos = Camera.main.ViewportToWorldPoint(new Vector3(viewX, viewY, 10f));
        Instantiate(CoinPrefab, newPos, Quaternion.identity);
        CoinExists = true;
    }
    public void PlaySound()
    {
        // An earlier pickup sound that still plays is removed once its clip has had time to end.
        if (thisAudio != null)
            Destroy(thisAudio.gameObject, thisAudio.clip.length);
        thisAudio = Instantiate(audioPrefab);
        
        thisAudio.transform.SetParent(this.transform);
        
        thisAudio.Play();
        
    }
    

    
}
