/*
 * A grenade blast: on its first frame it plays the explosion sound and deals half its damage to
 * each EnemyAI found within 5 units. It then hides its sprite after 0.3 seconds and destroys
 * itself after 2.5.
 */
using UnityEngine;

public class granat : MonoBehaviour {

    public float damage;
    public AudioClip explosion;
    private bool Wybuch;
    float explosionTime;
    private AudioSource Sound;
    


    void Explosion()
    {
        Sound.PlayOneShot(explosion, 0.4f);
        // The sphere has radius 5 around the grenade's own position. With damage 100, each EnemyAI
        // found receives 50.
        Collider[] wszyscy = Physics.OverlapSphere(gameObject.transform.position, 5);
        foreach(Collider collider in wszyscy)
        {
            EnemyAI skrypt = collider.GetComponent<EnemyAI>();
            if(skrypt != null)
            {
                skrypt.ExplosionDamage(damage * 0.5f);
            }
        }

    }

    void SoundPitch()
    {
        Sound.volume = Opcje.soundVolume;
        if (isoShooterController.bulletTime)
        {
            Sound.pitch = 0.5f;
        }
        else
        {
            Sound.pitch = 1f;
        }
    }
    // Use this for initialization
    void Start () {
        Sound = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {

        SoundPitch();
        // Runs in the first Update rather than in Start, after Start has fetched the AudioSource
        // that Explosion plays through.
        if (!Wybuch)
        {
            Explosion();
            Wybuch = true;
        }

        if(explosionTime <= 3)
        {
            explosionTime += Time.deltaTime;
        }

        if(explosionTime >= 0.3f)
        {
            GetComponent<SpriteRenderer>().enabled = false;
        }
        
        // The object lasts more than two seconds past the hidden sprite, so its AudioSource keeps
        // playing the clip until then.
        if(explosionTime >= 2.5f)
        {
            Destroy(gameObject);
        }
        
	
	}
}
