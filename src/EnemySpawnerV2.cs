/*
 * While GlobalGameController.SpawnEnemies is true, spawns one copy of the inactive EnemySpawn
 * template each time the difficulty-shortened interval elapses. Positions go round-robin through
 * the twelve spawner transforms. The variant is chosen by writing one true flag onto the
 * template's EnemyAI before copying, so the clone's Start reads it. Each spawn raises the shared
 * EnemyIlosc count, which GlobalGameController compares with its limit.
 */
using UnityEngine;

public class EnemySpawnerV2 : MonoBehaviour {

    public GameObject EnemySpawn;

    public float SpawnTime;
    public float BaseSpawnTime;

    public Transform spawner1;
    public Transform spawner2;
    public Transform spawner3;
    public Transform spawner4;
    public Transform spawner5;
    public Transform spawner6;
    public Transform spawner7;
    public Transform spawner8;
    public Transform spawner9;
    public Transform spawner10;
    public Transform spawner11;
    public Transform spawner12;

    private float TimeAct;
    private float playerDistance;
    private bool spawn;
    private Vector3 Coor;
    private float SpreadX;
    private float SpreadZ;
    private float coorZ;
    private float coorX;
    /// <summary>
    /// Index of the next spawner, 1 to 12; it starts at 1 in Start.
    /// </summary>
    private int i;

    private float itemSpawnTimeAct;
    private GameObject Item;
    private float randomSpawnTime;

    void SpawnCoorGen()
    {
        // Wrapping before the lookup and incrementing after it gives the order 1, 2, …, 12, 1, …
        if (i > 12)
        {
            i = 1;
        }

        if (i==1)
        {
            Coor = spawner1.position;
        }

        if (i == 2)
        {
            Coor = spawner2.position;
        }

        if (i == 3)
        {
            Coor = spawner3.position;
        }

        if (i == 4)
        {
            Coor = spawner4.position;
        }

        if (i == 5)
        {
            Coor = spawner5.position;
        }

        if (i == 6)
        {
            Coor = spawner6.position;
        }

        if (i == 7)
        {
            Coor = spawner7.position;
        }

        if (i == 8)
        {
            Coor = spawner8.position;
        }

        if (i == 9)
        {
            Coor = spawner9.position;
        }

        if (i == 10)
        {
            Coor = spawner10.position;
        }

        if (i == 11)
        {
            Coor = spawner11.position;
        }

        if (i == 12)
        {
            Coor = spawner12.position;
        }

        i++;
    }

    void EnemyTypeGenerator()
    {
        // The integer Range excludes its upper bound, so the type is 1 to 10, each equally likely.
        int EnemyType = Random.Range(1, 11);

        if (EnemyType == 1)
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie1 = true;
        }
        else
        {
            // Every flag is written, not only the chosen one, so the previous pick on the template
            // is cleared and exactly one flag is true.
            EnemySpawn.GetComponent<EnemyAI>().zombie1 = false;
        }

        if (EnemyType == 2)
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie2 = true;
        }
        else
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie2 = false;
        }

        if (EnemyType == 3)
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie3 = true;
        }
        else
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie3 = false;
        }

        if (EnemyType == 4)
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie4 = true;
        }
        else
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie4 = false;
        }

        if (EnemyType == 5)
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie5 = true;
        }
        else
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie5 = false;
        }

        if (EnemyType == 6)
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie6 = true;
        }
        else
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie6 = false;
        }

        if (EnemyType == 7)
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie7 = true;
        }
        else
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie7 = false;
        }

        if (EnemyType == 8)
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie8 = true;
        }
        else
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie8 = false;
        }

        if (EnemyType == 9)
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie9 = true;
        }
        else
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie9 = false;
        }

        if (EnemyType == 10)
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie10 = true;
        }
        else
        {
            EnemySpawn.GetComponent<EnemyAI>().zombie10 = false;
        }
    }

    void SpawnEnemy()
    {
        // The interval is 0.1 + Base × (1 − DifficultyMulti/100): Base 2 at difficulty 50 gives
        // 1.1 s, and at 100 gives 0.1 s.
        SpawnTime = 0.1f + BaseSpawnTime - ((BaseSpawnTime / 100) * GlobalGameController.DifficultyMulti);

        if (TimeAct >= SpawnTime)
        {
            SpawnCoorGen();
            EnemyTypeGenerator();

            // Copies take the spawner object's own rotation; activating the copy runs its Start
            // with the flags already set.
            GameObject Instance = Instantiate(EnemySpawn, Coor, transform.rotation);
            Instance.SetActive(true);

            // Any time beyond SpawnTime is dropped, not carried into the next interval.
            TimeAct = 0;
            
            GlobalGameController.EnemyIlosc = GlobalGameController.EnemyIlosc + 1;
        }
        else
        {
            TimeAct = TimeAct + Time.deltaTime;
        }
        
        
    }

    // Use this for initialization
    void Start () {
        // The template is kept inactive so it never acts as an enemy itself.
        EnemySpawn.SetActive(false);
        i = 1;
    }
	
	// Update is called once per frame
	void Update () {
        if (GlobalGameController.SpawnEnemies == true)
        {
            SpawnEnemy();
        }
    }
}
