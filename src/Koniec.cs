using UnityEngine;
using UnityEngine.SceneManagement;

public class Koniec : MonoBehaviour {

    /// <summary>
    /// Returns to the in-game menu after the level ends.
    /// </summary>
    public void CONTINUE()
    {
        SceneManager.LoadScene("IsoShooterInGameMenu");
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
