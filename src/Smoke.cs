/*
 * A short-lived smoke cloud: it plays a sound when it appears, hurts the player at most once while
 * overlapping them, and removes itself after about 0.7 seconds.
 */
using UnityEngine;

public class Smoke : MonoBehaviour {

    public float damage;
    private bool Wybuch;
    float explosionTime;
    private AudioSource sound;
    public AudioClip fart;
    




    void OnTriggerStay(Collider collision)
    {
        // Wybuch limits the hit to the first frame of contact. Because the damage is scaled by
        // Time.deltaTime, that one hit takes about damage/60 at 60 frames per second.
        if (collision.gameObject.tag == "Player" && !Wybuch)
        {
            isoShooterController.playerHealth -= damage * Time.deltaTime;
            Wybuch = true;
        }
    }

    void Sound(AudioClip clip, float volume)
    {
        sound.PlayOneShot(clip, volume);
    }

    void SoundPitch()
    {
        sound.volume = Opcje.soundVolume;
        if (isoShooterController.bulletTime)
        {
            sound.pitch = 0.5f;
        }
        else
        {
            sound.pitch = 1f;
        }
    }
    // Use this for initialization
    void Start () {
        Wybuch = false;
        sound = GetComponent<AudioSource>();
        Sound(fart, 0.2f);
    }
	
	// Update is called once per frame
	void Update () {

        SoundPitch();

        // Time accumulates while it is at or below 0.7 s, and the object is destroyed on the first
        // frame after it passes that.
        if (explosionTime <= 0.7f)
        {
            explosionTime += Time.deltaTime;
        }
        
        else if(explosionTime >= 0.7f)
        {
            Destroy(gameObject);
        }
	}
}
