/*
 * Holds the main menu button handlers. NewGame clears progress by writing 0 under every build
 * scene's file name and under the four upgrade keys, then loads Intro. The other handlers load
 * Level_selector or Credits, or quit the application.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour
{
    public void NewGame() {
        int n = SceneManager.sceneCountInBuildSettings;
        for (int i = 0; i < n; i++){
            var fileName = Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(i));
            PlayerPrefs.SetInt(fileName, 0);
        }
        PlayerPrefs.SetInt("jetPack", 0);
        PlayerPrefs.SetInt("arms", 0);
        PlayerPrefs.SetInt("head", 0);
        PlayerPrefs.SetInt("armor", 0);
        SceneManager.LoadScene("Intro");
        Debug.Log("New Game !");
    }
    public void Continue() {
        SceneManager.LoadScene("Level_selector");
        Debug.Log("Continue");
    }
    public void Credits() {
        SceneManager.LoadScene("Credits");
        Debug.Log("Credits");
    }
    public void Quit() {
        Debug.Log("Quit !");
        Application.Quit();
    }
}
