/*
 * Runs a lootable crate. While the player stands in its trigger, a countdown shrinks the player's
 * progress bar; at zero the crate may spawn a medkit, counts itself in GlobalGameController, adds
 * 5 XP, swaps to its opened model and destroys itself 5 seconds later. Leaving the trigger resets
 * the countdown. An on-screen icon points toward the crate while it is far from the player.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class zasobyControl : MonoBehaviour {

    public GameObject Apteczka, Player;
    public float searchTime;
    float searchTimeAct;
    bool ItemSpawned;
    float skalaX;
    float skalaXmulti;
    int itemID;
    public Image domIco;
    Vector3 screenPos;

    public GameObject GameControl;

    public GameObject otwarta;
    public AudioClip CrateBreak;

    bool skrzyniaOtwarta = false;
    float timeToDie = 0.0f;

    AudioSource Sound;

    void OnTriggerStay(Collider collision)
    {
        if (collision != null && collision.gameObject.tag == "Player" && ItemSpawned == false)
        {
            ItemSearch();
        }
    }

    void OpenCrate()
    {
        Sound.PlayOneShot(CrateBreak, 0.2f);
    }

    void SoundPitch()
    {
        Sound.volume = Opcje.soundVolume;
        if (isoShooterController.bulletTime == true)
        {
            Sound.pitch = 0.5f;
        }
        else
        {
            Sound.pitch = 1;
        }
    }

    void OnTriggerExit(Collider collision)
    {
        if (collision != null && collision.gameObject.tag == "Player" && ItemSpawned == false)
        {
            searchTimeAct = searchTime;
            Player.GetComponent<isoShooterController>().ProgressBar.SetActive(false);
        }
    }

    void IconControl()
    {
        Vector3 direction = Player.transform.position - transform.position;
        // Rotating the player-to-crate offset 45 degrees about Y lines it up with the isometric
        // screen axes. Beyond 8 units sideways or 12 deep, the crate counts as off screen.
        screenPos = Quaternion.AngleAxis(45, Vector3.up) * direction;

        if (screenPos.x < -8 || screenPos.x > 8 || screenPos.z < -12 || screenPos.z > 12)
         {
            domIco.enabled = true;
            // Each unit maps to 50 pixels, clamped to 30 pixels inside the screen edge. For
            // example, x = 10 on an 800-pixel-wide screen gives -500, which is clamped to -370.
            domIco.rectTransform.localPosition = new Vector3(Mathf.Clamp(screenPos.x * -50, -Screen.width / 2 +30, Screen.width / 2 -30),
                                                                                                                                       Mathf.Clamp(screenPos.z * -50, -Screen.height / 2 +30, Screen.height / 2 -30), 0);

        }
        else
            domIco.enabled = false;
    }

	// Use this for initialization
	void Start () {
        Sound = GetComponent<AudioSource>();

		otwarta.SetActive(false);
		Apteczka.SetActive(false);
		skalaX = 2;
		// The bar's x scale runs from 2 down to 0. With searchTime 4 the factor is 0.5, so after 1
		// second, 3 seconds remain and the scale is 1.5.
		skalaXmulti = skalaX / searchTime;
		searchTimeAct = searchTime;
	}

	void ItemSearch()
	{
	    

		if (searchTimeAct <= 0 && ItemSpawned == false)
		{
            

            int ItemRand;

            // Integer Random.Range excludes the upper bound, so a medkit (a roll of 1) comes one
            // time in three with power-up 7 and one in six otherwise.
            if (PowerUpMenu.powerUPID == 7)
                ItemRand = Random.Range(1,4);
            else
            ItemRand = Random.Range(1,7);

            if (ItemRand == 1)
            {
                GameObject Item = Instantiate(Apteczka, transform.position, Apteczka.transform.rotation);
                Item.SetActive(true);
                Item.name = Apteczka.name;
                // ItemSpawned is set only when a medkit spawns. In either case, disabling the
                // colliders below is what ends further searches.
                ItemSpawned = true;
            }

            Player.GetComponent<isoShooterController>().ProgressBar.SetActive(false);
            GameControl.GetComponent<GlobalGameController>().ZasobSpawned = false;
            GameControl.GetComponent<GlobalGameController>().iloscSkrzynek += 1;
            isoShooterController.XP += 5;
            OpenCrate();

            GetComponent<MeshRenderer>().enabled = false;
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<SphereCollider>().enabled = false;
            otwarta.SetActive(true);
            skrzyniaOtwarta = true;


        }
		else
		{
			Player.GetComponent<isoShooterController>().ProgressBar.SetActive(true);
			searchTimeAct -= Time.deltaTime;
			skalaX = (searchTimeAct) * skalaXmulti;
			Player.GetComponent<isoShooterController>().ProgressBar.transform.localScale = new Vector3(skalaX, Player.GetComponent<isoShooterController>().ProgressBar.transform.localScale.y,
                    Player.GetComponent<isoShooterController>().ProgressBar.transform.localScale.z);
        }
	}
	// Update is called once per frame
	void Update () {
        SoundPitch();
        IconControl();

        if (skrzyniaOtwarta)
        {
            if (timeToDie >= 5.0f)
            {
                Destroy(gameObject);
            } else
                timeToDie += Time.deltaTime;
        }
    }
}
