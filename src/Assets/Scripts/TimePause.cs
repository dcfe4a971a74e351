/*
 * Controls the pause menu. P toggles between Pause and Resume, which show or hide pauseMenuUI, set
 * Time.timeScale to 0 or 1 and keep GameIsPaused in step. Restart and Exit also reset both before
 * loading a scene, so the next scene does not start frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TimePause : MonoBehaviour
{
    /// <summary>
    /// The flag is static, so it is shared by every TimePause and survives scene loads, which is
    /// why each path that loads a scene resets it.
    /// </summary>
    public static bool GameIsPaused = false;
    public GameObject pauseMenuUI;
    public GameObject settings;

    public void Update() {
        if (Input.GetKeyDown(KeyCode.P)) {
            if (GameIsPaused){
                Resume();
            }
            else {
                Pause();
            }
        }
    }
    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
        Debug.Log("Resume");
    }

    public void Restart()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Debug.Log("Restart");
    }
    public void Pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    public void settingsPause()
    {
        pauseMenuUI.SetActive(false);
        settings.SetActive(true);
        Debug.Log("settingsPause");
    }

    public void backSettingsPause()
    {
        pauseMenuUI.SetActive(true);
        settings.SetActive(false);
    }

    public void Exit()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
        // The tutorial scene returns to MainMenu; every other scene returns to Level_selector.
        if (SceneManager.GetActiveScene().name=="TUTO_LEGS") {
            SceneManager.LoadScene("MainMenu");
            Debug.Log("Exit Tuto --> MainMenu");
        }
        else {
            SceneManager.LoadScene("Level_selector");
            Debug.Log("Exit Level --> Level Selector");
        }
    }

}
