/*
 * Options screen that keeps the quality toggles and volume sliders in sync with static settings
 * that other scripts read. Start loads the saved values into the statics and the controls. Update
 * copies the sliders back into the statics and reapplies quality every frame, while saving happens
 * in the quality buttons and DoMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Opcje : MonoBehaviour
{

    public static int quality;
    public GameObject lowButt;
    public GameObject highButt;

    public static float musicVolume;
    public static float soundVolume;
    public Slider music;
    public Slider sounds;

    void CheckButt(int Id, GameObject butt)
    {
        // Only quality 0 or 4 turns one of the two toggles on; any other value leaves both off.
        if (quality == Id)
        {
            butt.GetComponent<Toggle>().isOn = true;
        }
        else
        {
            butt.GetComponent<Toggle>().isOn = false;
        }
    }

    public void DoMenu()
    {
        SceneManager.LoadScene("IsoShooterInGameMenu");

        // LoadScene finishes in the next frame, so this save still runs.
        SaveLoad.control.SaveOptions();
    }

    public void ResetujGre()
    {
        SaveLoad.control.Clear();
    }

    public void LowQuality()
    {
        quality = 0;

        QualitySettings.SetQualityLevel(quality);

        SaveLoad.control.SaveOptions();
    }

    public void HighQuality()
    {
        quality = 4;

        QualitySettings.SetQualityLevel(quality);

        SaveLoad.control.SaveOptions();
    }

    // Use this for initialization
    void Start()
    {
        SaveLoad.control.Load();

        quality = SaveLoad.control.savedQualitySettings;

        musicVolume = SaveLoad.control.savedMusic;
        soundVolume = SaveLoad.control.savedSounds;

        CheckButt(0, lowButt);
        CheckButt(4, highButt);

        music.value = musicVolume;
        sounds.value = soundVolume;
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplying quality every frame keeps any change to the static value in effect.
        QualitySettings.SetQualityLevel(quality);

        musicVolume = music.value;
        soundVolume = sounds.value;
    }
}
