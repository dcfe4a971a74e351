/*
 * Applies saved progress to the scene at startup. Start reads the jetPack, arms, head and armor
 * integers from PlayerPrefs. When arms is 1 it turns on the sprite, collider, Move, Animator and
 * child camera of Player_w_arms and turns them off on Player_without_arms; otherwise it does the
 * reverse, so only one body is live. Head and jetPack show or hide their sprites and set the
 * matching flag on both Move components. Armor only sets flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadData : MonoBehaviour
{
    private int jetPack;
    private int arms;
    private int head;
    private int armor;

    // Start is called before the first frame update
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so with nothing saved every upgrade
        // starts off.
        jetPack = PlayerPrefs.GetInt("jetPack");
        arms = PlayerPrefs.GetInt("arms");
        head = PlayerPrefs.GetInt("head");
        armor = PlayerPrefs.GetInt("armor");
        Debug.Log(arms);

        // Only the exact value 1 counts as unlocked; any other value takes the else branch.
        if (arms==1){
            // GameObject.Find only returns active objects, so both bodies stay active and the
            // switch is done by enabling and disabling their components.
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
            // The arms flag is set only on the armed body's Move; the armless Move keeps its own
            // value.
            GameObject.Find("Player_w_arms").GetComponent<Move>().arms = true;
        }
        else{
            GameObject.Find("Player_w_arms").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("Player_w_arms").GetComponent<BoxCollider2D>().enabled = false;
            GameObject.Find("Player_w_arms").GetComponent<Move>().enabled = false;
            GameObject.Find("Player_w_arms").GetComponent<Animator>().enabled = false;
            GameObject.Find("Player_w_arms").GetComponentInChildren<Camera>().enabled = false;
            GameObject.Find("Player_without_arms").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("Player_without_arms").GetComponent<BoxCollider2D>().enabled = true;
            GameObject.Find("Player_without_arms").GetComponent<Move>().enabled = true;
            GameObject.Find("Player_without_arms").GetComponent<Animator>().enabled = true;
            GameObject.Find("Player_without_arms").GetComponentInChildren<Camera>().enabled = true;
        }

        if (head==1){
            GameObject.Find("Head").GetComponent<SpriteRenderer>().enabled = true;
            // Both Move components get the flag, so the head state holds whichever body is
            // enabled.
            GameObject.Find("Player_w_arms").GetComponent<Move>().head = true;
            GameObject.Find("Player_without_arms").GetComponent<Move>().head = true;
        }
        else {
             GameObject.Find("Head").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("Player_w_arms").GetComponent<Move>().head = false;
            GameObject.Find("Player_without_arms").GetComponent<Move>().head = false;
        }
        // Armor has no sprite here; the comparison stores true only when the saved value is
        // exactly 1.
        GameObject.Find("Player_w_arms").GetComponent<Move>().armor = armor==1;
        GameObject.Find("Player_without_arms").GetComponent<Move>().armor = armor==1;
        if (jetPack==1) {
            GameObject.Find("JetPack").GetComponent<SpriteRenderer>().enabled = true; 
            GameObject.Find("Player_w_arms").GetComponent<Move>().jetPack = true;
            GameObject.Find("Player_without_arms").GetComponent<Move>().jetPack = true;  
        }
        else {
             GameObject.Find("JetPack").GetComponent<SpriteRenderer>().enabled = false;
             GameObject.Find("Player_w_arms").GetComponent<Move>().jetPack = false;
            GameObject.Find("Player_without_arms").GetComponent<Move>().jetPack = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
