/*
 * Grants the jetpack upgrade. Each frame it picks the first Player-tagged object with an enabled
 * BoxCollider2D. On contact with jetPackCollider, it sets jetPack on that player's Move, which
 * enables the air jump and the jetpack sprite, then deactivates the pickup.
 */
using UnityEngine;

public class JetPack : MonoBehaviour
{
    public BoxCollider2D playerCollider;
    public BoxCollider2D jetPackCollider;
    public GameObject jetPack;
    private GameObject[] players;
    public GameObject player;
    void Start()
    {
        players = GameObject.FindGameObjectsWithTag("Player");
        if (players.Length >= 1) {
            for (int i=0;i<players.Length;i++) {
                if (players[i].GetComponent<BoxCollider2D>().enabled) {
                    player = players[i];
                    break;
                }
            }
        }
        playerCollider = player.GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        players = GameObject.FindGameObjectsWithTag("Player");
        if (players.Length >= 1) {
            for (int i=0;i<players.Length;i++) {
                if (players[i].GetComponent<BoxCollider2D>().enabled) {
                    player = players[i];
                    break;
                }
            }
        }
        playerCollider = player.GetComponent<BoxCollider2D>();
        if (playerCollider.IsTouching(jetPackCollider)) {
            // Only the touching body's flag is set; the other body's Move keeps its value until
            // LoadData sets both.
            player.GetComponent<Move>().jetPack = true;
            jetPack.SetActive(false);
        }
    }
}
