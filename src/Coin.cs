/*
 * Scores a pickup when the player touches the coin: 20 points scaled by the score multiplier, one
 * more saved coin, a fresh coin from the spawner and a pickup sound.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    private CoinSpawner coinSpawner;
    private ScoreManager score;
    private void OnCollisionEnter2D(Collision2D coll)
    {

        if (coll.gameObject.tag == "Player")
        {
            score = FindObjectOfType<ScoreManager>();
            score.AddScore(20);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1);
            coinSpawner = FindObjectOfType<CoinSpawner>();
            coinSpawner.CoinExists = false;
            coinSpawner.PlaySound();
            Destroy(this.gameObject);


        }

    }
}
