/*
 * Records level completion and the current upgrades when the live player reaches the end trigger.
 * Each frame it selects the first Player-tagged object with an enabled BoxCollider2D. While that
 * collider touches cubeCollider, it writes 1 under the active scene's name and copies the four
 * flags of that player's Move into PlayerPrefs as 1 or 0. It then enables ChangeLevel on levelEnd,
 * which runs its own end check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveData : MonoBehaviour
{
    private Scene scene;
    private GameObject[] players;
    private GameObject player;
    public BoxCollider2D cubeCollider;
    public BoxCollider2D playerCollider;
    public GameObject levelEnd;
    // Start is called before the first frame update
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
        if (playerCollider.IsTouching(cubeCollider)){
            scene = SceneManager.GetActiveScene();
            // LoadLevelsData reads this scene-name key to colour the level button green.
            PlayerPrefs.SetInt(scene.name, 1);
            // The flags come from the body touching the trigger, so the saved values reflect
            // whichever body is live.
            Move playerMove = player.GetComponent<Move>();
            if (playerMove.jetPack) {
                PlayerPrefs.SetInt("jetPack", 1);
            }
            else {
                PlayerPrefs.SetInt("jetPack", 0);
            }
            bool arms = playerMove.arms;
            Debug.Log(arms);
            if (arms) {
                PlayerPrefs.SetInt("arms", 1);
            }
            else {
                PlayerPrefs.SetInt("arms", 0);
            }
            if (playerMove.head) {
                PlayerPrefs.SetInt("head", 1);
            }
            else {
                PlayerPrefs.SetInt("head", 0);
            }
            if (playerMove.armor) {
                PlayerPrefs.SetInt("armor", 1);
            }
            else {
                PlayerPrefs.SetInt("armor", 0);
            }
            levelEnd.GetComponent<ChangeLevel>().enabled = true;
        }
    }
}
