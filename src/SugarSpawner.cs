/*
 * Emits sugar parts from a jittered point at spawnRate per second, but only while GameManager
 * reports the game started, unpaused and not finished. Update polls that state every frame, and
 * CheckSpawn accumulates time. Each spawn raises the count and shrinks the progress bar. When the
 * count reaches GameManager's maxPartsToSpawn, the spawner tells GameManager that spawning is
 * done, just before the last part spawns.
 */
using System;
using UnityEngine;

public class SugarSpawner : MonoBehaviour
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
        // Seconds between spawns: a rate of 3 gives about 0.333 s.
        spawnTimerMax = 1 / spawnRate;
        if (!useAreaEffector) { areaEffector.SetActive(false); }

        gameManager = GameObject.Find("GameManager");
        // Overrides the 200 default; it must be above zero because SetBar divides by it.
        maxSugarSpawn = gameManager.GetComponent<GameManager>().maxPartsToSpawn;
        SetBar();

    }

    void SetBar()
    {
        // The fraction of parts still to come becomes the bar width: 50 of 200 spawned gives 0.75,
        // and the bar reaches 0 on the last spawn.
        float l = (float)(maxSugarSpawn - currentSugarSpawn) / maxSugarSpawn;
        Vector3 s = bar.transform.localScale;
        s.x = l;
        bar.transform.localScale = s;
    }

    void GetGameState()
    {
        gameStarted = gameManager.GetComponent<GameManager>().gameStarted;
        gamePaused = gameManager.GetComponent<GameManager>().gamePaused;
        gameDone = gameManager.GetComponent<GameManager>().gameDone;
    }

    // Update is called once per frame
    void Update () {
        GetGameState();
        if(gameStarted && !gamePaused && !gameDone && !doneSpawn) { CheckSpawn(); }

	}

    void CheckSpawn()
    {
        // At most one part spawns per frame, and leftover time is dropped on reset; at 60 fps with
        // a 0.333 s interval, a part appears about every 20 frames.
        if(spawnTimer + Time.deltaTime < spawnTimerMax)
        {
            spawnTimer += Time.deltaTime;
        }
        else
        {
            spawnTimer = 0;
            currentSugarSpawn += 1;
            SetBar();
            // doneSpawn stops further CheckSpawn calls, yet Spawn below still runs for this final
            // part.
            if (currentSugarSpawn >= maxSugarSpawn) { doneSpawn = true; gameManager.GetComponent<GameManager>().DoneSpawnCandies();  }
            Spawn();
        }
    }

    /// <summary>
    /// The offsets come from two separate random points, so x and y each fall within ±spawnerRadius
    /// of spawnPoint, and z is spawnPoint's z. Range(0, 6) picks sprite 0 to 5.
    /// </summary>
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
        spawned.GetComponent<SugarPart>().SetSprite(UnityEngine.Random.Range(0, 6));
    }
}
