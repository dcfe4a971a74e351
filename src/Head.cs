/*
 * Grants the head upgrade. Each frame it picks the first Player-tagged object with an enabled
 * BoxCollider2D. When that collider touches headCollider, it sets head on that player's Move,
 * which hides the child canvas and shows the head sprite, then deactivates the pickup.
 */
using UnityEngine;

public class Head : MonoBehaviour
{
    private BoxCollider2D playerCollider;
    public BoxCollider2D headCollider;
    public GameObject head;
    private GameObject[] players;
    private GameObject player;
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
        // Because the player is looked up first, the pickup goes to whichever body is live this
        // frame.
        if (playerCollider.IsTouching(headCollider)) {
            player.GetComponent<Move>().head = true;
            head.SetActive(false);
        }
    }
}
