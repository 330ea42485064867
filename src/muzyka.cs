/*
 * Plays a background clip from a single object that persists across scene loads, restarting the
 * clip whenever it stops and applying Opcje.musicVolume every frame.
 */
using UnityEngine;

public class muzyka : MonoBehaviour {
    public AudioClip muzyczka;
    AudioSource sound;
    public static muzyka Muza;
    /// <summary>
    /// Keeps the first instance and destroys any later copy.
    /// </summary>
    void Awake()
    {
        if (Muza == null)
        {
            DontDestroyOnLoad(gameObject);
            Muza = this;
        } else if (Muza != this)
        {
            Destroy(gameObject);
        }
    }

    AudioClip muz;

    // Use this for initialization
    void Start () {
        sound = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
        sound.volume = Opcje.musicVolume;
        if (!sound.isPlaying)
        {
            sound.PlayOneShot(muzyczka, 0.4f);
        }
    }
}
