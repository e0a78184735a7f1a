/*
 * Runs the title screen. Start opens the lid, starts the title spawner and makes sure one
 * AdManager, MainMusic and LoadingScreen object exists. Update then reads input while canGetInput
 * is true. Escape toggles an exit panel, and taps on tagged buttons trigger their pulse effects
 * when the finger lifts; play, yes and no also stop further input. Title-screen sugar parts raise
 * partCollisionSounds to cap their sounds. The other public methods each perform one step, such as
 * closing the lid or loading LevelSelect.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour {
    private bool canGetInput = true;
    public GameObject spawner;
    public GameObject playButton;
    public GameObject capac;
    private bool playHit;
    private bool soundHit;
    public GameObject soundButton;
    private GameObject loadingScreen;
    private GameObject mainMusic;
    public int partCollisionSounds;
    private bool yesHit;
    private bool noHit;
    private bool exitScreenShown;
    public GameObject exitPanel;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject titlu;
    private GameObject adManager;
    private int hasLevelUnlocked = 1;
    private int newLevelUnlocked = 1;

	// Use this for initialization
	void Start () {
        capac.GetComponent<CapacTitle>().Open();

        spawner.GetComponent<SugarSpawner1>().canSpawn = true;

        // Existing objects are reused when found by name. New instances are renamed because
        // Instantiate adds a (Clone) suffix that later Find calls would not match. The
        // interstitial is loaded only when the manager is first created.
        if (GameObject.Find("AdManager") == null)
        {
            adManager = Instantiate(Resources.Load("Prefabs/AdManager")) as GameObject;
            adManager.transform.position = new Vector3(0, 0, 0);
            adManager.name = "AdManager";
            adManager.GetComponent<AdManager>().LoadInterstitial();
        }
        else
        {
            adManager = GameObject.Find("AdManager");
        }

        if (GameObject.Find("MainMusic") == null)
        {
            mainMusic = Instantiate(Resources.Load("Prefabs/Sounds/MainMusic")) as GameObject;
            mainMusic.name = "MainMusic";
            // The music is moved to the camera position in both branches.
            mainMusic.transform.position = Camera.main.transform.position;
        }
        else
        {
            mainMusic = GameObject.Find("MainMusic");
            mainMusic.transform.position = Camera.main.transform.position;
        }

        // The first run writes 1 for both unlock keys; later runs only read HasLevelUnlocked.
        if(!PlayerPrefs.HasKey("HasLevelUnlocked"))
        {
            PlayerPrefs.SetInt("HasLevelUnlocked", hasLevelUnlocked);
            PlayerPrefs.SetInt("NewLevelUnlocked", newLevelUnlocked);
        }
        else
        {
            hasLevelUnlocked = PlayerPrefs.GetInt("HasLevelUnlocked");

        }

        if (GameObject.Find("LoadingScreen") == null)
        {
            loadingScreen = Instantiate(Resources.Load("Prefabs/LoadingScreen")) as GameObject;
            loadingScreen.transform.position = new Vector3(0, 0, 0);
            loadingScreen.name = "LoadingScreen";
            // Hidden in both branches, so it starts inactive on the title screen.
            loadingScreen.SetActive(false);
        }
        else
        {
            loadingScreen = GameObject.Find("LoadingScreen");
            loadingScreen.transform.position = new Vector3(0, 0, 0);
            loadingScreen.SetActive(false);
        }

    }

    private void Update()
    {
        // Play, yes and no clear canGetInput; HideExitScreen and the Escape close branch set it
        // again.
        if (canGetInput) { CheckForInput(); }
    }

    /// <summary>
    /// Undoes everything Escape does when it opens the panel, and turns input back on.
    /// </summary>
    public void HideExitScreen()
    {
        exitPanel.GetComponent<PanelMove>().SetMoveOut();
        exitScreenShown = false;
        playButton.GetComponent<PlayButton>().canCloseLid = true;
        playButton.GetComponent<PlayButton>().SetMoveIn();
        titlu.GetComponent<Titlu>().canShow = true;
        canGetInput = true;
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    void CheckForInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(!exitScreenShown)
            {
                exitPanel.GetComponent<PanelMove>().SetMoveIn();
                exitScreenShown = true;
                // While the exit panel is shown, the play button and title slide away and the lid
                // cannot be closed.
                playButton.GetComponent<PlayButton>().canCloseLid = false;
                playButton.GetComponent<PlayButton>().SetMoveOut();
                titlu.GetComponent<Titlu>().canShow = false;
            }
            else
            {
                exitPanel.GetComponent<PanelMove>().SetMoveOut();
                exitScreenShown = false;
                playButton.GetComponent<PlayButton>().canCloseLid = true;
                playButton.GetComponent<PlayButton>().SetMoveIn();
                titlu.GetComponent<Titlu>().canShow = true;
                canGetInput = true;
            }
        }


        if (Input.touchCount > 0)
        {
            // Only the first touch is used. The ray uses 3D physics, so the buttons need 3D
            // colliders.
            Touch touch = Input.GetTouch(0);
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hit;


            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                // Hit flags stay set across frames while the ray keeps hitting something; any
                // frame whose ray hits nothing clears all four.
                if (hit.transform.tag == "playButton")
                {
                    playHit = true;
                }
                if (hit.transform.tag == "soundButton")
                {
                    soundHit = true;
                }
                if (hit.transform.gameObject.tag == "yesButton")
                {
                    yesHit = true;
                }
                if (hit.transform.gameObject.tag == "noButton")
                {
                    noHit = true;
                }
            }
            else
            {
                playHit = false;
                soundHit = false;
                yesHit = false;
                noHit = false;
            }
 
            // Actions fire on the frame the touch ends. Lifting over play pulses it; lifting over
            // empty space clears the flags first, so nothing happens.
            if (playHit && touch.phase == TouchPhase.Ended)
            {
                canGetInput = false;
                playButton.GetComponent<ButtonPulse1>().Pulse();
            }
            // The sound button ignores taps while its pulse is still running.
            if(soundHit && touch.phase == TouchPhase.Ended && !soundButton.GetComponent<ButtonPulse>().doEffect)
            {
                soundButton.GetComponent<ButtonPulse>().Pulse();
            }
            if (yesHit && touch.phase == TouchPhase.Ended)
            {
                canGetInput = false;
                yesButton.GetComponent<ButtonPulse>().Pulse();
            }
            if (noHit && touch.phase == TouchPhase.Ended)
            {
                canGetInput = false;
                noButton.GetComponent<ButtonPulse>().Pulse();
            }
        }
        else
        {
            playHit = false;
            soundHit = false;
            yesHit = false;
            noHit = false;
        }
    }

    public void GetPurchaseCoins()
    {
        // Adds 2000 to Coins; a missing key reads as 0, so the first grant gives 2000.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 2000);
    }

    public void ShowPlayButton()
    {
        playButton.GetComponent<PlayButton>().SetMoveIn();
    }

    public void HidePlayButton()
    {
        playButton.GetComponent<PlayButton>().SetMoveOut();
    }

    public void CloseLid()
    {
        capac.GetComponent<CapacTitle>().Close();
    }

    public void GetNextScene()
    {
        // Loads the scene by name, so LevelSelect must be in the build settings.
        Application.LoadLevel("LevelSelect");
    }
}
