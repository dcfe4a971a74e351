/*
 * Moves a platform back and forth by fixed steps each frame and carries the player by parenting.
 * Start records the platform's starting x and y. Update finds the player with an enabled
 * BoxCollider2D and bounces the platform between its start and the start plus horizontalDistance
 * and verticalDistance. It can also spin the platform about x. It parents the player to the
 * platform on contact and unparents the player while Space is held.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{

    public GameObject platform;
    public GameObject player;
    public BoxCollider2D playerCollider;
    public BoxCollider2D platformCollider;
    private GameObject[] players;
    public float horizontalDistance;
    public bool isMovingHorizontally = true;
    private float initXPos;
    public float verticalDistance;
    public bool isMovingVertically = true;
    private float initYPos;
    public bool isRotating = true;
    public float verticalSpeed = 0.2f;
    public float horizontalSpeed = 0.2f;
    public float rotationSpeed = 0.2f;
    public bool rotatingSide = true;
    /// <summary>
    /// goRight starts at 0, and the strict comparison leaves it at 0 at the starting x, so a
    /// horizontal platform first steps left before turning right. The vertical check uses &lt;=, so
    /// a vertical platform rises from the first frame.
    /// </summary>
    private int goRight;
    private int goUp;
    void Start()
    {
        // PLATFORM
        initXPos = platform.transform.position.x;
        initYPos = platform.transform.position.y;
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

    // Update is called once per frame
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
        if (isMovingHorizontally){
            if (platform.transform.position.x<initXPos){
                goRight = 1;
            }
            if (platform.transform.position.x>initXPos+horizontalDistance){
                goRight = 0;
            }
            if (goRight == 1) {
                // Steps are per frame and not scaled by Time.deltaTime. For example,
                // horizontalSpeed 0.2 at 60 frames per second covers 12 units a second, and the
                // platform can pass the end by up to one step before turning.
                platform.transform.position = new Vector3(platform.transform.position.x + horizontalSpeed, platform.transform.position.y, platform.transform.position.z);
            }
            if (goRight == 0) {
                platform.transform.position = new Vector3(platform.transform.position.x - horizontalSpeed, platform.transform.position.y, platform.transform.position.z);
            }
        }
        if (isMovingVertically) {
            if (platform.transform.position.y <= initYPos) {
                goUp = 1;
            }
            if (platform.transform.position.y >= initYPos+verticalDistance) {
                goUp = 0;
            }
            if (goUp == 1) {
                platform.transform.position = new Vector3(platform.transform.position.x, platform.transform.position.y + verticalSpeed, platform.transform.position.z);
            }
            if (goUp == 0) {
                platform.transform.position = new Vector3(platform.transform.position.x, platform.transform.position.y - verticalSpeed, platform.transform.position.z);
            }
        }
        if (isRotating) {
            if (rotatingSide) {
                // Each frame it rotates by 5 times rotationSpeed degrees about x, for example 1
                // degree with the default 0.2.
                platform.transform.Rotate(5*rotationSpeed, 0, 0);
            }
            else {
                platform.transform.Rotate(-5*rotationSpeed, 0, 0);
            }
        }
        if (playerCollider.IsTouching(platformCollider)) {
            // Parenting makes the player follow the platform. Holding Space clears the parent, so
            // a jump leaves the platform.
            player.transform.parent = platform.transform;
        }
        if (Input.GetKey(KeyCode.Space)) {
            player.transform.parent = null;
        }
    }
}
