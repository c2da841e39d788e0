/*
 * Adds one point per second of survival, scaled by a multiplier that grows by 0.125 every two
 * seconds while a ship exists, and raises every background's scroll speed on the same beat. It
 * also draws the score, coin and blast-ready labels.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class ScoreManager : MonoBehaviour {
    public float score;
    private float time;
    private SpaceShipController player;
    private float multiplier = 1f;
    private BackGroundMover[] backgrounds;
    // Use this for initialization
    void Start () {
        // Backgrounds are looked up once, so movers created later are not sped up.
        backgrounds = FindObjectsOfType<BackGroundMover>();
        
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        player = FindObjectOfType<SpaceShipController>();
        if(player != null)
        {
            time += Time.deltaTime;
            AddScore(Time.deltaTime);
            if(time >= 2)
            {
                multiplier += 0.125f;
                for(int i =0; i < backgrounds.Length;i++)
                {
                    backgrounds[i].speed += 0.1f;
                }
                time = 0;
            }
        }
	}
    void OnGUI()
    {
        if(player != null && player.canExplode)
            GUI.Label(new Rect(Screen.width * 0.02f, Screen.height*0.02f, 100, 100), "Explosion Ready (press Q)");
        GUI.Label(new Rect(Screen.width - 100, 15, 100, 50), "Coins: " + PlayerPrefs.GetInt("Coins"));
        GUI.Label(new Rect(50, Screen.height - 50, 100, 50), "Score: " + (int)score);
    }
    public void AddScore(float amount)
    {
        // After ten seconds the multiplier is 1.625, so a 20-point coin then adds 32.5.
        score += amount * multiplier;
    }
}
