/*
 * Switches between the main and settings panels by activating one GameObject and deactivating the
 * other.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject main;
    public GameObject settings;
    public void OptionsMenu()
    {
        main.SetActive(false);
        settings.SetActive(true);
    }

    public void MainMenu()
    {
        main.SetActive(true);
        settings.SetActive(false);
    }
}
