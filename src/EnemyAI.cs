/*
 * Runs one enemy, frame by frame. Start reads the zombieN flags to pick a variant, shows that
 * child model and scales Health, zombieDamage and BaseSpeed to match. Each Update then rescales
 * speed from the global difficulty and refreshes the animator. While the enemy is alive, Update
 * also sets sound volume and pitch, plays an idle sound, chases Player and drains the static
 * player health within attack range. Once Health reaches zero, the enemy updates the shared kill
 * counters, grants XP, plays a death or gore effect and destroys itself five seconds later.
 * ZombieAnimation runs before zombieNav in Update, so the animator shows the Atak and ZombieStop
 * values from the previous frame.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {

    public GameObject Player;
    public GameObject ZombieExplosion;
    public GameObject FartBomb;
    public float Health;
    public float zombieDamage;
    public float playerDistance;
    public float podpuchaDistance;
    public float DetectionDistance;

    public float RespawnDistance;
    public float moveSpeed;
    public float BaseSpeed;

    public GameObject Zombie1;
    public GameObject Zombie2;
    public GameObject Zombie3;
    public GameObject Zombie4;
    public GameObject Zombie5;
    public GameObject Zombie6;
    public GameObject Zombie7;
    public GameObject Zombie8;
    public GameObject Zombie9;
    public GameObject Zombie10;

    public bool zombie1;
    public bool zombie2;
    public bool zombie3;
    public bool zombie4;
    public bool zombie5;
    public bool zombie6;
    public bool zombie7;
    public bool zombie8;
    public bool zombie9;
    public bool zombie10;

    public bool ExploderZombie;

    public AudioClip deathSound;
    public AudioClip deathSound2;
    public AudioClip deathSound3;
    public AudioClip splatter;
    public AudioClip talk;
    public AudioClip talk2;
    public AudioClip talk3;

    private float talkTime;
    /// <summary>
    /// Holds 1 to 10, taken from the last true zombieN flag in Start, and picks the sound set:
    /// types 1–3, 4–7 and 8–10 each have their own clips; if no flag is set it stays 0 and no
    /// type-specific clip plays.
    /// </summary>
    private int type;
    private float playerRewirDistance;
    private bool alive;
    private bool Stop;
    private float rewirDistance;
    /// <summary>
    /// Counts seconds only after death; the object is destroyed once it reaches 5.
    /// </summary>
    private float TimeToDestroy;

    //ATAK
    private bool Atak;
    private float AttackDistance;

    // NAW POLA
    private bool state;
    private float runTime;
    /// <summary>
    /// zygzakTime counts toward a 5-second toggle of zygzak, and zygzakCoor is the random heading
    /// used while zygzag is on.
    /// </summary>
    private float zygzakTime;
    private bool zygzak;
    private Vector3 zygzakCoor;

    // ZOMBIE
    private bool ZombieStop;
    /// <summary>
    /// Seconds since the player left attack range; movement resumes only after 0.5 s.
    /// </summary>
    private float WaitAfterAttack;

    //SOUND
    AudioSource sound;



    //DESTROY AFTER DEATH
    void DestroyAfterDeath()
    {
        if (alive==false)
        {
            if (TimeToDestroy >= 5)
            {
                Destroy(gameObject);
            }
            else
            {
                TimeToDestroy = TimeToDestroy + Time.deltaTime;
            }
        }
    }
    
    /// <summary>
    /// Only lowers Health; zombieHealth detects death on the next alive Update.
    /// </summary>
    public void ExplosionDamage(float damage)
    {
        Health = Health - damage;
    }

    void ZombieExplode()
    {
        //DEATH EXPLODE
        if (Health <= -25)
        {
            ZombieSound(splatter, 0.1f);
            GameObject Instance = Instantiate(ZombieExplosion, transform.position, ZombieExplosion.transform.rotation);
            Instance.SetActive(true);

            // Only the direct children of the first child are checked for the ZombieBody tag.
            foreach (Transform child in transform.GetChild(0))
            {
                if (child.tag == "ZombieBody")
                {
                    Destroy(child.gameObject);
                }
            }
        }
        else
        {
            if (type >= 1 && type <= 3)
            {
                ZombieSound(deathSound, 0.1f);
            }

            if (type >= 4 && type <= 7)
            {
                ZombieSound(deathSound2, 0.1f);
            }

            if (type >= 8 && type <= 10)
            {
                ZombieSound(deathSound3, 0.1f);
            }
        }
    }

    void ZombieExplodeFart()
    {
        // Destroys the enemy at once, without the five-second delay of DestroyAfterDeath.
        GameObject Instance = Instantiate(FartBomb, transform.position, FartBomb.transform.rotation);
        Instance.SetActive(true);
        Destroy(gameObject);
    }
    
    void ZombieAnimation()
    {
        Animator anim = GetComponentInChildren<Animator>();
        // Mixed states, such as having left range while the 0.5 s wait still holds ZombieStop
        // true, leave the animator bools unchanged.
        if (Atak == false && ZombieStop==false)
        {
            anim.SetBool("biegnie", true);
            anim.SetBool("atakuje", false);
            anim.SetBool("umiera", false);
        }
        if (Atak == true && ZombieStop==true)
        {
            anim.SetBool("biegnie", false);
            anim.SetBool("atakuje", true);
            anim.SetBool("umiera", false);
        }
        if (alive == false)
        {
            anim.Play("Smierc");
        }
    }

    void DifficultyModyfier()
    {
        // moveSpeed = BaseSpeed × (1 + DifficultyMulti/100): BaseSpeed 4 at DifficultyMulti 25
        // gives 4 + 0.04 × 25 = 5; it is recomputed every frame so it follows the global value.
        moveSpeed = BaseSpeed + ((BaseSpeed / 100) * GlobalGameController.DifficultyMulti);
    }

    void zombieNav()
    {
        //ZYGZAKI
        if (zygzakTime >= 5)
        {
            // Every 5 seconds the zigzag phase flips and a new random horizontal heading is drawn,
            // so zigzag runs 5 s on and 5 s off.
            zygzak = !zygzak;
            zygzakTime = 0;
            zygzakCoor = new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-1.0f, 1.0f));
        }
        else
        {
            zygzakTime = zygzakTime + Time.deltaTime;
        }

        playerDistance = Vector3.Distance(Player.transform.position, transform.position); //Odleglosc od gracza
        
        //ATTAK BOOLEAN
        if (playerDistance <= AttackDistance)
        {
            // Within 1.5 units, damage is per second through deltaTime: zombieDamage 10 drains 10
            // health per second, or 5 with power-up 5.
            Atak = true;

            if (ExploderZombie)
            {
                // Setting -30 forces the gore branch, and zombieHealth later in the same Update
                // also records the kill, since Destroy only takes effect at the end of the frame.
                Health = -30f;
                ZombieExplode();
                ZombieExplodeFart();
            }

            if (PowerUpMenu.powerUPID != 5)
            {
                isoShooterController.playerHealth = isoShooterController.playerHealth - Time.deltaTime * zombieDamage;
            }
            else
            {
                isoShooterController.playerHealth = isoShooterController.playerHealth - Time.deltaTime * zombieDamage * 0.5f;
            }

            // Resetting WaitAfterAttack each frame in range restarts the 0.5 s hold every time.
            ZombieStop = true;
            WaitAfterAttack = 0;
        }
        else
        {
            Atak = false;
            if (WaitAfterAttack >= 0.5f)
            {
                ZombieStop = false;
            }
            else
            {
                WaitAfterAttack = WaitAfterAttack + Time.deltaTime;
            }
        }

        //LOOK AT
        if (playerDistance >= 7)
        {
            if (zygzak == true)
            {
                // A zero heading is skipped because LookRotation cannot turn it into a facing.
                if (zygzakCoor != Vector3.zero)
                {
                    transform.rotation = Quaternion.LookRotation(zygzakCoor);
                }
            }
            else
            {
                transform.LookAt(Player.transform);
            }
        }
        else
        {
            // Within 7 units the enemy always faces the player, whatever the zigzag phase.
            transform.LookAt(Player.transform);
        }

        //MOVE
        CharacterController Controller = GetComponent<CharacterController>();
        if (ZombieStop==false)
        {
            Controller.Move(transform.forward * moveSpeed * Time.deltaTime);
        }
        
    }

    void ZombieTalk()
    {
        // An idle sound plays every 15 seconds for the enemy's type.
        if (talkTime >= 15)
        {
            if (type >= 1 && type <= 3)
            {
                ZombieSound(talk, 0.1f);
            }

            if (type >= 4 && type <= 7)
            {
                ZombieSound(talk2, 0.1f);
            }

            if (type >= 8 && type <= 10)
            {
                ZombieSound(talk3, 0.1f);
            }

            talkTime = 0;
        }
        else
        {
            talkTime = talkTime + Time.deltaTime;
        }
    }

    void ZombieSound(AudioClip clip, float volume)
    {
        sound.PlayOneShot(clip, volume);
    }

    void SoundPitch()
    {
        // Volume follows the options value each frame, and pitch halves during bullet time.
        sound.volume = Opcje.soundVolume;

        if (isoShooterController.bulletTime == true)
        {
            sound.pitch = 0.5f;
        }
        else
        {
            sound.pitch = 1.0f;
        }
    }


    void zombieActivate()
    {
    }

    void zombieHealth()
    {
        // This runs only while alive, and setting alive false stops later calls, so the counters
        // and XP change once per enemy death.
        if (Health<=0)
        {
            alive = false;

            // Disabling the collider stops the body from being hit or blocking while the death
            // animation plays.
            GetComponent<Collider>().enabled = false;
            GlobalGameController.EnemyIlosc = GlobalGameController.EnemyIlosc - 1;
            GlobalGameController.bodyCount = GlobalGameController.bodyCount + 1;

            // A kill grants 10 XP, or 13 with power-up 6.
            if (PowerUpMenu.powerUPID != 6)
            {
                isoShooterController.XP = isoShooterController.XP + 10;
            }
            else
            {
                isoShooterController.XP = isoShooterController.XP + 13;
            }

            ZombieExplode();
        }
    }

    // Use this for initialization
    void Start () {
        sound = GetComponent<AudioSource>();

        alive = true;
        // The explosion object serves as an inactive template; copies are activated in
        // ZombieExplode.
        ZombieExplosion.SetActive(false);
        AttackDistance = 1.5f;

        // The flags are not exclusive here: each true flag multiplies the stats in turn, and type
        // ends as the highest one. For example, zombie2 alone turns Health 100 into 200 and scales
        // speed by 0.9.
        if (zombie1)
        {
            type = 1;
            Zombie1.SetActive(true);
            Health = Health * 1.5f;
            zombieDamage = zombieDamage * 1.5f;
            BaseSpeed = BaseSpeed * 0.9f;
        }
        else
        {
            Zombie1.SetActive(false);
        }

        if (zombie2)
        {
            type = 2;
            Zombie2.SetActive(true);
            Health = Health * 2f;
            zombieDamage = zombieDamage * 1.5f;
            BaseSpeed = BaseSpeed * 0.9f;
        }
        else
        {
            Zombie2.SetActive(false);
        }

        if (zombie3)
        {
            type = 3;
            Zombie3.SetActive(true);
        }
        else
        {
            Zombie3.SetActive(false);
        }

        if (zombie4)
        {
            type = 4;
            Zombie4.SetActive(true);
            Health = Health * 0.75f;
            zombieDamage = zombieDamage * 0.75f;
            BaseSpeed = BaseSpeed * 1.5f;
        }
        else
        {
            Zombie4.SetActive(false);
        }

        if (zombie5)
        {
            type = 5;
            Zombie5.SetActive(true);
            Health = Health * 2.5f;
            zombieDamage = zombieDamage * 1.5f;
            BaseSpeed = BaseSpeed * 0.9f;
        }
        else
        {
            Zombie5.SetActive(false);
        }

        if (zombie6)
        {
            type = 6;
            Zombie6.SetActive(true);
            Health = Health * 1.5f;
            zombieDamage = zombieDamage * 1.5f;
            BaseSpeed = BaseSpeed * 1f;
        }
        else
        {
            Zombie6.SetActive(false);
        }

        if (zombie7)
        {
            type = 7;
            Zombie7.SetActive(true);
            Health = Health * 2.5f;
            zombieDamage = zombieDamage * 2.5f;
            BaseSpeed = BaseSpeed * 1f;
        }
        else
        {
            Zombie7.SetActive(false);
        }

        if (zombie8)
        {
            type = 8;
            Zombie8.SetActive(true);
            Health = Health * 1.5f;
            zombieDamage = zombieDamage * 1.5f;
            BaseSpeed = BaseSpeed * 1.1f;
        }
        else
        {
            Zombie8.SetActive(false);
        }

        if (zombie9)
        {
            type = 9;
            Zombie9.SetActive(true);
            Health = Health * 1.5f;
            zombieDamage = zombieDamage * 1.25f;
            BaseSpeed = BaseSpeed * 0.75f;
            // Type 9 also becomes an exploder, so it bursts on reaching attack range.
            ExploderZombie = true;
        }
        else
        {
            Zombie9.SetActive(false);
        }

        if (zombie10)
        {
            type = 10;
            Zombie10.SetActive(true);
            Health = Health * 3.5f;
            zombieDamage = zombieDamage * 3f;
            BaseSpeed = BaseSpeed * 0.9f;
        }
        else
        {
            Zombie10.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {

        DifficultyModyfier();
        ZombieAnimation();
        DestroyAfterDeath();

        // A dead enemy only animates and counts down to its removal.
        if (alive == true)
        {
            SoundPitch();
            ZombieTalk();
            zombieNav();
            zombieHealth();
        }
    }
}
