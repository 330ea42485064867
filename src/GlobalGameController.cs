/*
 * Holds the level's shared static state and updates it each frame. Start loads saved progress, and
 * each Update places one pickup at a random point, raises DifficultyMulti from the kill count,
 * turns enemy spawning on or off against EnemyLimit, and ends the level at fifteen crates. EnemyAI
 * and EnemySpawnerV2 read and write the statics EnemyIlosc, bodyCount, DifficultyMulti and
 * SpawnEnemies. Another pickup is placed only after ZasobSpawned is set back to false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GlobalGameController : MonoBehaviour {

    public int EnemyLimit;

    /// <summary>
    /// Live enemy count: the spawner adds 1 and each enemy death subtracts 1.
    /// </summary>
    public static int EnemyIlosc;

    public static bool spawnWave;
    public static bool SpawnEnemies;

    public GameObject MenuButton;
    public Text ileSkrzyn;

    public static int bodyCount;
    /// <summary>
    /// Percentage bonus used for enemy speed and spawn interval.
    /// </summary>
    public static int DifficultyMulti;
    public int ResourecePickerd;

    public Text DzienCounterText;
    public int iloscSkrzynek;

    public bool pauza;

    private float GameTime;
    public bool ZasobSpawned;

    public Transform SpawnPoint1;
    public Transform SpawnPoint2;
    public Transform SpawnPoint3;
    public Transform SpawnPoint4;
    public Transform SpawnPoint5;
    public Transform SpawnPoint6;
    public Transform SpawnPoint7;
    public Transform SpawnPoint8;
    public Transform SpawnPoint9;
    public Transform SpawnPoint10;
    public Transform SpawnPoint11;
    public Transform SpawnPoint12;
    public Transform SpawnPoint13;
    public Transform SpawnPoint14;
    public Transform SpawnPoint15;

    /// <summary>
    /// Index of the last pickup point, 0 before the first spawn.
    /// </summary>
    private int i;

    public GameObject ZasobyPref;

    private Vector3 Coor;

    public int [] levels;

    public GameObject MissionComplete;
    private float completeTime;
    public static bool missionComplete;

    void SpawnZasoby()
    {
        if (ZasobSpawned==false)
        {
            // Draws 1 to 15; if it equals the last point, this frame spawns nothing and the next
            // Update draws again, so no point is used twice in a row.
            int spawPoint = Random.Range(1, 16);

            if (i == spawPoint)
            {
                spawPoint = Random.Range(1, 16);
            }
            else
            {
                i = spawPoint;

                if (i == 1)
                {
                    Coor = SpawnPoint1.transform.position;
                }

                if (i == 2)
                {
                    Coor = SpawnPoint2.transform.position;
                }

                if (i == 3)
                {
                    Coor = SpawnPoint3.transform.position;
                }

                if (i == 4)
                {
                    Coor = SpawnPoint4.transform.position;
                }

                if (i == 5)
                {
                    Coor = SpawnPoint5.transform.position;
                }

                if (i == 6)
                {
                    Coor = SpawnPoint6.transform.position;
                }

                if (i == 7)
                {
                    Coor = SpawnPoint7.transform.position;
                }

                if (i == 8)
                {
                    Coor = SpawnPoint8.transform.position;
                }

                if (i == 9)
                {
                    Coor = SpawnPoint9.transform.position;
                }

                if (i == 10)
                {
                    Coor = SpawnPoint10.transform.position;
                }

                if (i == 11)
                {
                    Coor = SpawnPoint11.transform.position;
                }

                if (i == 12)
                {
                    Coor = SpawnPoint12.transform.position;
                }

                if (i == 13)
                {
                    Coor = SpawnPoint13.transform.position;
                }

                if (i == 14)
                {
                    Coor = SpawnPoint14.transform.position;
                }

                if (i == 15)
                {
                    Coor = SpawnPoint15.transform.position;
                }

                GameObject Instance = Instantiate(ZasobyPref, Coor, ZasobyPref.transform.rotation);
                Instance.SetActive(true);

                // Giving the copy the prefab's name drops the "(Clone)" suffix Unity adds.
                Instance.name = ZasobyPref.name;

                ZasobSpawned = true;
            }
        }
    }

    public void Pauza()
    {
        // Saves on every pause toggle; timeScale 0 also freezes every deltaTime-based timer in the
        // enemies and spawner.
        SaveLoad.control.Save();

        pauza = !pauza;

        if (pauza == true)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    void Difficulty()
    {
        // DifficultyMulti follows bodyCount until it passes 99, then it stops updating: 40 kills
        // give 40.
        if (DifficultyMulti <= 99)
        {
            DifficultyMulti = bodyCount;
        }

        DzienCounterText.text = "Wave " + DifficultyMulti + "/PWID" + PowerUpMenu.powerUPID;

        ileSkrzyn.text = " " + iloscSkrzynek + "/15";
    }

    void Skrzynki()
    {
        // Slows the game to 0.2 unless paused, then loads Koniec once completeTime reaches 1 scaled
        // second, about 5 real seconds.
        if (iloscSkrzynek>= 15)
        {
            missionComplete = true;
            if (pauza == false)
                Time.timeScale = 0.2f;
            MissionComplete.SetActive(true);

            if (completeTime >= 1)
            {
                Debug.Log("Komiec levelu");
                SceneManager.LoadScene("Koniec");
            }
            else
            {
                completeTime = completeTime + Time.deltaTime;
            }
        }
    }

        // Use this for initialization
        void Start () {
        MissionComplete.SetActive(false);
        missionComplete = false;

        // Statics keep their values across scene loads, so they are reset here for each new level.
        bodyCount = 0;
        DifficultyMulti = 0;

        // Load must come before the saved fields are copied into the static player and weapon
        // state.
        SaveLoad.control.Load();

        isoShooterController.level = SaveLoad.control.savedLevel;
        isoShooterController.XP = SaveLoad.control.savedXP;
        WeponSelectMenu.WeponID = SaveLoad.control.savedWeaponID;


        ZasobyPref.SetActive(false);
        EnemyIlosc = 0;

        // Replaces any Inspector values with ascending values from 0 to 99000.
        levels = new int[] {0, 1000, 1500, 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 11000, 12000, 13000, 14000, 15000, 16000, 17000, 18000, 19000, 20000, 21000, 22000, 23000, 24000, 25000, 26000, 27000, 28000, 29000, 30000, 31000, 32000, 33000, 34000, 35000, 36000, 37000, 38000, 39000, 40000, 41000, 42000, 43000, 44000, 45000, 46000, 47000, 48000, 49000, 50000, 51000, 52000, 53000, 54000, 55000, 56000, 57000, 58000, 59000, 60000, 61000, 62000, 63000, 64000, 65000, 66000, 67000, 68000, 69000, 70000, 71000, 72000, 73000, 74000, 75000, 76000, 77000, 78000, 79000, 80000, 81000, 82000, 83000, 84000, 85000, 86000, 87000, 88000, 89000, 90000, 91000, 92000, 93000, 94000, 95000, 96000, 97000, 98000, 99000 };
    }
	
	// Update is called once per frame
	void Update () {

        Skrzynki();

        if (pauza == true)
        {
            MenuButton.SetActive(true);
        }
        else
        {
            MenuButton.SetActive(false);
        }
		
        SpawnZasoby();

        Difficulty();


        // Spawning pauses at the limit and resumes as soon as a death drops the count below it.
        if (EnemyIlosc >= EnemyLimit)
        {
            SpawnEnemies = false;
        }
        else
        {
            SpawnEnemies = true;
        }
	}
}
