/*
 * Resets the saved progress keys at start when active is set; Delete forces the same reset and
 * PageUp adds 100 to 1099 coins.
 */
using UnityEngine;

public class SetPlayerPrefs : MonoBehaviour {
    public bool active;
	// Use this for initialization
	void Start () {
        if (active)
        {
            PlayerPrefs.SetInt("Ships", 0);
            PlayerPrefs.SetInt("NextShipPrice", 20);
            PlayerPrefs.SetInt("Coins", 0);
            PlayerPrefs.SetInt("High Score", 0);
            PlayerPrefs.SetInt("CurrentShip", 0);

        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Delete))
        {
            active = true;
            // Calls Start directly with active on, then turns it back off so the reset does not
            // repeat.
            Start();
            active = false;
        }
        if (Input.GetKeyUp(KeyCode.PageUp))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + Random.Range(100, 1100));
        }
    }
}
