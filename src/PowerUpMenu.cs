/*
 * Runs the power-up choice screen: each button handler stores a code from 1 to 8 in the static
 * powerUPID and writes its description to Stats, with 8 meaning no power-up. The RewardedVideo
 * component on the same GameObject is asked to show an ad, and Update polls that component's flags
 * every frame. Once the ad ends, Update loads the IsoShooter scene, keeping the choice when a
 * reward was flagged and falling back to 8 otherwise. Update also keeps the Continue and Watch
 * buttons in step with the current choice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PowerUpMenu : MonoBehaviour {

    public Text Stats;
    public Text Stats2;
    public Text debug;
    public GameObject WatchButton;
    public GameObject ContinueButton;

    /// <summary>
    /// Static, so the chosen code can still be read after the IsoShooter scene replaces this menu.
    /// </summary>
    public static int powerUPID;
    public GameObject Menu;
    public GameObject Loading;
    /// <summary>
    /// Makes sure the green message is written only once after the ad loads. Without it, Update
    /// would overwrite every later selection text on each frame.
    /// </summary>
    private bool Loaded;

    public void damage()
    {
        powerUPID = 1;
        Stats.color = Color.black;
        Stats.text = "DOUBLE DAMAGE";
    }

    public void energy()
    {
        Stats.color = Color.black;
        powerUPID = 2;
        Stats.text = "FASTER ENERGY REGENERATION";
    }

    public void energyLev()
    {
        Stats.color = Color.black;
        powerUPID = 3;
        Stats.text = "200% ENERGY LEVEL";
    }

    public void regen()
    {
        Stats.color = Color.black;
        powerUPID = 4;
        Stats.text = "DOUBLE MEDKITS HEALTH ";
    }

    public void shield()
    {
        Stats.color = Color.black;
        powerUPID = 5;

        Stats.text = "DAMAGE -50%";
    }

    public void XPboost()
    {
        Stats.color = Color.black;
        powerUPID = 6;
        Stats.text = "XP +25%";
    }

    public void Search()
    {
        Stats.color = Color.black;
        powerUPID = 7;
        Stats.text = "MEDKITS MORE OFTEN";
    }

    public void Continue()
    {
        Stats.color = Color.black;
        powerUPID = 8;
        Stats.text = "CONTINUE WITHOUT POWERUP";
    }
    
    public void StartGame()
    {

        // The ad is shown only once the load flag is set. The reward is picked up later by Update,
        // not here.
        if(gameObject.GetComponent<RewardedVideo>().reklamaZaladowana)
        {
            gameObject.GetComponent<RewardedVideo>().ShowVideoAd();
        }
        else
        {
            Stats.color = Color.red;
            Stats.text = "VIDEO IS STILL LOADING";
        }

        // Checked after the load test, so a failed load replaces the loading message.
        if(gameObject.GetComponent<RewardedVideo>().brakReklam)
        {
            Stats.color = Color.red;
            Stats.text = "NO VIDEOS AVAILABLE";
        }
    }

    public void StartGameWithoutPU()
    {
        
        Menu.SetActive(false);
       
        Loading.SetActive(true);
        SceneManager.LoadScene("IsoShooter");
    }

    void buttonCheck()
    {
        // Continue can be pressed only with code 8, and Watch only with any other code, so exactly
        // one of the two is active at a time.
        if(powerUPID == 8)
        {
            ContinueButton.GetComponent<Button>().interactable = true;
        }
        else
        {
            ContinueButton.GetComponent<Button>().interactable = false;
        }

        if(powerUPID != 8)
        {
            WatchButton.GetComponent<Button>().interactable = true;
        }
        else
        {
            WatchButton.GetComponent<Button>().interactable = false;
        }
    }

	// Use this for initialization
	void Start () {
        // Each visit starts with no power-up chosen, which leaves Continue enabled and Watch
        // disabled.
        powerUPID = 8;
        if (!gameObject.GetComponent<RewardedVideo>().reklamaZaladowana)
        {
            Stats.color = Color.red;
            Stats.text = "VIDEO IS STILL LOADING";
        }

        if(gameObject.GetComponent<RewardedVideo>().brakReklam)
        {
            Stats.color = Color.red;
            Stats.text = "NO VIDEOS AVAILABLE";
        }
	}
	
	// Update is called once per frame
	void Update () {
        buttonCheck();
        debug.text = powerUPID.ToString();
        // A reward wins over a close: the else branch, which resets the choice to 8, runs only
        // when no reward has been flagged.
        if (gameObject.GetComponent<RewardedVideo>().reklamaWyswietlona)
        {
            
            Menu.SetActive(false);
            Loading.SetActive(true);
            SceneManager.LoadScene("IsoShooter");
        }
        else if (gameObject.GetComponent<RewardedVideo>().reklamaZamknieta)
        {
            Menu.SetActive(false);
            Loading.SetActive(true);
            SceneManager.LoadScene("IsoShooter");
            powerUPID = 8;
            
        }

        if(gameObject.GetComponent<RewardedVideo>().reklamaZaladowana && !Loaded)
        {
            Stats.color = Color.green;
            Stats.text = "VIDEO IS AVAILABLE";
            Loaded = true;
        }
        
	}
}
