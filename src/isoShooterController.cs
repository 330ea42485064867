/*
 * Drives the player character each frame: moves it with a CharacterController relative to the
 * camera, turns its model toward a look target, runs a stamina-limited slow-motion mode, tracks
 * level and XP against a table held by GlobalGameController, and redraws the health, stamina and
 * XP bars. Update reads the pause flag first, then gates the other steps on it, on
 * GlobalGameController.missionComplete and on whether the player is alive. Health, level, XP and
 * the slow-motion flag are static, so other scripts such as the crate script read and change them
 * directly. Start must run first because it captures the base values and bar sizes that later
 * steps scale from.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class isoShooterController : MonoBehaviour {
    /// <summary>
    /// Seconds since the last level-up; LevelControl hides the level-up splash once this reaches 4.
    /// </summary>
    private float splashTime;
    private bool zombieAttacking;
    bool playerAlive = true;
    public bool playerMovement = false;
    public float deltaVertical;
    public float deltaHorizon;
    public Image levelBar;
    public GameObject moveJoystick, lookJoystick;
    float enemyDistance;
    public LayerMask toHIT, kameraLayer;
    public GameObject gameOver, playerRot, kamera, ProgressBar, Reloadbar, GlobalController;
    public Text levelCounter;
    public Image PasekZdrowia, PasekStaminy;
    float timeToFade = 0.0f;

    public float playerMaxHealth;
    /// <summary>
    /// Static, so other scripts can change it. In this class it is written by Start and by
    /// OnTriggerEnter, and PlayerHealth ends the run when it reaches 0.
    /// </summary>
    public static float playerHealth;
    public float maxStamina;
    public float stamina;

    float distance;

    public float playerSpeed;
    public float playerMaxSpeed;
    public float playerSlowSpeed;
    public float LookFactor;
    public Vector3 moveDirection = Vector3.zero;

    /// <summary>
    /// Shared with other scripts: the crate script adds 5 to XP for each crate it opens. level
    /// indexes GlobalGameController.levels, and that entry is the XP total that must be exceeded to
    /// leave the level.
    /// </summary>
    public static int level, XP, nextLevelXP;

    public GameObject Glock, Dubeltowka, Mac, mosberg, mp5, benelli, DesertEagle, MP90, Thomson, UMP45, KrissVector, Ak47, Saiga12, M4, G36, AA12, Granatnik, Scar, M60, GranatnikX6;

    Quaternion tempRot;
    Vector3 MousePos;

    float UIzdrowieStartWidth, UIzdrowieStartHeight, UIzdrowieStartPosX;
    float UIstaminaStartWidth, UIstaminaStartHeight, UIstaminaStartPosX;
    bool chodzi;
    bool reloading = false;

    /// <summary>
    /// Static so other scripts can react to slow motion; the crate script halves its sound pitch
    /// while this is set.
    /// </summary>
    public static bool bulletTime;

    /// <summary>
    /// XPdiff is the XP still needed for the next level and XPdiffStart is the XP span of the
    /// current level; HUDControl scales the XP bar by their ratio.
    /// </summary>
    public float XPdiff, XPdiffStart;
    /// <summary>
    /// Used by the pad and mobile look methods to sample the model's rotation about every 0.1 s and
    /// decide whether it is turning.
    /// </summary>
    float timeRot, rot;
    bool playerRotating;

    /// <summary>
    /// Set by the mobile UI button and consumed by BulletTime on a later frame that has enough
    /// stamina.
    /// </summary>
    bool bulletTimeMobileButton;
    public AudioSource Sound;
    public AudioClip levelUP, medkit;

    public GameObject levelUPsplash;
    float XPbarStartWidth, XPbarStartHeight, XPbarStartPosX, XPbarStartPosY;

    /// <summary>
    /// Heals 25, or 50 with power-up 4, clamped to the maximum, then plays a sound and destroys the
    /// pickup. At full health nothing happens and the medkit stays in the scene. Example: max 105
    /// and health 90 plus 25 gives 115, which is clamped to 105.
    /// </summary>
    void OnTriggerEnter(Collider collision)
    {
        // Matched by name. The crate script sets the spawned copy's name to the prefab's name,
        // dropping the clone suffix that Instantiate adds, so this comparison can find it.
        if (collision.gameObject.name == "Apteczka")
        {
            if (playerHealth < playerMaxHealth)
            {
                if (PowerUpMenu.powerUPID == 4)
                {
                    playerHealth += 50.0f;
                }

                else
                {
                    playerHealth += 25.0f;
                }
                if (playerHealth >= playerMaxHealth)
                {
                    playerHealth = playerMaxHealth;
                }
                Sound.GetComponent<AudioSource>().PlayOneShot(medkit, 0.2f);
                Destroy(collision.gameObject);
            }
        }
    }

    void CameraMove()
    {
        if (Mathf.Abs(Input.GetAxis("Mouse X")) > 0 && Mathf.Abs(Input.GetAxis("Mouse Y")) > 0) {
            
        }
    }

    float timeToRestart;
    bool pauza;
    /// <summary>
    /// Handler for a mobile reload button. It raises BronController's static reload flags unless
    /// the game is paused.
    /// </summary>
    public void MobileReload()
    {
        if (pauza == false)
        {
            BronController.reloadVirtualButton = true;
            BronController.reloadButtonTime = 0.0f;
        }
    }

    /// <summary>
    /// Sets the Animator's walk, idle and reload bools from the walking, rotating and reloading
    /// flags. The checks run in order and later matches overwrite earlier ones, so reloading while
    /// walking or rotating ends with both chod and reload true. Death bypasses the bools and plays
    /// the smierc state directly, on every frame while dead.
    /// </summary>
    void PlayerAnimation()
    {
        Animator anim = playerRot.GetComponent<Animator>();

        if (chodzi == true || playerRotating == true)
        {
            anim.SetBool("chod", true);
            anim.SetBool("idle", false);
            anim.SetBool("reload", false);
            anim.SetBool("smierc", false);
        }

        // The reload state comes from the first active BronController among this object's
        // children. Because WeponSelect deactivates the unselected weapons, inactive ones are not
        // found.
        if (GetComponentInChildren<BronController>().reloading == true && chodzi == false)
        {
            anim.SetBool("chod", false);
            anim.SetBool("idle", false);
            anim.SetBool("reload", true);
            anim.SetBool("smierc", false);
        }

        if (GetComponentInChildren<BronController>().reloading == false && chodzi == false && playerRotating == false)
        {
            anim.SetBool("chod", false);
            anim.SetBool("idle", true);
            anim.SetBool("reload", false);
            anim.SetBool("smierc", false);
        }

        if (GetComponentInChildren<BronController>().reloading == true && chodzi == true)
        {
            anim.SetBool("chod", true);
            anim.SetBool("idle", false);
            anim.SetBool("reload", true);
            anim.SetBool("smierc", false);
        }

        if (GetComponentInChildren<BronController>().reloading == true && playerRotating == true)
        {
            anim.SetBool("chod", true);
            anim.SetBool("idle", false);
            anim.SetBool("reload", true);
            anim.SetBool("smierc", false);
        }

        if (playerAlive == false)
        {
            anim.Play("smierc");
        }
    }

    /// <summary>
    /// Handler for a mobile slow-motion button. It only records the request, which BulletTime
    /// applies on a later unpaused frame.
    /// </summary>
    public void BulletTimeMobileButton()
    {
        if (pauza == false)
            bulletTimeMobileButton = true;
    }

    /// <summary>
    /// Toggles slow motion from the mobile flag or the BulletTime input, applies it, then drains or
    /// refills stamina. Time.deltaTime is scaled, so draining 1 per scaled second costs only 0.25
    /// per real second. A stamina of 1.0 therefore lasts about 4 real seconds, or 8 with power-up
    /// 3.
    /// </summary>
    void BulletTime()
    {
        // A mobile request made at 0.01 stamina or less is kept pending and fires once stamina
        // refills past that. The keyboard input needs more than 0.1 instead.
        if (bulletTimeMobileButton == true && stamina > 0.01f)
        {
            bulletTime = !bulletTime;
            bulletTimeMobileButton = !bulletTimeMobileButton;
        }

        if (Input.GetButtonDown("BulletTime") && stamina > 0.1f)
        {
            bulletTime = !bulletTime;
        }

        // Normal time moves the player at playerSlowSpeed, and slow motion at playerMaxSpeed with
        // time at a quarter speed.
        if (bulletTime == true && stamina > 0)
        {
            Time.timeScale = 0.25f;
            playerSpeed = playerMaxSpeed;
        }
        else
        {
            Time.timeScale = 1.0f;
            playerSpeed = playerSlowSpeed;
        }
        // Forces slow motion off once stamina is spent. The time scale returns to 1 on the next
        // frame's check above.
        if (stamina <= 0)
        {
            bulletTime = false;
        }

        if (bulletTime == true)
        {
            if (PowerUpMenu.powerUPID == 3)
            {
                stamina = stamina - 0.5f * Time.deltaTime;
            }
            else
            {
                stamina = stamina - 1f * Time.deltaTime;
            }
        }
        else if (stamina <= maxStamina)
        {
            if (PowerUpMenu.powerUPID == 2)
            {
                stamina = stamina + 0.2f * Time.deltaTime;
            }
            else
            {
                stamina = stamina + 0.1f * Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Saves and marks the player dead once health reaches 0. Update calls this only while the
    /// player is alive, so the save runs once per death.
    /// </summary>
    void PlayerHealth()
    {
        if (playerHealth <= 0)
        {
            SaveLoad.control.Save();
            playerAlive = false;
        }
    }

    /// <summary>
    /// Activates the weapon object whose number matches WeponSelectMenu.WeponID and deactivates
    /// every other. Both ID 0 and ID 1 select the Glock, and any ID outside 0 to 20 leaves every
    /// weapon inactive. Start calls it once.
    /// </summary>
    void WeponSelect()
    {
        if (WeponSelectMenu.WeponID == 1)
        {
            Glock.SetActive(true);
        }
        else Glock.SetActive(false);

        if (WeponSelectMenu.WeponID == 2)
        {
            Dubeltowka.SetActive(true);
        }
        else Dubeltowka.SetActive(false);

        if (WeponSelectMenu.WeponID == 3)
        {
            DesertEagle.SetActive(true);
        }
        else DesertEagle.SetActive(false);

        if (WeponSelectMenu.WeponID == 4)
        {
            mosberg.SetActive(true);
        }
        else mosberg.SetActive(false);

        if (WeponSelectMenu.WeponID == 5)
        {
            Mac.SetActive(true);
        }
        else Mac.SetActive(false);

        if (WeponSelectMenu.WeponID == 6)
        {
            benelli.SetActive(true);
        }
        else benelli.SetActive(false);

        if (WeponSelectMenu.WeponID == 7)
        {
            mp5.SetActive(true);
        }
        else mp5.SetActive(false);

        if (WeponSelectMenu.WeponID == 8)
        {
            UMP45.SetActive(true);
        }
        else UMP45.SetActive(false);

        if (WeponSelectMenu.WeponID == 9)
        {
            KrissVector.SetActive(true);
        }
        else KrissVector.SetActive(false);

        if (WeponSelectMenu.WeponID == 10)
        {
            MP90.SetActive(true);
        }
        else MP90.SetActive(false);

        if (WeponSelectMenu.WeponID == 11)
        {
            Ak47.SetActive(true);
        }
        else Ak47.SetActive(false);

        if (WeponSelectMenu.WeponID == 12)
        {
            M4.SetActive(true);
        }
        else M4.SetActive(false);

        if (WeponSelectMenu.WeponID == 13)
        {
            Thomson.SetActive(true);
        }
        else Thomson.SetActive(false);

        if (WeponSelectMenu.WeponID == 14)
        {
            Saiga12.SetActive(true);
        }
        else Saiga12.SetActive(false);

        if (WeponSelectMenu.WeponID == 15)
        {
            Scar.SetActive(true);
        }
        else Scar.SetActive(false);

        if (WeponSelectMenu.WeponID == 16)
        {
            G36.SetActive(true);
        }
        else G36.SetActive(false);

        if (WeponSelectMenu.WeponID == 17)
        {
            Granatnik.SetActive(true);
        }
        else Granatnik.SetActive(false);

        if (WeponSelectMenu.WeponID == 18)
        {
            AA12.SetActive(true);
        }
        else AA12.SetActive(false);

        if (WeponSelectMenu.WeponID == 19)
        {
            GranatnikX6.SetActive(true);
        }
        else GranatnikX6.SetActive(false);

        if (WeponSelectMenu.WeponID == 20)
        {
            M60.SetActive(true);
        }
        else M60.SetActive(false);

        // This check comes last so the fallback isn't undone by the Glock's own else branch above.
        if (WeponSelectMenu.WeponID == 0)
        {
            Glock.SetActive(true);
        }
    }

    /// <summary>
    /// Runs every frame. It updates the level label, levels up when XP exceeds the table entry for
    /// the current level, times the splash, and recomputes the XP bar inputs and the maximum health
    /// and stamina. Only one level is gained per frame, so a large XP jump is worked off over
    /// several frames. Example with healthRef 100 and staminRef 1: at level 5, maximum health is
    /// 105 and maximum stamina is 1.05.
    /// </summary>
    void LevelControl()
    {
        levelCounter.text = "Lev: " + level;
        // The table is indexed by level, so it needs 101 entries to reach the cap of 100. The
        // levels[level - 1] read below relies on level being at least 1, which Start ensures.
        nextLevelXP = GlobalController.GetComponent<GlobalGameController>().levels[level];
  
        if (XP > nextLevelXP && level < 100) // lvlup
        {
                level++;
                SaveLoad.control.Save();
                Sound.volume = Opcje.soundVolume;

                // The jingle is skipped if the shared source is already playing, but the splash is
                // shown either way.
                if (!Sound.isPlaying)
                {
                    Sound.GetComponent<AudioSource>().PlayOneShot(levelUP, 0.6f);
                }

            levelUPsplash.SetActive(true);
            splashTime = 0;
            
            
        }

        // The 4-second timer runs on scaled time, so it lasts longer in slow motion.
        if (splashTime >= 4.0f)
        {
            levelUPsplash.SetActive(false);
        }
        else
            splashTime += Time.deltaTime;


        // Example: at level 5 with levels[4] = 100 and levels[5] = 250, the span is 150; with 200
        // XP, XPdiff is 50.
        XPdiffStart = GlobalController.GetComponent<GlobalGameController>().levels[level] - GlobalController.GetComponent<GlobalGameController>().levels[level - 1];
        // nextLevelXP was read before any increment this frame, so after a level-up XPdiff lags
        // one frame behind the new level.
        XPdiff = nextLevelXP- XP;
        // Both maxima are rebuilt from the base values captured in Start, so the level bonus is
        // added once rather than accumulating.
        maxStamina = staminRef + level/100f;
        playerMaxHealth = healthRef + level;
    }

    /// <summary>
    /// Resizes the health, stamina and XP bars in proportion to their values. Each bar is shifted
    /// by half its lost width so that one end stays put, and the health and stamina bars are
    /// coloured by whether they are above a third.
    /// </summary>
    void HUDControl()
    {
        //hp
        float PasekZdrowiaNowyWidth = (UIzdrowieStartWidth / playerMaxHealth) * playerHealth;
        // Example: start width 200, max health 100 and health 50 give width 100. The bar then
        // moves 50 left of its start, which keeps its left end in place when the pivot is centred.
        float HealthDiff = UIzdrowieStartWidth - PasekZdrowiaNowyWidth;

        PasekZdrowia.rectTransform.sizeDelta = new Vector2(PasekZdrowiaNowyWidth, UIzdrowieStartHeight);
        PasekZdrowia.rectTransform.localPosition = new Vector3(-HealthDiff / 2 + UIzdrowieStartPosX, 0, 0);

        if (playerHealth >= playerMaxHealth/3)
        {
            PasekZdrowia.color = Color.green;
        }
        // At exactly a third both checks match and this later one wins, so the bar turns red.
        if (playerHealth <= playerMaxHealth/3)
        {
            PasekZdrowia.color = Color.red;
        }

        //stamina
        float PasekStaminyNowyWidth = (UIstaminaStartWidth / maxStamina) * stamina;
        float staminaDiff = UIstaminaStartWidth - PasekStaminyNowyWidth;

        PasekStaminy.rectTransform.sizeDelta = new Vector2(PasekStaminyNowyWidth, UIstaminaStartHeight);
        PasekStaminy.rectTransform.localPosition = new Vector3(-staminaDiff / 2 + UIstaminaStartPosX, 0, 0);

        // Above a third the stamina bar is the lighter blue; at or below a third it is the darker
        // blue.
        if (stamina >= maxStamina/3)
        {
            PasekStaminy.color = new Color32(0, 191, 219, 255);
        }
        if (stamina <= maxStamina/3)
        {
            PasekStaminy.color = new Color32(0, 139, 219, 255);
        }

        //levelBar
        float PasekXpNowyWidth = (XPbarStartWidth / XPdiffStart) * XPdiff;
        float XpWidthDiff = XPbarStartWidth - PasekXpNowyWidth;
        levelBar.rectTransform.sizeDelta = new Vector2(PasekXpNowyWidth, XPbarStartHeight);
        // When nothing is left to earn, the width is 0 and the position update is skipped.
        if (XPdiff != 0)
        {
            levelBar.rectTransform.localPosition = new Vector3(XpWidthDiff / 2 + XPbarStartPosX, XPbarStartPosY, 0);
        }
    }

    /// <summary>
    /// Moves along fixed world X and Z axes from the Horizontal and Vertical inputs. It has none of
    /// the camera-relative mapping or walking flag of the other move methods.
    /// </summary>
    void PlayerMove2()
    {
        if (playerMovement == true)
        {
            CharacterController controller = GetComponent<CharacterController>();

            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            moveDirection = moveDirection.normalized;


            moveDirection *= playerSpeed;


            controller.Move(moveDirection * Time.deltaTime);
        }
    }

    /// <summary>
    /// Maps keyboard or stick input onto the camera's ground plane and moves the
    /// CharacterController at playerSpeed, then sets the walking flag from the resulting velocity.
    /// </summary>
    void PlayerMove()  //3rd person move
    {
        if (playerMovement == true)
        {
            CharacterController controller = GetComponent<CharacterController>();

            // Setting the camera's forward y to 0 keeps movement horizontal despite the camera's
            // downward tilt. Rotating that vector 90 degrees about Y below gives screen-right.
            Vector3 forward = Camera.main.transform.forward;
            forward.y = 0;
            forward = Vector3.Normalize(forward);

            Vector3 right = Quaternion.Euler(new Vector3(0, 90, 0)) * forward;

            Vector3 rightMovement = right * Input.GetAxis("Horizontal");

            Vector3 upMovement = forward * Input.GetAxis("Vertical");

            // Normalizing makes diagonal input as fast as straight input but discards stick
            // magnitude. Vector3.Normalize returns zero for no input, so the player stays still.
            moveDirection = Vector3.Normalize(rightMovement + upMovement);


            moveDirection *= playerSpeed;


            controller.Move(moveDirection * Time.deltaTime);

            // Walking is judged from the controller's actual velocity, so a move that is blocked
            // completely counts as standing.
            if (controller.velocity.magnitude >0)
            {
                chodzi = true;
            } else 
            {
                chodzi = false;
            }
        }
    }

    /// <summary>
    /// Same camera-relative movement as PlayerMove, but read from the move joystick's InputVector,
    /// with its x and z used as screen right and up. This is the move method Update calls.
    /// </summary>
    void PlayerMoveMobile()  //3rd person move
    {
        if (playerMovement == true)
        {
            CharacterController controller = GetComponent<CharacterController>();

            Vector3 forward = Camera.main.transform.forward;
            forward.y = 0;
            forward = Vector3.Normalize(forward);

            Vector3 right = Quaternion.Euler(new Vector3(0, 90, 0)) * forward;

            Vector3 rightMovement = right * moveJoystick.GetComponent<Joystick>().InputVector.x;

            Vector3 upMovement = forward * moveJoystick.GetComponent<Joystick>().InputVector.z;

            moveDirection = Vector3.Normalize(rightMovement + upMovement);


            moveDirection *= playerSpeed;


            controller.Move(moveDirection * Time.deltaTime);

            if (controller.velocity.magnitude > 0)
            {
                chodzi = true;
            }
            else
            {
                chodzi = false;
            }
        }
    }

    /// <summary>
    /// Loads the in-game menu scene in place of the current one, the same scene the death timer in
    /// Update loads.
    /// </summary>
    public void DoMenu()
    {
        SceneManager.LoadScene("IsoShooterInGameMenu");
    }

    /// <summary>
    /// Turns the model toward the floor point under the mouse cursor, found by a raycast of up to
    /// 100 units against kameraLayer. If the ray misses, the rotation is left as it was. The target
    /// height is fixed at 1.16, so the hit point's own height is ignored.
    /// </summary>
    void PlayerLook()
    {
        if (playerMovement == true)
        {
            Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit floorHit;

            if (Physics.Raycast(camRay, out floorHit, 100f, kameraLayer))
            {
                MousePos = new Vector3(floorHit.point.x, 1.160f, floorHit.point.z);
                playerRot.transform.LookAt(MousePos);
            }
        }
    }

    /// <summary>
    /// Aims the model along the right stick in camera-relative ground directions and sets
    /// playerRotating for PlayerAnimation. It keeps the last facing when the stick is centred.
    /// RightStickVert scales the right direction and RightStickHor scales the forward one.
    /// </summary>
    void PlayerLookPad()
    {
        if (playerMovement == true)
        {
            Vector3 forward = Camera.main.transform.forward;
            forward.y = 0;
            forward = Vector3.Normalize(forward);

            Vector3 right = Quaternion.Euler(new Vector3(0, 90, 0)) * forward;

            Vector3 rightMovement = right * Input.GetAxis("RightStickVert");

            Vector3 upMovement = forward * Input.GetAxis("RightStickHor");

            MousePos = Vector3.Normalize(rightMovement + upMovement);

           

            if (MousePos != Vector3.zero) //rotacja gracza na analog
                playerRot.transform.rotation = Quaternion.LookRotation(MousePos);


            // rot is re-sampled every frame until timeRot passes 0.1 s, so the comparison below is
            // against the previous frame. It compares the quaternion's y component, not an angle,
            // and the result holds until the next check about 0.1 s later.
            if (timeRot < 0.1f)
            {
                rot = playerRot.transform.rotation.y;
            }

            if (timeRot > 0.1f)
            {
                if (rot != playerRot.transform.rotation.y)
                {
                    // Player rotating
                    playerRotating = true;
                }
                else
                    // Player not rotating
                    playerRotating = false;

                timeRot = 0;
            }
            else
                timeRot += Time.deltaTime;

        }
    }

    /// <summary>
    /// Same aiming and rotation check as PlayerLookPad, but read from the look joystick's
    /// InputVector x and z. Update calls this one every frame while the player is alive.
    /// </summary>
    void PlayerLookMobile()
    {
        if (playerMovement == true)
        {
            Vector3 forward = Camera.main.transform.forward;
            forward.y = 0;
            forward = Vector3.Normalize(forward);

            Vector3 right = Quaternion.Euler(new Vector3(0, 90, 0)) * forward;

            Vector3 rightMovement = right * lookJoystick.GetComponent<Joystick>().InputVector.x;

            Vector3 upMovement = forward * lookJoystick.GetComponent<Joystick>().InputVector.z;

            MousePos = Vector3.Normalize(rightMovement + upMovement);

           

            if (MousePos != Vector3.zero) //rotacja gracza na analog
                playerRot.transform.rotation = Quaternion.LookRotation(MousePos);


            if (timeRot < 0.1f)
            {
                rot = playerRot.transform.rotation.y;
            }

            if (timeRot > 0.1f)
            {
                if (rot != playerRot.transform.rotation.y)
                {
                    // Player rotating
                    playerRotating = true;
                }
                else
                    // Player not rotating
                    playerRotating = false;

                timeRot = 0;
            }
            else
                timeRot += Time.deltaTime;

        }
    }
    /// <summary>
    /// Base maximum health and stamina as set in the Inspector. Start captures them before
    /// LevelControl begins overwriting playerMaxHealth and maxStamina with level bonuses.
    /// </summary>
    float staminRef, healthRef;


    /// <summary>
    /// Resets the run. It loads the saved level, derives the maximum health and stamina from it and
    /// fills both, and records the bars' original sizes and positions that HUDControl scales from.
    /// </summary>
    void Start() {

        healthRef = playerMaxHealth;
        staminRef = maxStamina;
        // The static slow-motion flag is cleared because static fields keep their values across
        // scene loads.
        bulletTime = false;
        levelUPsplash.SetActive(false);
        playerMovement = true;
        level = SaveLoad.control.savedLevel;
        // Level is floored at 1 because LevelControl reads levels[level - 1].
        if (level <= 1)
        {
            level = 1;
        }
        
        maxStamina = staminRef + level / 100f;
        playerMaxHealth = healthRef + level;
        // playerHealth is static, so without this it would carry over from the previous scene.
        playerHealth = playerMaxHealth;
        stamina = maxStamina;
        playerAlive = true;
        gameOver.SetActive(false);

        UIzdrowieStartWidth = PasekZdrowia.rectTransform.sizeDelta.x;
        UIzdrowieStartHeight = PasekZdrowia.rectTransform.sizeDelta.y;
        UIzdrowieStartPosX = PasekZdrowia.rectTransform.localPosition.x;

        UIstaminaStartWidth = PasekStaminy.rectTransform.sizeDelta.x;
        UIstaminaStartHeight = PasekStaminy.rectTransform.sizeDelta.y;
        UIstaminaStartPosX = PasekStaminy.rectTransform.localPosition.x;

        XPbarStartWidth = levelBar.rectTransform.sizeDelta.x;
        XPbarStartHeight = levelBar.rectTransform.sizeDelta.y;
        XPbarStartPosX = levelBar.rectTransform.localPosition.x; 
        XPbarStartPosY = levelBar.rectTransform.localPosition.y; 

        ProgressBar.SetActive(false);
        WeponSelect();
    }

    void Update()
    {
        // The pause flag is copied first because the mobile button handlers check it between
        // frames.
        pauza = GlobalController.GetComponent<GlobalGameController>().pauza;
        PlayerAnimation();

        // Slow motion and stamina freeze while paused or after the mission is complete, but
        // animation and level checks still run.
        if (pauza == false && GlobalGameController.missionComplete == false)
        {
            BulletTime();
        }

        LevelControl();

        if (playerAlive == true)
        {
            HUDControl();
            PlayerMoveMobile();
            PlayerLookMobile();

            // After mission completion, health no longer ends the run.
            if (GlobalGameController.missionComplete == false)
                PlayerHealth();

        }

        else  //player dead
        {
            // While dead, the game-over panel is shown every frame, and the menu scene loads after
            // 3.5 seconds of scaled time.
            gameOver.SetActive(true);
                        
            if (timeToRestart >= 3.5f)
            {
                SceneManager.LoadScene("IsoShooterInGameMenu");
            }
            else
                timeToRestart += Time.deltaTime;
        }
    }
}
