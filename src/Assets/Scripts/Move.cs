/*
 * Drives one player body each frame from input. The horizontal axis sets x velocity and sprite
 * facing, and Space jumps. The jetPack, arms and head flags, set by pickups and saved progress,
 * add an air jump, climbing and the head sprite. Grounding and climbing use
 * Physics2D.IsTouchingLayers with its default mask, so contact with a collider on any layer
 * counts.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Rigidbody2D rigidBody2D;
    public float speed = 5f;
    public float jumpSpeed = 5f;
    public BoxCollider2D globalCollider;
    public BoxCollider2D horizontalCollider;
    public Animator animator;
    public SpriteRenderer jetPackSprite;
    public SpriteRenderer headSprite;
    private int doubleJump;
    public bool jetPack;
    public bool arms;
    public bool head;
    public bool armor;
    // Start is called before the first frame update
    void Start()
    {
        rigidBody2D = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        globalCollider = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        float horizontal = Input.GetAxis("Horizontal")*speed;
        // The y velocity is kept, so gravity and jumps continue while the horizontal axis
        // overrides x.
        rigidBody2D.velocity = new Vector2(horizontal, rigidBody2D.velocity.y);
        animator.SetFloat("Horizontal", Input.GetAxis("Horizontal"));
        if (Input.GetKeyDown(KeyCode.Space)) {
            if (jetPack) {
                // With the jetpack, a jump is allowed when grounded or while doubleJump is below
                // 1. On the ground, Space jumps and the next check resets the counter to 0. In the
                // air, the next press sees 0, jumps and sets the counter to 1. A third airborne
                // press is refused. The counter resets only on a grounded press.
                if (Physics2D.IsTouchingLayers(globalCollider) || doubleJump<1) {
                    doubleJump++;
                    rigidBody2D.AddForce(transform.up*jumpSpeed, ForceMode2D.Impulse);
                }
                if (Physics2D.IsTouchingLayers(globalCollider)) {
                    doubleJump = 0;
                }
            }
            else if (Physics2D.IsTouchingLayers(globalCollider)) {
                rigidBody2D.AddForce(transform.up*jumpSpeed, ForceMode2D.Impulse);
            }
            animator.SetBool("Jump", true);
        }
        else {
            animator.SetBool("Jump", false);
        }
        if (jetPack) {
            jetPackSprite.enabled = true;
        }
        else {
            jetPackSprite.enabled = false;
        }
        if (arms) {
            // Climbing needs horizontalCollider to be touching something; the Vertical axis then
            // replaces y velocity.
            if (Physics2D.IsTouchingLayers(horizontalCollider)) {
                float vertical = Input.GetAxis("Vertical")*speed;
                rigidBody2D.velocity = new Vector2(rigidBody2D.velocity.x, vertical);
                animator.SetBool("Climb", true);
            }
            else {
                animator.SetBool("Climb", false);
            }
        }
        if (head) {
            GetComponentInChildren<Canvas>().enabled = false;
            headSprite.enabled = true;
        }
        else {
            GetComponentInChildren<Canvas>().enabled = true;
            headSprite.enabled = false;
        }
        if (horizontal > 0f) {
            spriteRenderer.flipX = false;
            headSprite.flipX = false;
            jetPackSprite.flipX = false;
        }
        if (horizontal < 0f) {
            spriteRenderer.flipX = true;
            headSprite.flipX = true;
            jetPackSprite.flipX = true;
        }
    }
}
