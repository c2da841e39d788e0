/*
 * Removes its own GameObject when DestroySelf is called from elsewhere.
 */
using UnityEngine;

public class IceAnimation : MonoBehaviour {
	public void DestroySelf () {
        Destroy(this.gameObject);
	}
	
}
