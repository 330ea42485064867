using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps progress and options in a file under persistentDataPath, so they outlive the program. One
/// copy lives across scene loads; a copy from a reloaded scene destroys itself.
/// </summary>
public class SaveLoad : MonoBehaviour {

    public static SaveLoad control;

    public int savedLevel, savedXP, savedWeaponID, savedQualitySettings;
    public float savedMusic, savedSounds;
    public bool optionSave;

    void Awake()
    {
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
        } else if (control != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// One value a line: level, XP, weapon, quality, music, sounds, optionSave. Nothing stored yet
    /// reads as zeros and false.
    /// </summary>
    string[] Read()
    {
        string file = Path.Combine(Application.persistentDataPath, "save.txt");
        return File.Exists(file) ? File.ReadAllLines(file) : new string[] { "0", "0", "0", "0", "0", "0", "False" };
    }

    void Write(string[] data)
    {
        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "save.txt"), data);
    }

    public void Save()
    {
        string[] data = Read();
        data[0] = isoShooterController.level.ToString();
        data[1] = isoShooterController.XP.ToString();
        Write(data);
    }

    public void SaveWeapon()
    {
        string[] data = Read();
        data[2] = WeponSelectMenu.WeponID.ToString();
        Write(data);
    }

    public void SaveOptions()
    {
        string[] data = Read();
        data[3] = Opcje.quality.ToString();
        data[4] = Opcje.musicVolume.ToString(CultureInfo.InvariantCulture);
        data[5] = Opcje.soundVolume.ToString(CultureInfo.InvariantCulture);
        data[6] = optionSave.ToString();
        Write(data);
    }

    public void Load()
    {
        string[] data = Read();
        savedLevel = int.Parse(data[0]);
        savedXP = int.Parse(data[1]);
        savedWeaponID = int.Parse(data[2]);
        savedQualitySettings = int.Parse(data[3]);
        savedMusic = float.Parse(data[4], CultureInfo.InvariantCulture);
        savedSounds = float.Parse(data[5], CultureInfo.InvariantCulture);
        optionSave = bool.Parse(data[6]);
    }

    /// <summary>
    /// Erases the level, XP and weapon and keeps the options.
    /// </summary>
    public void Clear()
    {
        string[] data = Read();
        data[0] = "0";
        data[1] = "0";
        data[2] = "0";
        Write(data);
    }
}
