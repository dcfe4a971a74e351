/*
 * Connects two sliders to AudioMixer parameters and saves their values. Start reapplies the saved
 * values, defaulting to 0, to the mixer and the sliders. Each setter writes volume times -80 to
 * the mixer, so 0 writes 0 and 1 writes -80, and saves the raw slider value.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
    public AudioMixer audioMixer;
    public Slider musicSlider;
    public Slider sfxSlider;
    // Start is called before the first frame update

    private void Start()
    {
        SetMusicVolume(PlayerPrefs.GetFloat("musicVolume", 0));
        SetSfxVolume(PlayerPrefs.GetFloat("sfxVolume", 0));
        musicSlider.value = PlayerPrefs.GetFloat("musicVolume", 0);
        sfxSlider.value = PlayerPrefs.GetFloat("sfxVolume", 0);
    }
    public void SetMusicVolume(float volume)
    {
        Debug.Log("Change Music Volume");
        audioMixer.SetFloat("musicVolume", volume * -80);
        PlayerPrefs.SetFloat("musicVolume", volume);
    }

    public void SetSfxVolume(float volume)
    {
        audioMixer.SetFloat("sfxVolume", volume * -80);
        PlayerPrefs.SetFloat("sfxVolume", volume);
    }
}
