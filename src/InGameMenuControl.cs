/*
 * Runs the menu scene: it shows a banner ad and loads the saved level and audio options, applying
 * defaults on first run. Each navigation button destroys the banner before loading another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
//GOOGLE
using GoogleMobileAds.Api;

public class InGameMenuControl : MonoBehaviour {

    public Text DzienCounterText;
    public Text Level;
    private int level;     

    void Start()
    {
        RequestBanner();
        
        SaveLoad.control.Load();

        level = SaveLoad.control.savedLevel;

        Opcje.musicVolume = SaveLoad.control.savedMusic;
        Opcje.soundVolume = SaveLoad.control.savedSounds;

        // On first run, volumes are set to 0.5 and quality to 4, and the flag is saved so these
        // defaults apply only once.
        if (SaveLoad.control.optionSave==false)
        {
            Opcje.musicVolume = 0.5f;
            Opcje.soundVolume = 0.5f;
            Opcje.quality = 4;
            SaveLoad.control.optionSave = true;
            SaveLoad.control.SaveOptions();
        }
    }

    // GOOGLE
    string adUnitId;
    BannerView bannerView;

    private void RequestBanner()
    {
        adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        AdSize adSize = new AdSize(640, 100);
        bannerView = new BannerView(adUnitId, adSize , AdPosition.BottomLeft);

        AdRequest adRequest = new AdRequest.Builder().Build();

        bannerView.LoadAd(adRequest);
    }

    public void NextLevel()
    {
        // The banner is not a scene object, so it is destroyed before the scene changes.
        bannerView.Destroy();
        SceneManager.LoadScene("PowerUps");
    }

    public void OpcjeMenu()
    {
        bannerView.Destroy();
        SceneManager.LoadScene("Opcje");
    }

    public void weponSelect()
    {
        bannerView.Destroy();
        SceneManager.LoadScene("WyborBroni");
    }

    public void WyjscieZGry()
    {
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
        // Rewrites the label every frame from the level loaded in Start.
        Level.text = "Level: " + level;
    }
}
