/*
 * Keeps one music object alive across scene loads: the first instance stays, and any later one
 * destroys itself.
 */
using UnityEngine;
 
public class MusicPlayer : MonoBehaviour {
 
    private static MusicPlayer currentMusicPlayer;
    // Use this for initialization
    void Start () {

        if (currentMusicPlayer)
        {
            Destroy(gameObject);
        } else
        {
            currentMusicPlayer = this;
        }

        DontDestroyOnLoad(this);
	}
	
}
