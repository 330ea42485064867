/*
 * Runs the weapon selection screen. Start loads the saved level and weapon from SaveLoad.control
 * and ticks the toggle whose ID matches. Each weapon handler then passes its level requirement, ID
 * and stats line to CheckLevel, which accepts or refuses the choice. MenuGlowne saves and moves to
 * the in-game menu only once a weapon has been accepted during this visit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

 
public class WeponSelectMenu : MonoBehaviour {

    /// <summary>
    /// Static, so the chosen ID can still be read after leaving this scene. IDs 1 to 20 must match
    /// those used in CheckButtons.
    /// </summary>
    public static int WeponID;

    int level;

    public GameObject GlockB;
    public GameObject DubeltowkaB;
    public GameObject DesertEagleB;
    public GameObject MosbergB;
    public GameObject Mac10B;
    public GameObject BenelliB;
    public GameObject Mp5B;
    public GameObject UMP45B;
    public GameObject KrissVectorB;
    public GameObject MP90B;
    public GameObject Ak47B;
    public GameObject M4B;
    public GameObject ThomsonB;
    public GameObject SaigaB;
    public GameObject ScarB;
    public GameObject G36B;
    public GameObject GranatnikB;
    public GameObject AA12B;
    public GameObject GranatnikX6B;
    public GameObject M60B;

    public Text Level;
    public Text Stats;

    /// <summary>
    /// Starts false on each visit. Even with a saved weapon already ticked, the player must pick
    /// one before MenuGlowne lets them leave.
    /// </summary>
    private bool WeponChosen;

    /// <summary>
    /// The bool argument is not read, so the call behaves the same as the parameterless handlers.
    /// </summary>
    public void Glock(bool toggle)
    {
        CheckLevel(0, 1, "DMG: 20  CLP: 10  SPD: MEDIUM");
        
    }

    public void Dubeltowka()
    {
        // Level requirements do not rise with ID: ID 2 here needs level 5, while ID 3 needs only
        // level 2.
        CheckLevel(5, 2, "DMG: 90  CLP: 2  SPD: FAST");
        
    }

    public void DesertEagle()
    {
        CheckLevel(2, 3, "DMG: 30  CLP: 9  SPD: MEDIUM");
        
    }

    public void Mosberg()
    {
        CheckLevel(10, 4, "DMG: 90  CLP: 8  SPD: SLOW");
       
    }

    public void Mac10()
    {
        CheckLevel(15, 5, "DMG: 13  CLP: 30  SPD: FAST");
        
    }

    public void Benelli()
    {
        CheckLevel(30, 6, "DMG: 90  CLP: 8  SPD: FAST");
        
    }

    public void MP5()
    {
        CheckLevel(20, 7, "DMG: 15  CLP: 30  SPD: FAST");
      
    }

    public void UMP45()
    {
        CheckLevel(35, 8, "DMG: 20  CLP: 30  SPD: FAST");
       
    }

    public void KrissVector()
    {
        CheckLevel(45, 9, "DMG: 25  CLP: 30  SPD: FAST");
        
    }

    public void MP90()
    {
        CheckLevel(25, 10, "DMG: 20  CLP: 50  SPD: FAST");
        
    }

    public void Ak47()
    {
        CheckLevel(55, 11, "DMG: 30  CLP: 30  SPD: FAST");
        
    }

    public void M4()
    {
        CheckLevel(60, 12, "DMG: 35  CLP: 30  SPD: FAST");
       
    }

    public void Thomson()
    {
        CheckLevel(65, 13, "DMG: 30  CLP: 75  SPD: FAST");
        
    }

    public void Saiga12()
    {
        CheckLevel(50, 14, "DMG: 90  CLP: 10  SPD: FAST");
        
    }

    public void Scar()
    {
        CheckLevel(70, 15, "DMG: 50  CLP: 20  SPD: FAST");
       
    }

    public void G36()
    {
        CheckLevel(75, 16, "DMG: 40  CLP: 50  SPD: FAST");
       
    }

    public void Granatnik()
    {
        CheckLevel(40, 17, "DMG: 150  CLP: 1  SPD: SLOW");
        
    }

    public void AA12()
    {
        CheckLevel(80, 18, "DMG: 90  CLP: 20  SPD: FAST");
        
    }

    public void GranatnikX6()
    {
        CheckLevel(90, 19, "DMG: 150  CLP: 6  SPD: FAST");
        
    }

    public void M60()
    {
        CheckLevel(85, 20, "DMG: 60  CLP: 100  SPD: FAST");
       
    }

    public void MenuGlowne()
    {
        // The save runs before the WeponChosen check, so it happens even when leaving is refused.
        SaveLoad.control.SaveWeapon();
        if(WeponChosen)
        SceneManager.LoadScene("IsoShooterInGameMenu");
        else
        {
            Stats.color = Color.black;
            Stats.text = "SELECT WEAPON";
        }
    }
    
    void CheckButt(int Id, GameObject butt)
    {
        if(WeponID == Id)
        {
            butt.GetComponent<Toggle>().isOn = true;
        }

        else
        {
            butt.GetComponent<Toggle>().isOn = false;
        }
    }

    void CheckLevel(int Lev, int ID, string stats)
    {
        // Example: at level 12, Mosberg (needs 10) sets ID 4. Picking Mac10 (needs 15) next shows
        // REQUIRES LEVEL 15 and clears WeponChosen, while WeponID stays 4.
        if(level >= Lev)
        {
            WeponID = ID;
            Stats.color = Color.black;
            Stats.text = stats;
            WeponChosen = true;
        }
        else
        {
            Stats.color = Color.red;
            Stats.text = "REQUIRES LEVEL " + Lev;
            WeponChosen = false;
        }
    }

    /// <summary>
    /// Called only from Start, so the toggles show the saved weapon. Later picks through CheckLevel
    /// do not change any toggle state.
    /// </summary>
    void CheckButtons()
    {
        CheckButt(1, GlockB);
        CheckButt(2, DubeltowkaB);
        CheckButt(3, DesertEagleB);
        CheckButt(4, MosbergB);
        CheckButt(5, Mac10B);
        CheckButt(6, BenelliB);
        CheckButt(7, Mp5B);
        CheckButt(8, UMP45B);
        CheckButt(9, KrissVectorB);
        CheckButt(10, MP90B);
        CheckButt(11, Ak47B);
        CheckButt(12, M4B);
        CheckButt(13, ThomsonB);
        CheckButt(14, SaigaB);
        CheckButt(15, ScarB);
        CheckButt(16, G36B);
        CheckButt(17, GranatnikB);
        CheckButt(18, AA12B);
        CheckButt(19, GranatnikX6B);
        CheckButt(20, M60B);
    }

	// Use this for initialization
	void Start () {
        SaveLoad.control.Load();
        level = SaveLoad.control.savedLevel;
        WeponID = SaveLoad.control.savedWeaponID;
        CheckButtons();
    }
	
	// Update is called once per frame
	void Update () {
        // Rebuilt every frame, so changes to level or ID show at once.
        Level.text = "Level: " + level + "ID " + WeponID;
	}
}
