/*
 * Shows the end screen once isFinihsed is set: it plays the death sound and saves a new high score
 * once, then offers a restart, buying the next ship with saved coins, and cycling the chosen ship.
 * Progress lives in PlayerPrefs under Coins, Ships, NextShipPrice, High Score and CurrentShip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class WinController : MonoBehaviour {
    public bool isFinihsed;
    private int highScore;
    public AudioSource AudioDeathPrefab;
    private AudioSource thisDeathAudio;

    private int currentScore;
    
    private string[] Names;

    private bool endHandled;
	void Start () {
        highScore = PlayerPrefs.GetInt("High Score");

        // used for ship option system

        Names = new string[4];
        Names[0] = "Ship 1";
        Names[1] = "Ship 2";

    }
	
	// Update is called once per frame
	void Update () {

		
	}
    public void EndGame()
    {
        
    }
    private void OnGUI()
    {
        if (isFinihsed)
        {
            // OnGUI can run several times per frame, so endHandled limits the sound and score
            // saving to a single pass.
            if (!endHandled)
            {
                thisDeathAudio = Instantiate(AudioDeathPrefab);

                
                currentScore = (int)FindObjectOfType<ScoreManager>().score;
                if (highScore < currentScore)
                {
                    PlayerPrefs.SetInt("High Score",currentScore);
                    highScore = currentScore;
                }
                endHandled = true;
            }
            
            GUI.Label(new Rect((Screen.width / 2) - 100, (Screen.height / 2) - 130, 200, 50), "        HIGHEST SCORE: " + highScore);
            GUI.Label(new Rect((Screen.width / 2) - 100, (Screen.height / 2) - 95, 200, 50), "        FINAL SCORE: " + currentScore);
            GUI.Label(new Rect((Screen.width / 2) - 50, (Screen.height / 2) - 75, 100, 50), "   YOU LOST");
            if (GUI.Button(new Rect((Screen.width / 2) - 100, (Screen.height / 2) - 50, 200, 100), "Restart"))
            {
                // Reloads the first scene in build order.
                SceneManager.LoadScene(0);
            }

            // Ships counts owned ships beyond the first, so buying stops once every entry of
            // SpaceShips is owned.
            if (PlayerPrefs.GetInt("Ships") < FindObjectOfType<ShipSpawner>().SpaceShips.Length - 1)
                if (GUI.Button(new Rect(Screen.width / 2 - 90, (Screen.height / 2) + 70, 180, 80), "Buy new ship (" + PlayerPrefs.GetInt("NextShipPrice") + " coins)"))
                {
                    if(PlayerPrefs.GetInt("Coins") >= PlayerPrefs.GetInt("NextShipPrice"))
                    {
                        PlayerPrefs.SetInt("Ships", PlayerPrefs.GetInt("Ships") + 1);
                        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - PlayerPrefs.GetInt("NextShipPrice"));
                        // Integer price steps: 20 becomes 20*3+25 = 85; then 85 is at least 84, so
                        // it becomes (85/2)*3+50 = 42*3+50 = 176.
                        if (PlayerPrefs.GetInt("NextShipPrice") < 84)
                        {
                            PlayerPrefs.SetInt("NextShipPrice", PlayerPrefs.GetInt("NextShipPrice") * 3 + 25);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("NextShipPrice", (PlayerPrefs.GetInt("NextShipPrice") / 2) * 3 + 50);
                        }
                    }
                        
                }
            if(GUI.Button(new Rect(Screen.width/2 - 90, Screen.height/2 + 160, 180, 40), "Change Ship"))
            {
                
                // Cycles CurrentShip through 0..Ships and wraps to 0, so with Ships at 1 it goes
                // 0, 1, 0. The choice takes effect when ShipSpawner next runs Start.
                PlayerPrefs.SetInt("CurrentShip", PlayerPrefs.GetInt("CurrentShip") + 1 <= PlayerPrefs.GetInt("Ships") ? PlayerPrefs.GetInt("CurrentShip") + 1 : 0);
            }
            string shipName = "Current Ship: " + PlayerPrefs.GetInt("CurrentShip");
            GUI.Label(new Rect((Screen.width / 2) - 50, Screen.height / 1.1f, 100, 200), shipName);

        }
    }
}
