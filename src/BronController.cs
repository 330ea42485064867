/*
 * Runs a player's weapon each frame. It reads fire and reload input, times the cooldown between
 * shots, and fires one of three weapon kinds by raycasting from the barrel. It also runs a timed
 * magazine reload that drives an ammo label, a reload bar and a looping reload sound. Update ties
 * the steps together, and they share state: shooting clears weaponRedy and lowers bulletsInMag,
 * WeaponControll restores weaponRedy, WeaponReload refills the magazine, and emptyMag blocks
 * firing for the whole reload. Only input reading stops while the global controller reports a
 * pause, so Trigger and reloadButton keep their last values then.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A marker attribute that takes a type argument and stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}
public class BronController : MonoBehaviour
{
    public GameObject lufa;
    public GameObject ileKul;
    public GameObject lookJoystick;

    /// <summary>
    /// Seconds that must pass after a shot before WeaponControll marks the weapon ready again.
    /// </summary>
    public float weaponCooldown;

    public float damage;
    public LayerMask toHIT;
    public GameObject blood;
    public GameObject muzzle;
    public GameObject Granat;

    public bool bullet;
    public bool shotgun;
    public bool granat;

    /// <summary>
    /// Number of pellet rays cast for each shotgun shot.
    /// </summary>
    public int BBCount;
    /// <summary>
    /// Helper transform that is turned for each pellet to get a spread direction, then snapped back
    /// to the barrel after the shot.
    /// </summary>
    public Transform tempLufa;

    public int magSize;
    public float reloadTime;
    public bool reloading;

    /// <summary>
    /// Controller clears this flag once reloadButtonTime reaches 0.05 s, so it stays set only while
    /// that timer is below the limit.
    /// </summary>
    public static bool reloadVirtualButton;
    public static float reloadButtonTime;

    public AudioSource Sound;
    public AudioSource Sound_2;
    
    public AudioClip shot;
    public AudioClip reload;

    private bool pauza;

    

    private float flashTime;
    private bool weaponRedy;
    private float weaponCooldownTime;
    private int burst;
    private int shotgunSpread;

    private int bulletsInMag;
    /// <summary>
    /// Remaining reload time, counted down from reloadTime while the magazine is empty.
    /// </summary>
    private float reloadTimeAct;
    private bool emptyMag;

    /// <summary>
    /// Reload bar width, and that width per second of reload, so the bar shrinks in proportion to
    /// the time left.
    /// </summary>
    private float skalaX;
    private float skalaXmulti;

    private bool Trigger;
    private bool reloadButton;

    

    void Controller()
    {
        // Any stick deflection, or a Fire1 axis value of at least 0.5, counts as holding the
        // trigger.
        if (lookJoystick.GetComponent<Joystick>().InputVector.sqrMagnitude > 0 || Input.GetAxis("Fire1") >= 0.5)
            Trigger = true;
        else
            Trigger = false;

        if (Input.GetButton("Reload"))
            reloadButton = true;
        else
            reloadButton = false;
        /* VIRTUAL BUTTON */
        if (reloadButtonTime >= 0.05f)
            reloadVirtualButton = false;
        else
            reloadButtonTime += Time.deltaTime;
    }
    void SoundPitch()
    {
        // Volume and pitch are set again every frame, and bullet time halves the pitch of both
        // sources.
        Sound.volume = Opcje.soundVolume;
        Sound_2.volume = Opcje.soundVolume;

        if (isoShooterController.bulletTime)
        {
            Sound.pitch = 0.5f;
            Sound_2.pitch = 0.5f; 
        }
        else
        {
            Sound.pitch = 1f;
            Sound_2.pitch = 1f;
        }
    }
    void ShootSound()
    {
        if (isoShooterController.bulletTime)
        {
            Sound.pitch = 0.5f;
        }
        else
        {
            Sound.pitch = 1f;
        }
        // The shot clip plays at a tenth of the source volume, so overlapping shots don't cut each
        // other off.
        Sound.GetComponent<AudioSource>().PlayOneShot(shot, 0.1f);
    }
    void ReloadSound()
    {    
        if (isoShooterController.bulletTime)
        {
            Sound_2.pitch = 0.5f;
        }
        else
        {
            Sound_2.pitch = 1f;
        }
        Sound_2.GetComponent<AudioSource>().PlayOneShot(reload, 0.4f);
    }
     void WeaponControll()
    {
        // Adds frame time until the cooldown is reached; on that frame the timer goes back to zero
        // and any leftover time is dropped. For example, a 0.2 s cooldown at 60 fps takes about 12
        // to 13 frames.
        if(!weaponRedy)
        {
            if (weaponCooldownTime >= weaponCooldown)
            {
                weaponRedy = true;
                weaponCooldownTime = 0;
            }
            else
                weaponCooldownTime += Time.deltaTime;
        }
    }
    void WeaponReload()
    {
        // A reload is forced by emptying the magazine, so any rounds left are lost. With a full
        // magazine the button does nothing.
        if(reloadButton && bulletsInMag != magSize)
        {
            bulletsInMag = 0;
        }
        if(reloadVirtualButton)
            if (bulletsInMag != magSize)
            {
                bulletsInMag = 0;
            }
        // While the magazine is empty, reloadTimeAct counts down. At zero or below, the magazine
        // refills and the timer resets to reloadTime for the next reload.
        if (bulletsInMag == 0)
        {
            
            emptyMag = true;
            if (reloadTimeAct <= 0)
            {
                bulletsInMag = magSize;
                reloadTimeAct = reloadTime;
                emptyMag = false;
                reloading = false;
            }
            else 
            {
                reloadTimeAct -= Time.deltaTime;
            }

            // reloading is true only in a window of the countdown. With reloadTime 2, it turns on
            // at 1.5 s left and off at 0.4 s left.
            if (reloadTimeAct <= 1.5f)
            {
                reloading = true;
            }
            if (reloadTimeAct <= 0.4f)
            {
                reloading = false;
            }

        }
        
        // The total comes first, so a 30-round magazine with 12 left shows "30/12".
        ileKul.GetComponent<Text>().text = magSize.ToString() + "/" + bulletsInMag.ToString();
        
        // The reload clip restarts each time it ends while the magazine is empty, and it is cut
        // off as soon as the magazine is full.
        if (emptyMag && !Sound_2.isPlaying)
        {
            ReloadSound();
        }
        else if (emptyMag == false) 
        {
            Sound_2.Stop();
        }
    }
    void ProgressBar()
    {
        // The bar is shown only during a reload. Its width is the time left times skalaXmulti:
        // starting at width 1 with reloadTime 2 gives 0.5 per second, so 1 s left gives width 0.5.
        if(!emptyMag)
        {
            gameObject.transform.root.GetComponent<isoShooterController>().Reloadbar.SetActive(false);
        }
        else
        {
            gameObject.transform.root.GetComponent<isoShooterController>().Reloadbar.SetActive(true);
            skalaX = reloadTimeAct * skalaXmulti;
            // Only the x scale changes; y and z keep their current values.
            gameObject.transform.root.GetComponent<isoShooterController>().Reloadbar.transform.localScale = new Vector3(skalaX, gameObject.transform.root.GetComponent<isoShooterController>().Reloadbar.transform.localScale.y, gameObject.transform.root.GetComponent<isoShooterController>().Reloadbar.transform.localScale.z);
        }
    }
    /* ============================
       ====== Shooting - PLAYER ======
       ============================ */
    void PlayerShoot()
    {
        Debug.DrawRay(lufa.transform.position, lufa.transform.forward * 100, Color.red);
        // Firing needs the trigger held, the cooldown finished and a magazine that is not
        // reloading.
        if (Trigger && weaponRedy && !emptyMag)
        {
            ShootSound();
            bulletsInMag--;
            weaponRedy = false;

            RaycastHit hit;

            // A single ray up to 50 units against the toHIT layers. Only colliders tagged "zombie"
            // get blood and damage.
            if (Physics.Raycast(lufa.transform.position, lufa.transform.forward, out hit, 50, toHIT))
            {
                /* ================ ZOMBIE TAG ================= */
                if (hit.collider.gameObject.tag == "zombie")
                {

                    GameObject tempBlood = Instantiate(blood, hit.point, hit.transform.rotation);
                    tempBlood.SetActive(true);
                    // Each blood copy gets a random uniform size between 0.25 and 1.
                    float skalaBlood = UnityEngine.Random.Range(0.25f, 1f);
                    tempBlood.transform.localScale = new Vector3(skalaBlood, skalaBlood, skalaBlood);
                    // Power-up id 1 doubles the damage of each hit.
                    if(PowerUpMenu.powerUPID != 1)
                    {
                        hit.collider.gameObject.GetComponent<EnemyAI>().Health -= damage;
                    }
                    else
                    {
                        hit.collider.gameObject.GetComponent<EnemyAI>().Health -= damage*2;
                    }
                }

            }
            muzzle.SetActive(true);
            flashTime = 0;
        }
        else if (muzzle.activeSelf && flashTime >= 0.01f)
        {
            muzzle.SetActive(false);
        }
        else
        {
            flashTime += Time.deltaTime;
        }
    }
    /* ============================
       ====== Shotgun - PLAYER ======
       ============================ */
    void PlayerShotgunShoot()                                                                  
    {
        Debug.DrawRay(lufa.transform.position, lufa.transform.forward * 100, Color.red);
        if (Trigger && weaponRedy && !emptyMag)
        {
            ShootSound();
            bulletsInMag--;
            weaponRedy = false;
            burst = 0;
            while (burst < BBCount)
            {
                // The integer Range excludes its upper bound, so pellets turn by whole degrees
                // from -20 to 20, around the vertical axis only.
                shotgunSpread = UnityEngine.Random.Range(-20, 21);


                RaycastHit hit;


                tempLufa.eulerAngles = new Vector3(lufa.transform.eulerAngles.x, lufa.transform.eulerAngles.y + shotgunSpread, lufa.transform.eulerAngles.z);

                // Pellets start at the barrel's position; only their direction comes from the
                // turned helper.
                if (Physics.Raycast(lufa.transform.position, tempLufa.forward, out hit, 50, toHIT))
                {
                    /* ================ ZOMBIE TAG ================= */
                    if (hit.collider.gameObject.tag == "zombie")
                    {

                        GameObject tempBlood = Instantiate(blood, hit.point, hit.transform.rotation);
                        tempBlood.SetActive(true);
                        float skalaBlood = UnityEngine.Random.Range(0.25f, 1f);
                        tempBlood.transform.localScale = new Vector3(skalaBlood, skalaBlood, skalaBlood);
                        if (PowerUpMenu.powerUPID != 1)
                        {
                            hit.collider.gameObject.GetComponent<EnemyAI>().Health -= damage;
                        }
                        else
                        {
                            hit.collider.gameObject.GetComponent<EnemyAI>().Health -= damage * 2;
                        }
                    }

                }
                burst++;
            }

            muzzle.SetActive(true);
            flashTime = 0;
            // Puts the helper back to the barrel pose so the next shot's spread starts from the
            // real aim.
            tempLufa.position = lufa.transform.position;
            tempLufa.rotation = lufa.transform.rotation;
        }
        else if (muzzle.activeSelf && flashTime >= 0.01f)
        {
            muzzle.SetActive(false);
        }
        else
        {
            flashTime += Time.deltaTime;
        }
    }
    /// <summary>
    /// Casts one ray and spawns a grenade copy at the hit point on a zombie or on a "Sciany"
    /// object. A zombie also takes the direct hit, with no power-up doubling. This muzzle flash
    /// stays for 0.1 s.
    /// </summary>
    void PlayerExplosiveShoot()                                                                  
    {
        if (Trigger && weaponRedy && !emptyMag)
        {
            bulletsInMag--;
            ShootSound();
            weaponRedy = false;

            RaycastHit hit;
            if (Physics.Raycast(lufa.transform.position, lufa.transform.forward, out hit, 50, toHIT))
            {
                /* ================ ZOMBIE TAG ================= */
                if (hit.collider.gameObject.tag == "zombie")
                {

                    GameObject tempGranat = Instantiate(Granat, hit.point, Granat.transform.rotation);
                    // The spawned grenade is given this weapon's damage value.
                    tempGranat.GetComponent<granat>().damage = damage;
                    tempGranat.SetActive(true);
                    hit.collider.gameObject.GetComponent<EnemyAI>().Health -= damage;
                }
                if (hit.collider.gameObject.tag == "Sciany")
                {
                    GameObject tempGranat = Instantiate(Granat, hit.point, Granat.transform.rotation);
                    tempGranat.GetComponent<granat>().damage = damage;
                    tempGranat.SetActive(true);
                }

            }
            muzzle.SetActive(true);
            flashTime = 0;
        }
        else if (muzzle.activeSelf && flashTime >= 0.1f)
        {
            muzzle.SetActive(false);
        }
        else
        {
            flashTime += Time.deltaTime;
        }
    }
    /* ==========================
       ========= RUNTIME =========
       ========================== */
    // Use this for initialization
    void Start()
    {



        weaponRedy = true;
        // The templates are turned off so that only their instantiated copies appear. Copies of an
        // inactive object start inactive, which is why each copy is turned on after Instantiate.
        muzzle.SetActive(false);
        blood.SetActive(false);
        Granat.SetActive(false);
        tempLufa.position = lufa.transform.position;
        tempLufa.rotation = lufa.transform.rotation;
        bulletsInMag = magSize;
        reloadTimeAct = reloadTime;
        emptyMag = false;

        // Reads the bar's starting width and works out the width per second of reload that
        // ProgressBar uses.
        skalaX = gameObject.transform.root.GetComponent<isoShooterController>().Reloadbar.transform.localScale.x;
        skalaXmulti = skalaX / reloadTime;

        // These scene lookups replace whatever was assigned to these fields in the inspector.
        ileKul = GameObject.Find("Canvas/Clip/Kule");
        lookJoystick = GameObject.Find("Canvas/Joy2");
        pauza = GameObject.Find("GlobalGameController").GetComponent<GlobalGameController>().pauza;
    }

    // Update is called once per frame
    void Update()
    {
        // The pause state is read again every frame, so it follows the global controller.
        pauza = GameObject.Find("GlobalGameController").GetComponent<GlobalGameController>().pauza;
        if(!pauza) 
            Controller();

        WeaponControll();
        SoundPitch();
        // Each enabled weapon flag runs its own shoot, reload and bar steps within the same frame.
        if (bullet)
        {
            PlayerShoot();
            WeaponReload();
            ProgressBar();
        }

        if (shotgun)
        {
            PlayerShotgunShoot();
            WeaponReload();
            ProgressBar();
        }

        if (granat)
        {
            PlayerExplosiveShoot();
            WeaponReload();
            ProgressBar();
        }
    }
}
