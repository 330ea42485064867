// Plays Unity's part for the game's scripts: when SceneManager loads a scene, this builds its
// objects in code, with every public field that the scripts read. No art and no Unity scene
// files; the numbers (health, speeds, damage, times, sizes, positions) are the example's own.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects when Program's sceneLoaded handler passes the scene name; most
/// fields are assigned directly, and those whose names are built from strings go through Set by
/// reflection.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Zombies are put on this layer, and the player's and every weapon's toHIT mask is 1 &lt;&lt;
    /// 8, that is 256, so each mask holds only this layer's bit.
    /// </summary>
    const int ZombieLayer = 8;
    /// <summary>
    /// The canvas of the scene being built; every Build replaces it, and Ui parents objects to it
    /// when no parent is given.
    /// </summary>
    static Transform canvas;

    // Name, damage, clip and speed, as the weapon menu shows them.
    static readonly string[] Arms = { "Glock 20 10 MEDIUM", "Dubeltowka 90 2 FAST", "DesertEagle 30 9 MEDIUM", "mosberg 90 8 SLOW",
        "Mac 13 30 FAST", "benelli 90 8 FAST", "mp5 15 30 FAST", "UMP45 20 30 FAST", "KrissVector 25 30 FAST", "MP90 20 50 FAST",
        "Ak47 30 30 FAST", "M4 35 30 FAST", "Thomson 30 75 FAST", "Saiga12 90 10 FAST", "Scar 50 20 FAST", "G36 40 50 FAST",
        "Granatnik 150 1 SLOW", "AA12 90 20 FAST", "GranatnikX6 150 6 FAST", "M60 60 100 FAST" };
    /// <summary>
    /// Matched exactly against the first word of each Arms entry, so case counts: mosberg here must
    /// match mosberg there.
    /// </summary>
    static readonly string[] Shotguns = { "Dubeltowka", "mosberg", "benelli", "Saiga12", "AA12" };

    public static void Build(string scene)
    {
        // Every scene gets a SaveLoad; by its Awake, only the first one is kept across loads, and
        // each later one destroys itself.
        new GameObject("SaveLoad", typeof(SaveLoad));
        canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        // A name not listed here gets only the SaveLoad and the empty canvas.
        switch (scene)
        {
            case "IsoShooterInGameMenu": Menu(); break;
            case "Opcje": Options(); break;
            case "WyborBroni": Weapons(); break;
            case "PowerUps": PowerUps(); break;
            case "IsoShooter": Level(); break;
            case "Koniec": End(); break;
        }
    }

    static void Menu()
    {
        new GameObject("muzyka", typeof(AudioSource), typeof(muzyka)).GetComponent<muzyka>().muzyczka = new AudioClip("music", 60);
        var menu = new GameObject("InGameMenu", typeof(InGameMenuControl)).GetComponent<InGameMenuControl>();
        menu.Level = Label("Level", 640, 500);
        Button("Play", 640, 400, menu.NextLevel);
        Button("Options", 640, 330, menu.OpcjeMenu);
        Button("Weapons", 640, 260, menu.weponSelect);
        Button("Quit", 640, 190, menu.WyjscieZGry);
    }

    static void Options()
    {
        var options = new GameObject("Opcje", typeof(Opcje)).GetComponent<Opcje>();
        // The toggle's new value is ignored: turning either toggle on or off calls its quality
        // method.
        options.lowButt = Toggle("Low", 540, 450, on => options.LowQuality());
        options.highButt = Toggle("High", 740, 450, on => options.HighQuality());
        options.music = Ui<Slider>("Music", 640, 350);
        options.sounds = Ui<Slider>("Sounds", 640, 280);
        Button("Menu", 540, 150, options.DoMenu);
        Button("Reset", 740, 150, options.ResetujGre);
    }

    static void Weapons()
    {
        var menu = new GameObject("WeponSelectMenu", typeof(WeponSelectMenu)).GetComponent<WeponSelectMenu>();
        // Each entry holds an object name, which is also the name of a public field of
        // WeponSelectMenu, and the name of one of its public methods.
        string[] toggles = { "GlockB Glock", "DubeltowkaB Dubeltowka", "DesertEagleB DesertEagle", "MosbergB Mosberg", "Mac10B Mac10",
            "BenelliB Benelli", "Mp5B MP5", "UMP45B UMP45", "KrissVectorB KrissVector", "MP90B MP90", "Ak47B Ak47", "M4B M4",
            "ThomsonB Thomson", "SaigaB Saiga12", "ScarB Scar", "G36B G36", "GranatnikB Granatnik", "AA12B AA12",
            "GranatnikX6B GranatnikX6", "M60B M60" };
        for (int i = 0; i < toggles.Length; i++)
        {
            string[] pair = toggles[i].Split(' ');
            // Looked up once per toggle, outside the listener; a method with one parameter is
            // passed the toggle's new value, and any other is called with no arguments.
            var method = typeof(WeponSelectMenu).GetMethod(pair[1]);
            // Five toggles a row, 220 apart from x 200, with rows 80 apart downward from y 500:
            // toggle 7 lands at x 640, y 420.
            Set(menu, pair[0], Toggle(pair[0], 200 + i % 5 * 220, 500 - i / 5 * 80,
                on => method.Invoke(menu, method.GetParameters().Length == 1 ? new object[] { on } : null)));
        }
        menu.Level = Label("Level", 640, 650);
        menu.Stats = Label("Stats", 640, 150);
        Button("Menu", 640, 60, menu.MenuGlowne);
    }

    static void PowerUps()
    {
        var menu = new GameObject("PowerUpMenu", typeof(RewardedVideo), typeof(PowerUpMenu)).GetComponent<PowerUpMenu>();
        menu.Stats = Label("Stats", 640, 600);
        menu.Stats2 = Label("Stats2", 640, 560);
        menu.debug = Label("debug", 60, 700);
        // The picks and the Watch and Continue buttons below are children of this image, so their
        // positions are local to it: Damage at (-345, 100) sits at (295, 400) on the canvas.
        menu.Menu = Ui<Image>("Menu", 640, 300).gameObject;
        menu.Loading = Label("Loading", 640, 360, "LOADING...").gameObject;
        // Loading starts hidden.
        menu.Loading.SetActive(false);
        // Each entry is a button name and the name of the PowerUpMenu method that its click calls.
        string[] picks = { "Damage damage", "Energy energy", "EnergyLevel energyLev", "Regen regen", "Shield shield", "XP XPboost", "Search Search", "NoPowerUp Continue" };
        for (int i = 0; i < picks.Length; i++)
        {
            string[] pair = picks[i].Split(' ');
            // CreateDelegate binds menu's instance method of that name, so the method must take no
            // arguments and return void to fit UnityAction; four buttons a row, 230 apart, with
            // rows 80 apart.
            Button(pair[0], -345 + i % 4 * 230, 100 - i / 4 * 80, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), menu, pair[1]), menu.Menu.transform);
        }
        menu.WatchButton = Button("Watch", -120, -150, menu.StartGame, menu.Menu.transform);
        menu.ContinueButton = Button("Continue", 120, -150, menu.StartGameWithoutPU, menu.Menu.transform);
    }

    static void Level()
    {
        // GlobalGameController starts first: it sets the level that the player's Start then reads.
        var control = new GameObject("GlobalGameController", typeof(GlobalGameController));
        var game = control.GetComponent<GlobalGameController>();
        var player = new GameObject("Player", typeof(CharacterController), typeof(AudioSource), typeof(isoShooterController)) { tag = "Player" };
        var hero = player.GetComponent<isoShooterController>();
        player.GetComponent<CharacterController>().center = Vector3.up;

        game.EnemyLimit = 8;
        game.ileSkrzyn = Label("Crates", 1180, 690);
        game.DzienCounterText = Label("Wave", 1180, 660);
        game.MissionComplete = Label("MissionComplete", 640, 420, "MISSION COMPLETE").gameObject;
        game.MenuButton = Button("MenuButton", 640, 300, hero.DoMenu);
        Button("Pause", 1230, 690, game.Pauza);
        // Fills fields SpawnPoint1 to SpawnPoint15 with crate spots on a ring of radius 8 around
        // the origin.
        for (int i = 1; i <= 15; i++)
            Set(game, "SpawnPoint" + i, Make("CrateSpot" + i, null, Ring(i, 15, 8)).transform);

        var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        camera.transform.position = new Vector3(10, 14, -10);
        // Tilted 45 degrees down and turned -45 degrees about y, from a point above and to one
        // side of the origin, for an isometric view.
        camera.transform.rotation = Quaternion.Euler(45, -45, 0);

        // Both sticks are 200 by 200, so a touch 100 units from a stick's centre gives full input.
        hero.moveJoystick = Bar("Joy1", 200, 200, 200, 200).gameObject;
        hero.moveJoystick.AddComponent<Joystick>();
        hero.lookJoystick = Bar("Joy2", 1080, 200, 200, 200).gameObject;
        hero.lookJoystick.AddComponent<Joystick>();
        // Kule sits at the centre of the Clip image, so it is found as Canvas/Clip/Kule.
        Label("Kule", 0, 0, "", Ui<Image>("Clip", 1180, 60).transform);
        hero.PasekZdrowia = Bar("Health", 120, 690, 200, 20);
        hero.PasekStaminy = Bar("Stamina", 120, 660, 200, 20);
        hero.levelBar = Bar("LevelBar", 640, 700, 300, 10);
        hero.levelCounter = Label("LevelText", 640, 670);
        Button("Reload", 1180, 330, hero.MobileReload);
        Button("BulletTime", 1180, 420, hero.BulletTimeMobileButton);
        // Not stored on the player: the crate's search script gets it as domIco below.
        Image crateIcon = Bar("CrateIcon", 640, 360, 30, 30);
        hero.gameOver = Label("GameOver", 640, 360, "GAME OVER").gameObject;
        hero.levelUPsplash = Label("LevelUp", 640, 480, "LEVEL UP").gameObject;
        hero.ProgressBar = Bar("ProgressBar", 640, 250, 100, 10).gameObject;
        // Both bars are 100 wide with an x scale of 2, so show reports them as x2.
        hero.ProgressBar.transform.localScale = new Vector3(2, 1, 1);
        hero.Reloadbar = Bar("ReloadBar", 640, 230, 100, 10).gameObject;
        hero.Reloadbar.transform.localScale = new Vector3(2, 1, 1);

        hero.playerMaxHealth = 100;
        hero.maxStamina = 1;
        hero.playerSlowSpeed = 5;
        hero.playerMaxSpeed = 10;
        hero.toHIT = 1 << ZombieLayer;
        hero.GlobalController = control;
        hero.kamera = camera;
        hero.Sound = player.GetComponent<AudioSource>();
        hero.levelUP = new AudioClip("level up", 1.5f);
        hero.medkit = new AudioClip("medkit", 0.5f);
        // The weapons below are parented to this child, so they turn with it.
        hero.playerRot = Make("playerRot", player.transform, Vector3.zero, typeof(Animator));

        var blood = new GameObject("Blood", typeof(ParticleDieTime));
        blood.GetComponent<ParticleDieTime>().dieTime = 2;
        var grenade = new GameObject("Grenade", typeof(AudioSource), typeof(SpriteRenderer), typeof(granat));
        grenade.GetComponent<granat>().explosion = new AudioClip("explosion", 1.5f);
        // Both stay inactive; every weapon holds a reference to these two objects.
        blood.SetActive(false);
        grenade.SetActive(false);
        foreach (string arm in Arms)
        {
            // An entry such as Ak47 30 30 FAST gives damage 30, magSize 30 and a 0.15 second
            // cooldown; SLOW gives 1 and MEDIUM 0.4.
            string[] a = arm.Split(' ');
            var weapon = Make(a[0], hero.playerRot.transform, Vector3.zero, typeof(BronController));
            weapon.SetActive(false);
            var gun = weapon.GetComponent<BronController>();
            gun.lufa = Make("Barrel", weapon.transform, new Vector3(0, 1.1f, 0.6f));
            gun.muzzle = Make("Muzzle", gun.lufa.transform, Vector3.zero);
            gun.tempLufa = Make("Helper", weapon.transform, Vector3.zero).transform;
            gun.damage = float.Parse(a[1]);
            gun.magSize = int.Parse(a[2]);
            gun.weaponCooldown = a[3] == "SLOW" ? 1 : a[3] == "MEDIUM" ? 0.4f : 0.15f;
            gun.reloadTime = 2;
            gun.BBCount = 8;
            gun.toHIT = 1 << ZombieLayer;
            gun.blood = blood;
            gun.Granat = grenade;
            // Exactly one of shotgun, granat and bullet is true: the five shotguns, the two names
            // starting with Granatnik, and the thirteen others.
            gun.shotgun = Shotguns.Contains(a[0]);
            gun.granat = a[0].StartsWith("Granatnik");
            gun.bullet = !gun.shotgun && !gun.granat;
            gun.Sound = weapon.AddComponent<AudioSource>();
            gun.Sound_2 = Make("ReloadSound", weapon.transform, Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
            gun.shot = new AudioClip(a[0] + " shot", 0.2f);
            gun.reload = new AudioClip(a[0] + " reload", 1);
            // The weapon's name from Arms must be a public field of isoShooterController, with the
            // same case.
            Set(hero, a[0], weapon);
        }

        // The crate is built inactive; its box collider stays solid, while the 1.5 radius sphere
        // becomes a trigger around it.
        var crate = new GameObject("Crate", typeof(AudioSource), typeof(MeshRenderer), typeof(BoxCollider), typeof(SphereCollider), typeof(zasobyControl));
        crate.SetActive(false);
        crate.GetComponent<SphereCollider>().isTrigger = true;
        crate.GetComponent<SphereCollider>().radius = 1.5f;
        var search = crate.GetComponent<zasobyControl>();
        search.Player = player;
        search.GameControl = control;
        search.searchTime = 3;
        search.domIco = crateIcon;
        search.CrateBreak = new AudioClip("crate break", 0.5f);
        search.otwarta = Make("Opened", crate.transform, Vector3.zero);
        // The Apteczka child has its own trigger sphere, radius 1.
        search.Apteczka = Make("Apteczka", crate.transform, Vector3.zero, typeof(SphereCollider));
        search.Apteczka.GetComponent<SphereCollider>().isTrigger = true;
        search.Apteczka.GetComponent<SphereCollider>().radius = 1;
        game.ZasobyPref = crate;

        var spawner = new GameObject("EnemySpawner", typeof(EnemySpawnerV2)).GetComponent<EnemySpawnerV2>();
        spawner.BaseSpawnTime = 5;
        // Zombie spots sit on a ring of radius 20, outside the crate ring of radius 8, in fields
        // spawner1 to spawner12.
        for (int i = 1; i <= 12; i++)
            Set(spawner, "spawner" + i, Make("ZombieSpot" + i, null, Ring(i, 12, 20)).transform);
        // Layer 8 puts zombies under the toHIT masks set above.
        var zombie = new GameObject("Zombie", typeof(CharacterController), typeof(AudioSource), typeof(EnemyAI)) { tag = "zombie", layer = ZombieLayer };
        zombie.SetActive(false);
        zombie.GetComponent<CharacterController>().center = Vector3.up;
        var ai = zombie.GetComponent<EnemyAI>();
        ai.Player = player;
        ai.Health = 100;
        ai.zombieDamage = 5;
        ai.BaseSpeed = 2;
        // Each name is both an EnemyAI field and part of its clip's name, so show lists it as
        // zombie deathSound and so on.
        foreach (string clip in new[] { "deathSound", "deathSound2", "deathSound3", "splatter", "talk", "talk2", "talk3" })
            Set(ai, clip, new AudioClip("zombie " + clip, 1));
        var body = Make("Body", zombie.transform, Vector3.zero, typeof(Animator));
        // Head and Torso carry the ZombieBody tag; Head is 1.7 up and Torso 1 up, both under Body.
        Make("Head", body.transform, new Vector3(0, 1.7f, 0)).tag = "ZombieBody";
        Make("Torso", body.transform, Vector3.up).tag = "ZombieBody";
        for (int i = 1; i <= 10; i++)
            Set(ai, "Zombie" + i, Make("Zombie" + i, zombie.transform, Vector3.zero));
        ai.ZombieExplosion = Make("ZombieExplosion", zombie.transform, Vector3.zero, typeof(ParticleDieTime));
        ai.ZombieExplosion.GetComponent<ParticleDieTime>().dieTime = 2;
        // FartBomb starts inactive, with a trigger sphere of radius 3 and Smoke damage of 300.
        ai.FartBomb = Make("FartBomb", zombie.transform, Vector3.zero, typeof(AudioSource), typeof(SphereCollider), typeof(Smoke));
        ai.FartBomb.SetActive(false);
        ai.FartBomb.GetComponent<SphereCollider>().isTrigger = true;
        ai.FartBomb.GetComponent<SphereCollider>().radius = 3;
        ai.FartBomb.GetComponent<Smoke>().damage = 300;
        ai.FartBomb.GetComponent<Smoke>().fart = new AudioClip("fart", 1);
        spawner.EnemySpawn = zombie;

        new GameObject("FPSCounter", typeof(FPSCounter));
    }

    static void End()
    {
        var end = new GameObject("Koniec", typeof(Koniec)).GetComponent<Koniec>();
        Label("Title", 640, 450, "LEVEL COMPLETE");
        Button("Continue", 640, 300, end.CONTINUE);
    }

    /// <summary>
    /// Points evenly spaced on a circle in the x-z plane at height 0; with count 12 and radius 20,
    /// i = 3 gives about (0, 0, 20), and i = count gives the same point as i = 0, (radius, 0, 0).
    /// </summary>
    static Vector3 Ring(int i, int count, float radius) =>
        new Vector3(radius * MathF.Cos(2 * MathF.PI * i / count), 0, radius * MathF.Sin(2 * MathF.PI * i / count));

    /// <summary>
    /// GetField with no flags finds only public fields; a name that matches none gives null, and
    /// SetValue then throws.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

    /// <summary>
    /// SetParent with false keeps local values, and then the local position is set; a null parent
    /// leaves the object at the root, where local and world positions agree.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 at, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = at;
        return go;
    }

    /// <summary>
    /// Adding RectTransform makes the object's transform a RectTransform; a null parent puts the
    /// object on the current scene's canvas.
    /// </summary>
    static T Ui<T>(string name, float x, float y, Transform parent = null) where T : Component =>
        Make(name, parent ?? canvas, new Vector3(x, y, 0), typeof(RectTransform), typeof(T)).GetComponent<T>();

    static Text Label(string name, float x, float y, string text = "", Transform parent = null)
    {
        var label = Ui<Text>(name, x, y, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The size goes to sizeDelta, which Joystick halves to scale a touch and which show prints for
    /// each bar.
    /// </summary>
    static Image Bar(string name, float x, float y, float width, float height)
    {
        var bar = Ui<Image>(name, x, y);
        bar.rectTransform.sizeDelta = new Vector2(width, height);
        return bar;
    }

    static GameObject Button(string name, float x, float y, UnityAction onClick, Transform parent = null)
    {
        var button = Ui<Button>(name, x, y, parent);
        // Returns the object rather than the Button, so callers can store it in GameObject fields
        // such as MenuButton.
        button.onClick.AddListener(onClick);
        return button.gameObject;
    }

    static GameObject Toggle(string name, float x, float y, UnityAction<bool> onChange)
    {
        var toggle = Ui<Toggle>(name, x, y);
        toggle.onValueChanged.AddListener(onChange);
        return toggle.gameObject;
    }
}
