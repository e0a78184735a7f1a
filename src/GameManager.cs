/*
 * Runs one level of the game: the first tap on a hit zone starts it, and each touch drag lays
 * copies of hitZoneToSpawn along the finger's path. SetProgressBar averages how full the
 * collecters are, scales the bar and reveals stars. After DoneSpawnCandies, a five-second
 * countdown ends the level. Update then compares progress with progressStarProcents to show the
 * lose or win panel, and saves stars and unlocks to PlayerPrefs. Button taps only pulse a button
 * and clear canGetInput; the public action methods do the work, and those that stay in the scene
 * turn input back on.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	private bool hasInput;
	private bool inputBegun;
	/// <summary>
	/// Cleared when a panel button pulses, so no further taps register until ResumeGame, ShareGame
	/// or RateGame sets it again.
	/// </summary>
	public bool canGetInput = true;

	private bool pauseHit;
	private bool closePauseHit;
	private bool menuPauseHit;
	private bool restartPauseHit;

	private bool startHit;
	public GameObject tapToStart;

	public GameObject hitZoneToSpawn;

	private Vector3 startPos;
	private Vector3 endPos;

	public bool gameStarted;
	public bool gamePaused;
	public bool gameDone;

	private bool menuDoneHit;
	private bool restartDoneHit;

	private bool shareHit;
	private bool rateHit;

	public GameObject doneScreen;
	public GameObject pauseScreen;
	private bool pauseScreenShown;
	public GameObject loseScreen;

	public GameObject interfata;

	public GameObject progressBar;
	public GameObject progressBarContainer;
	public float[] progressStarProcents;
	public GameObject[] collecters;
	public int maxPartsToSpawn = 100;
	private float currentProgress;

	/// <summary>
	/// Set by DoneSpawnCandies; while set, Update counts waitDoneTimer up to waitDoneTimerMax
	/// seconds and then marks the level done.
	/// </summary>
	private bool waitForDone = false;
	private float waitDoneTimer = 0f;
	private float waitDoneTimerMax = 5f;

	/// <summary>
	/// World distance between hit zones laid along a drag; a smaller step spawns more objects per
	/// frame.
	/// </summary>
	public float spawnStep = 0.05f;

	private bool doneScreenShown;
	private string gameState = "";
	public int currentLevel = 1;
	private int totalLevels;
	/// <summary>
	/// One entry per level, indexed by level number minus one, holding 1 once that level is
	/// unlocked.
	/// </summary>
	private int[] levelsUnlocked;
	private int[] starsOnLevel;
	private int lastPlayedLevel = 1;
	private GameObject loadingScreen;

	public GameObject soundButton;
	public GameObject restartButtonMain;
	private bool soundHit;

	private GameObject doneTimerObject;

	public int partCollisionSounds = 0;

	private GameObject adManager;

	/// <summary>
	/// Stays 0 until the first win is recorded; while it is 0, level 1 shows the tutorial instead
	/// of tapToStart.
	/// </summary>
	private int firstTime = 0;
	public GameObject tutorial;

	void Start () {
		tapToStart = GameObject.Find ("TapToStart");

		// Reuses a LoadingScreen object already in the scene, or creates one from the prefab;
		// either way it starts hidden.
		if (GameObject.Find("LoadingScreen") == null) {
			loadingScreen = Instantiate(Resources.Load("Prefabs/LoadingScreen")) as GameObject;
			loadingScreen.transform.position = new Vector3(0,0,0);
			loadingScreen.name = "LoadingScreen";
			loadingScreen.SetActive(false);   
		}
		else{
			loadingScreen = GameObject.Find("LoadingScreen");
			loadingScreen.transform.position = new Vector3(0,0,0);
			loadingScreen.SetActive(false);
		}

		// Same find-or-create for AdManager, whose RequestInterstitial component MenuButtonHit and
		// RestartButtonHit use.
		if (GameObject.Find("AdManager") == null) {
			adManager = Instantiate(Resources.Load("Prefabs/AdManager")) as GameObject;
			adManager.transform.position = new Vector3(0,0,0);
			adManager.name = "AdManager";
		}
		else{
			adManager = GameObject.Find("AdManager");
		}

		// TotalLevels is written by LevelSelect; if it is unset, GetInt returns 0, the loop
		// matches nothing and currentLevel keeps its inspector value.
		totalLevels = PlayerPrefs.GetInt("TotalLevels");
		lastPlayedLevel = PlayerPrefs.GetInt("LastPlayedLevel");

		string currentLevelNow = Application.loadedLevelName;

		string levelString = "";
		// Matches the scene name against "Level1" to "LevelN"; for example, scene "Level3" gives
		// currentLevel 3.
		for(int i=1; i<=totalLevels; i++){
			levelString = "Level"+i.ToString();
			if(currentLevelNow == levelString){
				currentLevel = i;
			}
		}

		if (PlayerPrefs.HasKey ("FirstTime")) {
			firstTime = PlayerPrefs.GetInt("FirstTime");
		}
		else{
			PlayerPrefs.SetInt("FirstTime", firstTime);
		}

		// On a first run, level 1 hides tapToStart so that the tutorial is the prompt; later runs
		// hide the tutorial instead.
		if(currentLevel == 1){
			if(firstTime == 0){
				tapToStart.SetActive(false);
			}
			else{
				tutorial.SetActive(false);
			}
		}

		// Saved so that LevelSelect can centre its camera on this level on return.
		lastPlayedLevel = currentLevel;
		PlayerPrefs.SetInt("LastPlayedLevel", lastPlayedLevel);

		//levels unlocked
		if(PlayerPrefsX.GetIntArray("Levels").Length > 0){
			levelsUnlocked = new int[totalLevels];
			for (int i=0; i<levelsUnlocked.Length; i++){
				levelsUnlocked[i] = 0; 
			}

			levelsUnlocked = PlayerPrefsX.GetIntArray("Levels");
		}
		else{
			levelsUnlocked = new int[totalLevels];
			for (int i=0; i<levelsUnlocked.Length; i++){
				levelsUnlocked[i] = 0; 
			}
			levelsUnlocked[0] = 1;
			PlayerPrefsX.SetIntArray("Levels", levelsUnlocked);
		}

		//levels stars
		if(PlayerPrefsX.GetIntArray("Stars").Length > 0){
			starsOnLevel = new int[totalLevels];
			for (int i=0; i<starsOnLevel.Length; i++){
				starsOnLevel[i] = 0; 
			}
			starsOnLevel = PlayerPrefsX.GetIntArray("Stars");
		}
		else{
			starsOnLevel = new int[totalLevels];
			for (int i=0; i<starsOnLevel.Length; i++){
				starsOnLevel[i] = 0; 
			}
			PlayerPrefsX.SetIntArray("Stars", starsOnLevel);
		}

		SetProgressBar ();
	}

	/// <summary>
	/// Progress is the mean of each collecter's currectColl/partsToColl. For example, collecters at
	/// 5/10 and 10/10 give 0.75, so the bar x-scale is 0.75 and currentProgress is 75.
	/// </summary>
	public void SetProgressBar(){
		float currentProg = 0;
		for (int i=0; i<collecters.Length; i++) {
			currentProg += (float)collecters[i].GetComponent<Collecter>().currectColl / collecters[i].GetComponent<Collecter>().partsToColl;
		}

		currentProg /= collecters.Length;

		Vector3 scaleProg = progressBar.transform.localScale;
		scaleProg.x = currentProg;
		// Collecters stop counting at their goal, so neither the bar scale nor currentProgress
		// passes full.
		if (scaleProg.x > 1) {
			scaleProg.x = 1;
		}
		progressBar.transform.localScale = scaleProg;

		currentProgress = currentProg * 100;

		// Star i appears once progress reaches progressStarProcents[i] percent; the shown check
		// keeps Show from firing twice, and stars are never hidden here.
		for (int i = 0; i < progressStarProcents.Length; i++) {
			if (currentProgress >= progressStarProcents[i] && !progressBarContainer.GetComponent<ProgressBarStars>().stars[i].GetComponent<Star>().shown) {
				progressBarContainer.GetComponent<ProgressBarStars>().stars[i].GetComponent<Star>().Show();
			}
		}
	}

	/// <summary>
	/// Starts the end-of-level countdown and spawns the DoneTimer display; a second call resets the
	/// timer and spawns another display object.
	/// </summary>
	public void DoneSpawnCandies(){
		waitForDone = true;
		waitDoneTimer = 0f;
		doneTimerObject = Instantiate(Resources.Load("Prefabs/DoneTimer")) as GameObject;
		doneTimerObject.transform.position = new Vector3 (0, 0, 0);
	}

	/// <summary>
	/// Before the start, input is polled only to catch the first tap. While playing or paused, it
	/// is polled when canGetInput allows. Once gameDone is set, the result is handled and only the
	/// done-panel buttons respond.
	/// </summary>
	void Update () {
		if (gameStarted) {
			if (!gamePaused && !gameDone) {
				if(waitForDone){
					// This frame's delta is added before the test, so the level ends on the frame
					// that would reach the limit. Drawing input still works during the countdown.
					if(waitDoneTimer + Time.deltaTime < waitDoneTimerMax){
						if(canGetInput){
							CheckForPlayerInput();
						}
						waitDoneTimer += Time.deltaTime;
						// Whole seconds elapsed, truncated, pick the countdown sprite.
						int timeRound = (int)waitDoneTimer;
						doneTimerObject.GetComponent<DoneTimer>().SetSprite(timeRound);
					}
					else{
						gameDone = true;
						doneTimerObject.SetActive(false);
					}
				}
				else{
					if(canGetInput){
						CheckForPlayerInput();
					}
				}
			}
			else if(gamePaused){
				if(canGetInput){
					CheckForPlayerInput();
				}
			}
			else{
				// doneScreenShown makes the panel, star save and unlock run on one frame only.
				if(!doneScreenShown){
					interfata.SetActive(false);

					//lose
					if(currentProgress < progressStarProcents[0]){
						gameState = "lose";
						loseScreen.GetComponent<PanelMove>().SetMoveIn();
					}
					//win
					else{
						gameState = "win";

						doneScreen.GetComponent<PanelMove>().SetMoveIn();

						int starNr = 0;
						if(currentProgress >= progressStarProcents[2]){
							doneScreen.GetComponent<WinPanel>().gotStars = 3;
							starNr = 3;
						}
						else if(currentProgress >= progressStarProcents[1]){
							doneScreen.GetComponent<WinPanel>().gotStars = 2;
							starNr = 2;
						}
						else {
							doneScreen.GetComponent<WinPanel>().gotStars = 1;
							starNr = 1;
						}

						// The first win on any level ends first-time mode, so level 1 shows
						// tapToStart from then on.
						if(firstTime == 0){
							firstTime = 1;
							PlayerPrefs.SetInt("FirstTime", firstTime);
						}

						doneScreen.GetComponent<WinPanel>().SetMessage();

						//save stars on level
						if(starNr >= starsOnLevel[currentLevel-1]){
							starsOnLevel[currentLevel-1] = starNr;
						}
						PlayerPrefsX.SetIntArray("Stars", starsOnLevel);

						//unlock new level
						if(starNr >= 2 && currentLevel + 1 <= totalLevels && levelsUnlocked[currentLevel] == 0){
							levelsUnlocked[currentLevel] = 1;
							PlayerPrefsX.SetIntArray("Levels", levelsUnlocked);

							PlayerPrefs.SetInt("HasLevelUnlocked", 1);
							PlayerPrefs.SetInt("NewLevelUnlocked", currentLevel + 1);
						}
					}

					doneScreenShown = true;
				}
				if(canGetInput){
					CheckForDoneInput();
				}
			}
		}
		else {
			CheckForPlayerInput ();
		}
	}

	/// <summary>
	/// Reads touch 0 and raycasts 20 units to flag panel buttons; releasing over a flagged button
	/// pulses it and blocks input. A frame with no touches, or whose ray hits nothing, clears every
	/// flag.
	/// </summary>
	void CheckForDoneInput(){
		if (Input.touchCount > 0) {
			Touch finger = Input.GetTouch(0);
			
			Ray ray = Camera.main.ScreenPointToRay(finger.position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 20f)) {
				if(hit.transform.gameObject.tag == "menuButton"){
					menuDoneHit = true;
				}
				if(hit.transform.gameObject.tag == "restartButton"){
					restartDoneHit = true;
				}
				if(hit.transform.gameObject.tag == "shareButton"){
					shareHit = true;
				}
				if(hit.transform.gameObject.tag == "rateButton"){
					rateHit = true;
				}
			}
			else{
				menuDoneHit = false;
				restartDoneHit = false;
				shareHit = false;
				rateHit = false;
			}

			if (menuDoneHit && finger.phase == TouchPhase.Ended) {
				doneScreen.GetComponent<PanelButtons>().menuButton.GetComponent<ButtonPulse>().Pulse();
				canGetInput = false;
			}

			if (restartDoneHit && finger.phase == TouchPhase.Ended) {
				doneScreen.GetComponent<PanelButtons>().restartButton.GetComponent<ButtonPulse>().Pulse();
				canGetInput = false;
			}

			if (shareHit && finger.phase == TouchPhase.Ended) {
				doneScreen.GetComponent<PanelButtons>().shareButton.GetComponent<ButtonPulse>().Pulse();
				canGetInput = false;
			}

			if (rateHit && finger.phase == TouchPhase.Ended) {
				doneScreen.GetComponent<PanelButtons>().rateButton.GetComponent<ButtonPulse>().Pulse();
				canGetInput = false;
			}
		}
		else {
			menuDoneHit = false;
			restartDoneHit = false;
			shareHit = false;
			rateHit = false;
		}
	}

	void CheckForPlayerInput(){
		//ESCAPE KEY DOWN
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(!pauseScreenShown){
				gamePaused = true;
				Time.timeScale = 0f;
				
				interfata.SetActive (false);
				pauseScreenShown = true;
				pauseScreen.GetComponent<PanelMove>().SetMoveIn();
			}
			else{
				gamePaused = false;
				Time.timeScale = 1f;
				interfata.SetActive (true);
				pauseScreenShown = false;
				pauseScreen.GetComponent<PanelMove>().SetMoveOut();
			}
		}

		if (Input.touchCount > 0) {
			Touch finger = Input.GetTouch(0);
			
			Ray ray = Camera.main.ScreenPointToRay(finger.position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 20f)) {
				// Drawing counts only over a hitZone collider while the pause screen is hidden;
				// touching a tile or any button ends the current stroke.
				if(hit.transform.gameObject.tag == "hitZone" && !pauseScreenShown){
					hasInput = true;
				}
				if(hit.transform.gameObject.tag == "veriga"){
					Debug.Log("asdasdasdasd");
				}
				if(hit.transform.gameObject.tag == "tile"){
					hasInput = false;
					inputBegun = false;
				}
				if(hit.transform.gameObject.tag == "pauseButton"){
					pauseHit = true;
					hasInput = false;
					inputBegun = false;
				}
				if(hit.transform.gameObject.tag == "closeButton"){
					closePauseHit = true;
					hasInput = false;
					inputBegun = false;
				}
				if(hit.transform.gameObject.tag == "menuButton"){
					menuPauseHit = true;
					hasInput = false;
					inputBegun = false;
				}
				if(hit.transform.gameObject.tag == "restartButton"){
					restartPauseHit = true;
					hasInput = false;
					inputBegun = false;
				}
				if(hit.transform.gameObject.tag == "soundButton"){
					soundHit = true;
					hasInput = false;
					inputBegun = false;
				}
			}
			else{
				hasInput = false;
				inputBegun = false;
				pauseHit = false;
				menuPauseHit = false;
				restartPauseHit = false;
				closePauseHit = false;
				soundHit = false;
			}

			// The first stroke starts the game and hides whichever prompt Start left visible. Each
			// stroke begins with one hit zone under the finger, projected 9 units from the camera.
			if(hasInput && finger.phase == TouchPhase.Began && !inputBegun){
				if(!gameStarted){
					gameStarted = true;
					if(currentLevel != 1){
						tapToStart.SetActive(false);
					}
					else{
						if(firstTime == 0){
							tutorial.SetActive(false);
						}
						else{
							tapToStart.SetActive(false);
						}
					}
				}

				inputBegun = true;
				Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(finger.position.x, finger.position.y, 9));

				SpawnHitZoneAtPos(worldPoint);

				startPos = worldPoint;
				endPos = startPos;
			}

			// Fills the gap from the last point to the finger with one hit zone per spawnStep, so
			// fast swipes leave no holes. For example, a 0.2 move with step 0.05 spawns four or
			// five zones, depending on float rounding, and MoveTowards never overshoots endPos.
			if(hasInput && finger.phase == TouchPhase.Moved || finger.phase == TouchPhase.Ended){
				if(inputBegun){
					Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(finger.position.x, finger.position.y, 9));
					endPos = worldPoint;

					float disBetween = Vector3.Distance(startPos, endPos);
					Vector3 posNow = startPos;
					for (float i=0f; i <= disBetween; i+=spawnStep){
						posNow = Vector3.MoveTowards(posNow, endPos, spawnStep);
						SpawnHitZoneAtPos(posNow);
					}

					// The end point becomes the next frame's start, so consecutive frames join
					// into one line.
					startPos = endPos;
				}
			}

			// The pause button acts at once on release instead of pulsing first.
			if(pauseHit && finger.phase == TouchPhase.Ended){
				gamePaused = true;
				Time.timeScale = 0f;

				interfata.SetActive (false);
				pauseScreenShown = true;
				pauseScreen.GetComponent<PanelMove>().SetMoveIn();
			}

			if(closePauseHit && finger.phase == TouchPhase.Ended){
				pauseScreen.GetComponent<PanelButtons>().closeButton.GetComponent<ButtonPulse>().Pulse();
				canGetInput = false;
			}

			if(menuPauseHit && finger.phase == TouchPhase.Ended){
				pauseScreen.GetComponent<PanelButtons>().menuButton.GetComponent<ButtonPulse>().Pulse();
				canGetInput = false;
			}

			// The restartButton tag is shared by the pause panel and the in-game button;
			// pauseScreenShown picks which one pulses.
			if(restartPauseHit && finger.phase == TouchPhase.Ended){
				if(pauseScreenShown){
					pauseScreen.GetComponent<PanelButtons>().restartButton.GetComponent<ButtonPulse>().Pulse();
					canGetInput = false;
				}
				else{
					restartButtonMain.GetComponent<ButtonPulse>().Pulse();
					canGetInput = false;
				}
			}

			// The sound button pulses without blocking input.
			if(soundHit && finger.phase == TouchPhase.Ended){
				soundButton.GetComponent<ButtonPulse>().Pulse();
			}
		}
		else {
			hasInput = false;
			inputBegun = false;
			pauseHit = false;
			closePauseHit = false;
			menuPauseHit = false;
			restartPauseHit = false;
			soundHit = false;
		}
	}

	private void SpawnHitZoneAtPos(Vector3 pos){
		GameObject hitZoneSpawned = Instantiate(hitZoneToSpawn);
		hitZoneSpawned.transform.position = pos;
	}

	/// <summary>
	/// Re-enables the input that was blocked when the share button pulsed, then passes the level
	/// number to the Share object.
	/// </summary>
	public void ShareGame(){
		canGetInput = true;
		GameObject.Find ("Share").GetComponent<Share> ().ShareGame (currentLevel);
	}

	public void RateGame(){
		canGetInput = true;
		Application.OpenURL ("market://details?id=com.example.candygame");
	}

	/// <summary>
	/// Undoes a pause: restores timeScale, shows the in-game interface, slides the pause panel out
	/// and re-enables input.
	/// </summary>
	public void ResumeGame(){
		gamePaused = false;
		canGetInput = true;
		Time.timeScale = 1f;
		
		interfata.SetActive (true);
		pauseScreenShown = false;
		pauseScreen.GetComponent<PanelMove>().SetMoveOut();
	}

	public void MenuButtonHit(){
		// timeScale is global and survives scene loads, so it is reset here in case the pause
		// panel left it at 0.
		Time.timeScale = 1f;

		// Random.Range with ints excludes the upper bound, so this yields 0 or 1 and requests an
		// interstitial about half the time.
		int randChance = Random.Range (0, 2);
		
		if (randChance == 0) {
			adManager.GetComponent<RequestInterstitial> ().ShowInterstitial();
		}
		
		Application.LoadLevel ("LevelSelect");
	}

	public void RestartButtonHit(){
		Time.timeScale = 1f;

		int randChance = Random.Range (0, 2);

		if (randChance == 0) {
			adManager.GetComponent<RequestInterstitial> ().ShowInterstitial();
		}

		Application.LoadLevel (Application.loadedLevelName);
	}
}
