/*
 * Ends a level with a sound and a scene change, and also holds button handlers that load named
 * scenes. Each frame it picks the first Player-tagged object whose BoxCollider2D is enabled. When
 * that collider touches cubeCollider, it plays the tada clip, sets playSound and disables
 * cubeCollider. Once the clip has stopped, it loads Level_selector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeLevel : MonoBehaviour
{
    public BoxCollider2D cubeCollider;
    public BoxCollider2D playerCollider;
    private GameObject[] players;
    private GameObject player;
    public AudioSource tada;
    private bool playSound;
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
        Debug.Log("Start");
    }

    void Update()
    {
        // The player is looked up again every frame because the live body can switch between
        // tagged objects. If no tagged object has an enabled collider, the previous player is
        // kept.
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
            tada.PlayOneShot(tada.clip);
            playSound = true; 
            // Disabling cubeCollider makes IsTouching false on later frames, so the clip is
            // started only once.
            cubeCollider.enabled = false;
        }
        if (!tada.isPlaying && playSound==true){
                SceneManager.LoadScene("Level_selector");
        }
    }

    public void ArmsLevel()
    {
        SceneManager.LoadScene("LEVEL_ARMS");
        Debug.Log("Scene Lelel Arms !");
    }

    public void ArmorLevel()
    {
        SceneManager.LoadScene("LEVEL_ARMOR");
        Debug.Log("Scene Level Armor !");
    }

    public void HeadLevel()
    {
        SceneManager.LoadScene("LEVEL_HEAD");
        Debug.Log("Scene Level Head !");
    }

    public void JetpackLevel()
    {
        SceneManager.LoadScene("LEVEL_DOUBLE_JUMP");
        Debug.Log("Scene Level Double Jump !");
    }

    public void Exit()
    {
        SceneManager.LoadScene("MainMenu");
        Debug.Log("Main Menu !");
    }
}
