/*
 * Swaps the `player` object for `player_w_arms` once the player's BoxCollider2D touches
 * armsCollider. On contact, each frame it moves `player_w_arms` to the player's position. It turns
 * on the sprite, collider, Move, Animator and child camera of Player_w_arms and turns them off on
 * Player_without_arms. It then deactivates `player`, sets the armed Move's arms flag and
 * deactivates the pickup.
 */
using UnityEngine;

public class Arms : MonoBehaviour
{
    public GameObject player;
    public GameObject player_w_arms;
    public BoxCollider2D armsCollider;
    public GameObject arms;
    private Vector3 playerPosition;

    // Update is called once per frame
    void Update()
    {
        if (player.GetComponent<BoxCollider2D>().IsTouching(armsCollider)) {
            // The position is read before `player` is deactivated, so the armed body appears where
            // the player stood.
            playerPosition = player.transform.position;
            player_w_arms.transform.position = playerPosition;
            GameObject.Find("Player_w_arms").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("Player_w_arms").GetComponent<BoxCollider2D>().enabled = true;
            GameObject.Find("Player_w_arms").GetComponent<Move>().enabled = true;
            GameObject.Find("Player_w_arms").GetComponent<Animator>().enabled = true;
            GameObject.Find("Player_w_arms").GetComponentInChildren<Camera>().enabled = true;
            GameObject.Find("Player_without_arms").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("Player_without_arms").GetComponent<BoxCollider2D>().enabled = false;
            GameObject.Find("Player_without_arms").GetComponent<Move>().enabled = false;
            GameObject.Find("Player_without_arms").GetComponent<Animator>().enabled = false;
            GameObject.Find("Player_without_arms").GetComponentInChildren<Camera>().enabled = false;
            player.SetActive(false);
            GameObject.Find("Player_w_arms").GetComponent<Move>().arms = true;
            arms.SetActive(false);
        }
    }
}
