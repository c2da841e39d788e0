/*
 * Creates the ship saved under CurrentShip at the world origin when the scene starts, so that
 * index must lie within SpaceShips.
 */
using UnityEngine;

public class ShipSpawner : MonoBehaviour {
    public GameObject[] SpaceShips;
    private GameObject spawnedShip;
	// Use this for initialization
	void Start () {

        spawnedShip = Instantiate(SpaceShips[PlayerPrefs.GetInt("CurrentShip")]);
        spawnedShip.transform.position = new Vector3 (0,0,0);
	}
	
	void Update () {
		
	}
}
