/*
 * Replaces `player` with `player_w_legs` at the same position when legsCollider touches any
 * collider on any layer, then deactivates the legs pickup.
 */
using UnityEngine;

public class Legs : MonoBehaviour
{
    public GameObject player;
    public GameObject player_w_legs;
    public BoxCollider2D legsCollider;
    public GameObject legs;
    private Vector3 playerPosition;

    // Update is called once per frame
    void Update()
    {
        if (Physics2D.IsTouchingLayers(legsCollider)) {
            playerPosition = player.transform.position;
            player.SetActive(false);
            player_w_legs.transform.position = playerPosition;
            player_w_legs.SetActive(true);
            legs.SetActive(false);
        }
    }
}
