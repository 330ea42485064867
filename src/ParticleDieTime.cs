using UnityEngine;

/// <summary>
/// Removes its object after dieTime seconds of scaled time, so a time scale of 0 holds it.
/// </summary>
public class ParticleDieTime : MonoBehaviour {

    public float dieTime;
    private float dieTimeAct;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (dieTimeAct>=dieTime)
        {
            Destroy(gameObject);
        }
        else
        {
            dieTimeAct = dieTimeAct + Time.deltaTime;
        }
		
	}
}
