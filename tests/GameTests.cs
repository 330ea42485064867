/*
 * Plays the whole game through a host program, one xUnit test per behaviour, and checks scenes,
 * on-screen texts, statics of the game's scripts and what the save files hold. Every test class
 * derives from Play: its constructor starts the game on a fresh save folder and seeds Unity's
 * Random, and its Dispose deletes that folder. Input goes through Game.Run as typed commands
 * (click, drag, release, slide, wait), and state is read back by finding objects by name. Level
 * and Zombie set up a level and its enemies, and Load rereads the saves so that a test can see
 * what was written. Tests run one at a time because the player loop and the scripts keep their
 * state in statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as example/ does, at the menu, with saves in a fresh folder, and plays
// it through typed commands and frames.
public abstract class Play : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder and saves from
    /// one test cannot reach another.
    /// </summary>
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "isoshooter-" + Guid.NewGuid());

    protected Play()
    {
        // Random is seeded after Game.Start, so every draw made from here on repeats from run to
        // run.
        Game.Start(saves);
        UnityEngine.Random.InitState(1);
    }

    public void Dispose() => Directory.Delete(saves, true);

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Find<Text>(name).text;
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static isoShooterController Hero => Find<isoShooterController>("Player");
    protected static GlobalGameController Control => Find<GlobalGameController>("GlobalGameController");

    protected static void Run(params string[] lines)
    {
        // An empty reply means the command was taken, and any other reply fails the test, so a
        // test that expects a refusal calls Game.Run directly.
        foreach (string line in lines)
            Assert.Equal("", Game.Run(line));
    }

    // Loads the level with a saved weapon and a chosen power-up; the spawner stays off unless asked.
    protected static void Level(int weapon = 0, int powerUp = 8, bool spawn = false)
    {
        WeponSelectMenu.WeponID = weapon;
        SaveLoad.control.SaveWeapon();
        // 8 is the value for no power-up: the menu's NoPowerUp choice leaves powerUPID at 8.
        PowerUpMenu.powerUPID = powerUp;
        SceneManager.LoadScene("IsoShooter");
        // LoadScene only records the scene, which the player loop swaps in at the end of a frame,
        // and the second frame lets the new objects wake and start before the spawner is looked
        // up.
        Game.Wait(2 / 30f);
        // Disabling it after its Start keeps its Update from running, because the player loop
        // updates only enabled scripts.
        Find<EnemySpawnerV2>("EnemySpawner").enabled = spawn;
    }

    // The ground direction that pushing a stick up points to: away from the camera.
    protected static Vector3 Ahead
    {
        get
        {
            Vector3 f = Camera.main.transform.forward;
            // The camera's view is flattened onto the ground by dropping y and is then scaled to
            // length 1: a forward of (0.5, -0.7, 0.5) gives about (0.71, 0, 0.71).
            return new Vector3(f.x, 0, f.z).normalized;
        }
    }

    /// <summary>
    /// A 90° turn about the up axis, so an Ahead of (0, 0, 1) gives a Right of (1, 0, 0).
    /// </summary>
    protected static Vector3 Right => Quaternion.Euler(0, 90, 0) * Ahead;

    // A zombie of one kind, cloned from the spawner's template as the spawner does, and started.
    protected static EnemyAI Zombie(int kind, Vector3 offset)
    {
        GameObject template = Find<EnemySpawnerV2>("EnemySpawner").EnemySpawn;
        // Sets the public bool fields zombie1 to zombie10 so that only the one for kind is true,
        // and a kind outside 1 to 10 leaves all of them false. The template keeps this setting, so
        // zombies that the spawner clones later have the same kind.
        for (int k = 1; k <= 10; k++)
            typeof(EnemyAI).GetField("zombie" + k).SetValue(template.GetComponent<EnemyAI>(), k == kind);
        GameObject zombie = Object.Instantiate(template, Hero.transform.position + offset, Quaternion.identity);
        // The clone is activated and given one frame in which its Awake and Start run, and a kind
        // that destroys itself at once is already gone on return (see the kind 9 test).
        zombie.SetActive(true);
        Game.Wait(1 / 30f);
        return zombie.GetComponent<EnemyAI>();
    }

    /// <summary>
    /// An offset of 100 is full deflection straight up and aims along Ahead, since the joystick
    /// test shows that 50 gives 0.5.
    /// </summary>
    protected static void Shoot() => Run("drag Joy2 0 100", "release Joy2");

    /// <summary>
    /// Rereads the save files into SaveLoad.control's saved fields, so the assertions check what
    /// was written rather than what is in memory.
    /// </summary>
    protected static void Load() => SaveLoad.control.Load();
}

public class MenuTests : Play
{
    [Fact]
    public void First_start_writes_default_options_and_the_menu_leads_to_each_scene()
    {
        // The folder is fresh, so these are the defaults written on first start.
        Load();
        Assert.True(SaveLoad.control.optionSave);
        Assert.Equal((0.5f, 0.5f, 4), (SaveLoad.control.savedMusic, SaveLoad.control.savedSounds, SaveLoad.control.savedQualitySettings));

        isoShooterController.level = 7;
        SaveLoad.control.Save();
        Run("click Options");
        Assert.Equal("Opcje", Scene);
        Run("click Menu");
        Assert.Equal("Level: 7", TextOf("Level"));
        Run("click Weapons");
        Assert.Equal("WyborBroni", Scene);
        // After a weapon is picked and the test goes back to the menu, Play leads to the power-up
        // screen rather than into the level.
        Run("click GlockB", "click Menu", "click Play");
        Assert.Equal("PowerUps", Scene);
    }

    [Fact]
    public void Options_come_back_after_a_restart_and_reset_keeps_them()
    {
        isoShooterController.level = 12;
        isoShooterController.XP = 300;
        SaveLoad.control.Save();
        Run("click Options", "click Low", "slide Music 0.2", "slide Sounds 0.7", "click Menu");

        // Starts again on the same folder, so the options below are read back from what was saved.
        Game.Start(saves);
        Run("click Options");
        Assert.True(Find<Toggle>("Low").isOn);
        Assert.False(Find<Toggle>("High").isOn);
        Assert.Equal(0.2f, Find<Slider>("Music").value);
        Assert.Equal(0.7f, Find<Slider>("Sounds").value);

        // Reset zeroes the level, XP and weapon but keeps the options, and the Low choice is
        // stored as quality 0.
        Run("click Reset");
        Load();
        Assert.Equal((0, 0, 0), (SaveLoad.control.savedLevel, SaveLoad.control.savedXP, SaveLoad.control.savedWeaponID));
        Assert.Equal((0, 0.2f, 0.7f), (SaveLoad.control.savedQualitySettings, SaveLoad.control.savedMusic, SaveLoad.control.savedSounds));
    }

    [Fact]
    public void A_weapon_within_the_level_is_saved_and_one_above_it_is_refused()
    {
        isoShooterController.level = 5;
        SaveLoad.control.Save();
        // Level 5 is enough for DubeltowkaB, whose ID is 2, as the saved value below shows.
        Run("click Weapons", "click DubeltowkaB");
        Assert.Equal("DMG: 90  CLP: 2  SPD: FAST", TextOf("Stats"));
        Run("click Menu");
        Assert.Equal("IsoShooterInGameMenu", Scene);
        Load();
        Assert.Equal(2, SaveLoad.control.savedWeaponID);

        Run("click Weapons");
        Assert.True(Find<Toggle>("DubeltowkaB").isOn);
        // MosbergB needs level 10, which is above the saved 5, so the pick is refused: Menu then
        // resets the Stats text and the scene stays WyborBroni.
        Run("click MosbergB");
        Assert.Equal("REQUIRES LEVEL 10", TextOf("Stats"));
        Run("click Menu");
        Assert.Equal("SELECT WEAPON", TextOf("Stats"));
        Assert.Equal("WyborBroni", Scene);
    }

    [Fact]
    public void Watch_needs_a_pick_and_starts_the_level_with_it_while_continue_starts_without()
    {
        Run("click Play");
        // Watch stays disabled until a power-up is picked, and Continue is disabled once one is.
        Assert.Equal("Watch is not interactable", Game.Run("click Watch"));
        Run("click Regen");
        Assert.Equal("Continue is not interactable", Game.Run("click Continue"));
        Run("click Watch");
        Assert.Equal("IsoShooter", Scene);
        // Regen is power-up 4, and the wave label shows its number after PWID.
        Assert.Equal("Wave 0/PWID4", TextOf("Wave"));

        Run("click Pause", "click MenuButton", "click Play", "click NoPowerUp", "click Continue");
        Assert.Equal("IsoShooter", Scene);
        Assert.Equal(8, PowerUpMenu.powerUPID);
    }

    [Fact]
    public void One_music_player_outlives_scene_loads()
    {
        muzyka first = muzyka.Muza;
        Run("click Options", "click Menu");
        // Assert.Single fails unless exactly one muzyka exists and it returns that one, so the
        // scene loads neither duplicated nor replaced the player.
        Assert.Same(first, Assert.Single(Object.FindObjectsOfType<muzyka>()));
        Assert.True(first.GetComponent<AudioSource>().isPlaying);
    }
}

public class LevelTests : Play
{
    [Fact]
    public void The_move_stick_walks_away_from_the_camera_and_the_look_stick_turns_and_fires()
    {
        Level();
        Assert.True(Shown("Glock"));
        Assert.False(Shown("Ak47"));
        // The hero starts at the origin (see the pause test), so the dot product is the distance
        // walked along Ahead in one second of full stick.
        Run("drag Joy1 0 100", "wait 1", "release Joy1");
        Assert.InRange(Vector3.Dot(Hero.transform.position, Ahead), 5f, 6f);

        // Holding the look stick to the right turns the aim to Right and keeps firing. Kule reads
        // the clip size and then the rounds left, so 10/7 after a second means three shots.
        Run("drag Joy2 100 0", "wait 1");
        Assert.True(Vector3.Distance(Hero.playerRot.transform.forward, Right) < 0.01f);
        Assert.Equal("10/7", TextOf("Kule"));
    }

    [Fact]
    public void Joystick_offsets_are_scaled_by_half_the_size_and_capped_at_one()
    {
        Level();
        var stick = Find<Joystick>("Joy1");
        Run("drag Joy1 50 -50");
        // Screen x maps to world x and screen y to world z, each divided by 100: (50, -50) gives
        // (0.5, 0, -0.5), and 300 gives 3, which is capped to 1.
        Assert.Equal(new Vector3(0.5f, 0, -0.5f), stick.InputVector);
        Run("drag Joy1 300 0");
        Assert.Equal(new Vector3(1, 0, 0), stick.InputVector);
        Run("release Joy1");
        Assert.Equal(Vector3.zero, stick.InputVector);
    }

    [Theory]
    [InlineData(8, 70)]
    [InlineData(1, 40)]
    public void A_shot_takes_the_weapons_damage_doubled_by_power_up_1(int powerUp, float health)
    {
        Level(11, powerUp);
        EnemyAI zombie = Zombie(3, Ahead * 5);
        Shoot();
        Assert.Equal("30/29", TextOf("Kule"));
        // Zombies start with 100 health (see the shotgun test). Weapon 11 takes 30 and leaves 70,
        // and power-up 1 doubles the damage to 60 and leaves 40.
        Assert.Equal(health, zombie.Health);
    }

    [Fact]
    public void The_clip_empties_refills_after_the_reload_time_and_reload_discards_the_rest()
    {
        Level();
        Run("drag Joy2 0 100");
        // Fires for at most 150 frames of 1/30 s, which is five seconds, and stops as soon as the
        // clip shows empty.
        for (int frames = 0; frames < 150 && TextOf("Kule") != "10/0"; frames++)
            Game.Wait(1 / 30f);
        // The reload takes between 1.8 and 2.1 seconds: the clip is still empty and the bar still
        // shown after 1.8 seconds, and the clip is full and the bar gone 0.3 seconds later.
        Run("release Joy2", "wait 1.8");
        Assert.Equal("10/0", TextOf("Kule"));
        Assert.True(Shown("ReloadBar"));
        Run("wait 0.3");
        Assert.Equal("10/10", TextOf("Kule"));
        Assert.False(Shown("ReloadBar"));

        Shoot();
        // With 9 rounds left, Reload empties the clip for a new reload rather than topping it up.
        Run("click Reload");
        Assert.Equal("10/0", TextOf("Kule"));
    }

    [Fact]
    public void A_shotgun_shot_sends_every_pellet_and_a_burst_body_loses_its_parts()
    {
        Level(2);
        // At 1.2 units ahead every pellet of the spread hits.
        EnemyAI zombie = Zombie(3, Ahead * 1.2f);
        Shoot();
        Assert.Equal(8, Object.FindObjectsOfType<ParticleDieTime>().Count(p => p.name == "Blood(Clone)"));
        // Eight pellets at 90 each make 100 - 720 = -620, so health is not held at zero.
        Assert.Equal(100 - 8 * 90, zombie.Health);
        Assert.Equal("2/1", TextOf("Kule"));
        // Once the body bursts, no part tagged ZombieBody hangs under the Animator's transform.
        Assert.DoesNotContain(zombie.GetComponentInChildren<Animator>().transform.Cast<Transform>(), part => part.tag == "ZombieBody");
        Assert.True(Shown("ZombieExplosion(Clone)"));
    }

    [Fact]
    public void The_launchers_grenade_hurts_zombies_within_five_units()
    {
        Level(17);
        Zombie(3, Ahead * 6);
        // near stands 3 units to the side of the first zombie and far stands 9 units to its side.
        EnemyAI near = Zombie(3, Ahead * 6 + Right * 3), far = Zombie(3, Ahead * 6 + Right * 9);
        Shoot();
        Assert.Equal(100 - 75, near.Health);
        Assert.Equal(100, far.Health);
    }

    [Theory]
    [InlineData(8, 10)]
    [InlineData(6, 13)]
    public void The_spawner_fills_the_limit_and_a_kill_scores_and_frees_a_place(int powerUp, int xp)
    {
        Level(0, powerUp, true);
        Control.EnemyLimit = 2;
        // The huge health keeps the player alive through the 11 seconds that the spawner needs.
        isoShooterController.playerHealth = 1e6f;
        Run("wait 11");
        EnemyAI[] zombies = Object.FindObjectsOfType<EnemyAI>();
        // The spawner stops at EnemyLimit, so there are two zombies after 11 seconds and no more.
        Assert.Equal(2, zombies.Length);

        int before = isoShooterController.XP;
        // Health 0 counts as a kill at the next update. XP rises by 10, or by 13 with power-up 6
        // (10 × 1.3), bodyCount becomes 1, EnemyIlosc falls from 2 to 1 and the wave label reads
        // 1.
        zombies[0].Health = 0;
        Run("wait 0.1");
        Assert.Equal(before + xp, isoShooterController.XP);
        Assert.Equal((1, 1), (GlobalGameController.bodyCount, GlobalGameController.EnemyIlosc));
        Assert.Equal("Wave 1/PWID" + powerUp, TextOf("Wave"));
        // The freed place is filled again within 5.2 seconds.
        Run("wait 5.2");
        Assert.Equal(2, GlobalGameController.EnemyIlosc);
    }

    [Theory]
    [InlineData(8, 5)]
    [InlineData(5, 2.5f)]
    public void A_zombie_in_reach_drains_health_halved_by_power_up_5(int powerUp, float drain)
    {
        Level(0, powerUp);
        Zombie(3, Ahead);
        float before = isoShooterController.playerHealth;
        Run("wait 1");
        // One second in reach costs 5 health, or 2.5 with power-up 5, checked to two decimals.
        Assert.Equal(before - drain, isoShooterController.playerHealth, 2);
        // The health bar is 200 wide at 101 health and scales with it, so at 96 health it is about
        // 190.1 wide.
        Assert.Equal(200f / 101 * isoShooterController.playerHealth, Find<Image>("Health").rectTransform.sizeDelta.x, 0);
    }

    [Fact]
    public void Kind_9_bursts_into_smoke_that_hurts_the_player_once()
    {
        Level();
        EnemyAI zombie = Zombie(9, Ahead);
        float before = isoShooterController.playerHealth;
        // The kind 9 zombie has already destroyed itself during the one frame in Zombie and has
        // left its smoke.
        Assert.True(zombie == null);
        Assert.True(Shown("FartBomb(Clone)"));
        Run("wait 0.5");
        // Half a second in the smoke costs 10 health, and the burst counts as one body.
        Assert.Equal(before - 10, isoShooterController.playerHealth, 2);
        Assert.Equal(1, GlobalGameController.bodyCount);
    }

    [Fact]
    public void Kinds_and_difficulty_set_the_zombies_speed()
    {
        Level();
        float Covered(int kind)
        {
            // At 30 units ahead the zombie walks toward the hero for the whole second.
            EnemyAI zombie = Zombie(kind, Ahead * 30);
            Vector3 start = zombie.transform.position;
            Run("wait 1");
            // Destroy takes effect at the end of the next frame, so the position can still be
            // read, and each zombie is gone before the next one is measured.
            Object.Destroy(zombie.gameObject);
            return Vector3.Distance(start, zombie.transform.position);
        }
        float kind3 = Covered(3);
        Assert.Equal(2, kind3, 1);
        // Kind 3 covers about 2 units a second and kind 4 covers 1.5 times as much (about 3
        // units). With 50 bodies, kind 3 also moves 1.5 times as fast.
        Assert.Equal(2 * Covered(4) / 3, kind3, 2);
        GlobalGameController.bodyCount = 50;
        Assert.Equal(1.5f * kind3, Covered(3), 2);
    }

    [Fact]
    public void Bullet_time_slows_the_game_until_stamina_runs_out()
    {
        Level();
        Run("click BulletTime");
        Assert.Equal(0.25f, Time.timeScale);
        Run("wait 1");
        // After a second, stamina stands between 0.7 and 0.8; it runs out within the 4.5 seconds
        // waited, and bullet time ends with the time scale back at 1.
        Assert.InRange(Hero.stamina, 0.7f, 0.8f);
        Run("wait 3.5");
        Assert.False(isoShooterController.bulletTime);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Standing_in_a_crate_for_the_search_time_opens_it_and_leaving_starts_over()
    {
        Level();
        Transform crate = GameObject.Find("Crate").transform;
        Hero.transform.position = crate.position;
        Run("wait 2");
        // Two seconds in the crate fill the bar to between 0.6 and 0.7, so a search takes about
        // three seconds.
        Assert.InRange(Hero.ProgressBar.transform.localScale.x, 0.6f, 0.7f);
        Hero.transform.position = crate.position + Ahead * 5;
        Run("wait 0.1");
        // Stepping 5 units away hides the bar and drops the progress, which the next 2 seconds
        // confirm by not opening the crate.
        Assert.False(Hero.ProgressBar.activeSelf);

        Hero.transform.position = crate.position;
        Run("wait 2");
        Assert.Equal(" 0/15", TextOf("Crates"));
        Run("wait 1.2");
        // 3.2 seconds in all open the crate: the count reaches 1 of 15 and the hero gets 5 XP.
        Assert.Equal(" 1/15", TextOf("Crates"));
        Assert.Equal(5, isoShooterController.XP);
        Assert.False(Hero.ProgressBar.activeSelf);
        Assert.True(Shown("Opened"));
    }

    [Theory]
    [InlineData(8, 50, 75)]
    [InlineData(4, 30, 80)]
    [InlineData(8, 90, 101)]
    [InlineData(8, 101, 101)]
    public void A_medkit_heals_up_to_the_maximum_and_stays_at_full_health(int powerUp, float health, float healed)
    {
        Level(0, powerUp);
        // A medkit from the resources prefab, placed on the hero and renamed from its clone name.
        GameObject kit = Object.Instantiate(Find<GlobalGameController>("GlobalGameController").ZasobyPref.GetComponent<zasobyControl>().Apteczka,
            Hero.transform.position, Quaternion.identity);
        kit.SetActive(true);
        kit.name = "Apteczka";
        isoShooterController.playerHealth = health;
        Run("wait 0.1");
        // Health 50 heals 25, to 75, and power-up 4 doubles the heal, so 30 goes to 80. Health 90
        // stops at the maximum of 101, and at 101 nothing changes.
        Assert.Equal(healed, isoShooterController.playerHealth);
        // The kit is used up unless health was already full, in which case it stays.
        Assert.Equal(health == Hero.playerMaxHealth, kit != null);
    }

    [Fact]
    public void XP_past_the_threshold_raises_the_level_shows_the_splash_and_saves()
    {
        Level();
        // 1001 XP is past the threshold for level 2, and the next update raises the level, updates
        // the label and saves.
        isoShooterController.XP = 1001;
        Run("wait 0.1");
        Assert.Equal(2, isoShooterController.level);
        Assert.Equal("Lev: 2", TextOf("LevelText"));
        Assert.True(Shown("LevelUp"));
        Load();
        Assert.Equal((2, 1001), (SaveLoad.control.savedLevel, SaveLoad.control.savedXP));
        // The LevelUp splash is gone within 4.1 seconds.
        Run("wait 4.1");
        Assert.False(Shown("LevelUp"));
    }

    [Fact]
    public void Pause_stops_time_saves_and_shows_the_menu_button_and_pausing_again_resumes()
    {
        Level();
        isoShooterController.XP = 42;
        Run("click Pause");
        // At a time scale of 0 the player loop gives scripts a deltaTime of 0, so the stick below
        // moves the hero nowhere.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("MenuButton"));
        Load();
        Assert.Equal(42, SaveLoad.control.savedXP);
        Run("drag Joy1 0 100", "wait 1", "release Joy1");
        Assert.Equal(Vector3.zero, Hero.transform.position);

        Run("click Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("MenuButton"));
        Run("click Pause", "click MenuButton");
        Assert.Equal("IsoShooterInGameMenu", Scene);
    }

    [Fact]
    public void Death_saves_shows_game_over_and_returns_to_the_menu_after_3_5_seconds()
    {
        Level();
        isoShooterController.XP = 77;
        isoShooterController.playerHealth = 0;
        Run("wait 0.1");
        Assert.True(Shown("GameOver"));
        Load();
        Assert.Equal(77, SaveLoad.control.savedXP);
        Run("wait 3.2");
        // After death the game is still on the level at 3.3 seconds and back at the menu by 3.6
        // seconds.
        Assert.Equal("IsoShooter", Scene);
        Run("wait 0.3");
        Assert.Equal("IsoShooterInGameMenu", Scene);
    }

    [Fact]
    public void The_fifteenth_crate_completes_the_mission_and_continue_returns_to_the_menu()
    {
        Level();
        // With 14 crates already counted, the crate under the hero is the fifteenth, and 3.2
        // seconds covers its search.
        Control.iloscSkrzynek = 14;
        Hero.transform.position = GameObject.Find("Crate").transform.position;
        Run("wait 3.2");
        Assert.True(Shown("MissionComplete"));
        // Mission complete slows time to 0.2, and 5.2 seconds later the Koniec scene is up.
        Assert.Equal(0.2f, Time.timeScale);
        Run("wait 5.2");
        Assert.Equal("Koniec", Scene);
        Run("click Continue");
        Assert.Equal("IsoShooterInGameMenu", Scene);
    }

    [Fact]
    public void The_fps_label_is_drawn_and_blood_goes_after_its_die_time()
    {
        Level(11);
        Zombie(3, Ahead * 5);
        Shoot();
        // GUI.labels is emptied at the start of each frame, so it holds what OnGUI drew in the
        // last frame.
        Assert.Contains(GUI.labels, label => label.EndsWith("fps)"));
        Run("wait 1.8");
        Assert.True(Shown("Blood(Clone)"));
        // The blood goes between 1.8 and 2.0 seconds after the shot.
        Run("wait 0.2");
        Assert.False(Shown("Blood(Clone)"));
    }
}
