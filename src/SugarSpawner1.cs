/*
 * Title-screen version of the spawner. While canSpawn is true, which TitleScreen sets, it emits
 * parts at spawnRate per second, with no count limit and no game-state checks. Each part is marked
 * isOnTitle, so it follows tilt and reports its sounds to TitleScreen. Each part also gets a
 * random uniform size.
 */
using System;
using UnityEngine;

public class SugarSpawner1 : MonoBehaviour
{
    public bool canSpawn;
    private int currentSugarSpawn;
    public float spawnRate = 3;
    private bool doneSpawn;
    private float spawnTimer;
    private float spawnTimerMax;

    public GameObject spawnObj;
    public Transform spawnPoint;
    public GameObject areaEffector;
    public bool useAreaEffector;
    private int maxSugarSpawn = 200;
    public float spawnerRadius = 0.5f;
    
    private GameObject gameManager;
    private bool gameStarted;
    private bool gamePaused;
    private bool gameDone;
    public GameObject bar;

	// Use this for initialization
	void Start ()
    {
        // A rate of 3 gives one part about every 0.333 s.
        spawnTimerMax = 1 / spawnRate;
        if (!useAreaEffector) { areaEffector.SetActive(false); }

    }

    // Update is called once per frame
    void Update () {
        if(canSpawn) { CheckSpawn(); }

	}

    void CheckSpawn()
    {
        // Fires at most once per frame; time past the interval is discarded when the timer resets.
        if(spawnTimer + Time.deltaTime < spawnTimerMax)
        {
            spawnTimer += Time.deltaTime;
        }
        else
        {
            spawnTimer = 0;
            currentSugarSpawn += 1;
            Spawn();
        }
    }

    void Spawn()
    {
        //Instantiate spawn object
        GameObject spawned = Instantiate(spawnObj);
        //set location
        Vector3 pos = new Vector3(
            UnityEngine.Random.insideUnitSphere.x * spawnerRadius,
            UnityEngine.Random.insideUnitSphere.y * spawnerRadius);
        pos += spawnPoint.position;
        spawned.transform.position = pos;
        // One random factor between 0.3 and 0.7 is applied to all three axes, keeping the sprite's
        // proportions.
        float scaler = UnityEngine.Random.Range(.3f, .7f);
        // Set right after Instantiate so the part's first Update already reads tilt input.
        spawned.GetComponent<SugarPart>().isOnTitle = true;
        spawned.transform.localScale = new Vector3(scaler, scaler, scaler);
        spawned.GetComponent<SugarPart>().SetSprite(UnityEngine.Random.Range(0, 6));
    }
}
