/*
 * Drives the level select screen. Start reconciles the saved level count, unlock flags and stars
 * with the levels under levelContainer, places the camera and sets each level open or closed.
 * Update turns horizontal swipes into a speed that scrolls the camera between minX and maxX and
 * decays each frame. A short tap on a level blocks input and pulses its candy, and GetNextScene
 * then loads that level's scene.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {

	private float speed;
	private Vector2 beginPoint;
	private Vector2 endPoint;
	private float maxSpeed = 20f;
	private float brakeSpeed = 5f;

	public float minX;
	public float maxX = 30f;

	private bool swiperHit;
	private bool levelHit;

	private GameObject cam;

	private int hasLevelUnlocked;
	private int newLevelUnlocked = 1;
	/// <summary>
	/// Start raises the saved TotalLevels to this value but never lowers it; when the saved value
	/// is larger, Start uses that instead.
	/// </summary>
	public int totalLevels = 2;
	private int currentLevel = 1;

	public GameObject levelContainer;
	private GameObject[] levels;
	private int[] levelsUnlocked;
	private int[] starsOnLevel;

	private string levelSelected = "";
	private GameObject loadingScreen;

	private bool backHit;
	public GameObject backButton;

	private bool canGetInput = true;
	private int lastPlayedLevel = 1;

	private string selectedLevelNr;

	void Start () {
		cam = Camera.main.transform.gameObject;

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

		//get total levels
		if(PlayerPrefs.HasKey("TotalLevels")){
			int totalNow = PlayerPrefs.GetInt("TotalLevels");
			if(totalLevels > totalNow){
				PlayerPrefs.SetInt("TotalLevels", totalLevels);
			}
			else{
				totalLevels = PlayerPrefs.GetInt("TotalLevels");
			}
		}
		else{
			PlayerPrefs.SetInt("TotalLevels", totalLevels);
		}

		//check for new level unlocked
		if (PlayerPrefs.HasKey ("HasLevelUnlocked")) {
			hasLevelUnlocked = PlayerPrefs.GetInt("HasLevelUnlocked");
		}
		else{
			PlayerPrefs.SetInt("HasLevelUnlocked", hasLevelUnlocked);
		}

		//get levels
		levels = new GameObject[totalLevels];
		// Children are matched by name, so levels[j-1] is the child named "Level"+j; a level with
		// no matching child stays null.
		for (int i=0; i<levelContainer.transform.childCount; i++) {
			for(int j=1; j<=totalLevels; j++){
				if(levelContainer.transform.GetChild(i).name == "Level"+j.ToString()){
					levels[j-1] = levelContainer.transform.GetChild(i).gameObject;
				}
			}
		}

		//levels unlocked
		int[] levelsUnlockedTemp;
		if(PlayerPrefsX.GetIntArray("Levels").Length > 0){
			levelsUnlocked = new int[totalLevels];
			for (int i=0; i<levelsUnlocked.Length; i++){
				levelsUnlocked[i] = 0; 
			}

			// When levels were added since the last save, the stored flags are copied into a
			// longer zero-padded array and saved back, so new levels start locked. For example,
			// {1,1,0} with 5 levels becomes {1,1,0,0,0}.
			if(totalLevels > PlayerPrefsX.GetIntArray("Levels").Length){
				levelsUnlockedTemp = new int[PlayerPrefsX.GetIntArray("Levels").Length];
				for			 (int i=0; i<levelsUnlockedTemp.Length; i++){
					levelsUnlockedTemp[i] = 0; 
				}

				levelsUnlockedTemp = PlayerPrefsX.GetIntArray("Levels");
				for (int i=0; i<levelsUnlockedTemp.Length; i++){
					levelsUnlocked[i] = levelsUnlockedTemp[i]; 
				}

				PlayerPrefsX.SetIntArray("Levels", levelsUnlocked);
			}
			else{
				levelsUnlocked = PlayerPrefsX.GetIntArray("Levels");
			}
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
		int[] starsOnLevelTemp;
		if(PlayerPrefsX.GetIntArray("Stars").Length > 0){
			starsOnLevel = new int[totalLevels];
			for (int i=0; i<starsOnLevel.Length; i++){
				starsOnLevel[i] = 0; 
			}

			// Stars are padded the same way, so added levels start with zero stars.
			if(totalLevels > PlayerPrefsX.GetIntArray("Stars").Length){
				starsOnLevelTemp = new int[PlayerPrefsX.GetIntArray("Stars").Length];
				for (int i=0; i<starsOnLevelTemp.Length; i++){
					starsOnLevelTemp[i] = 0; 
				}
				
				starsOnLevelTemp = PlayerPrefsX.GetIntArray("Stars");
				for (int i=0; i<starsOnLevelTemp.Length; i++){
					starsOnLevel[i] = starsOnLevelTemp[i]; 
				}
				
				PlayerPrefsX.SetIntArray("Stars", starsOnLevel);
			}
			else{
				starsOnLevel = PlayerPrefsX.GetIntArray("Stars");
			}
		}
		else{
			starsOnLevel = new int[totalLevels];
			for (int i=0; i<starsOnLevel.Length; i++){
				starsOnLevel[i] = 0; 
			}
			PlayerPrefsX.SetIntArray("Stars", starsOnLevel);
		}

		//last played level
		if (PlayerPrefs.HasKey ("LastPlayedLevel")) {
			lastPlayedLevel = PlayerPrefs.GetInt("LastPlayedLevel");
		}
		else{
			PlayerPrefs.SetInt("LastPlayedLevel", lastPlayedLevel);
		}

		Vector3 camPos;
		// A pending unlock from a win centres the camera on that new level, with y forced to 0 and
		// the camera's z kept.
		if (hasLevelUnlocked == 1) {
			newLevelUnlocked = PlayerPrefs.GetInt("NewLevelUnlocked");
			camPos = levels[newLevelUnlocked-1].transform.position;
			camPos.z = cam.transform.position.z;
			camPos.y = 0;
			cam.transform.position = camPos;
		}
		else{
			//get the last avaible level
			currentLevel = 1;
			for(int i=0; i<levelsUnlocked.Length; i++){
				if(levelsUnlocked[i] == 1){
					currentLevel = i+1;
				}
			}

			if(lastPlayedLevel != currentLevel){
				camPos = levels[lastPlayedLevel-1].transform.position;
				camPos.z = cam.transform.position.z;
				camPos.y = 0;
				cam.transform.position = camPos;
			}
			else{
				camPos = levels[currentLevel-1].transform.position;
				camPos.z = cam.transform.position.z;
				camPos.y = 0;
				cam.transform.position = camPos;
			}
		}

		//open levels..
		for(int i=0; i<levels.Length; i++){
			if(levelsUnlocked[i] == 0){
				levels[i].GetComponent<LevelButton>().SetStars(starsOnLevel[i]);
				levels[i].GetComponent<LevelButton>().SetClosed();
			}
			else{
				levels[i].GetComponent<LevelButton>().SetStars(starsOnLevel[i]);
				if(hasLevelUnlocked == 1){
					if(i != newLevelUnlocked-1){
						levels[i].GetComponent<LevelButton>().SetOpened();
					}
					else{
						levels[i].GetComponent<LevelButton>().SetClosed();
						levels[i].GetComponent<LevelButton>().OpenLid();

						hasLevelUnlocked = 0;
						PlayerPrefs.SetInt("HasLevelUnlocked", hasLevelUnlocked);
					}
				}
			}
		}
	}
	
	void Update(){
		if (canGetInput) {
			CheckInput ();
		}

		MoveCamera ();
	}

	void MoveCamera(){
		// Positive speed, which comes from a rightward swipe, moves the camera opposite its right
		// direction.
		cam.transform.Translate (cam.transform.right * -1f * Time.deltaTime * speed);

		if (cam.transform.position.x < minX) {
			cam.transform.position = new Vector3(minX, 0, cam.transform.position.z);
			speed = 0f;
		}

		// Clamping also zeroes speed, so the camera stops dead at either edge.
		if (cam.transform.position.x > maxX) {
			cam.transform.position = new Vector3(maxX, 0, cam.transform.position.z);
			speed = 0f;
		}

		// Lerping toward 0 by deltaTime times 5 gives a smooth slowdown; at 60 fps, speed loses
		// about 8% per frame.
		speed = Mathf.Lerp (speed, 0f, Time.deltaTime * brakeSpeed);
	}

	public void GetTitleScreen(){
		Application.LoadLevel ("TitleScreen");
	}

	void CheckInput(){
		if (Input.touchCount > 0) {
			Touch finger = Input.GetTouch(0);
			
			Ray ray = Camera.main.ScreenPointToRay(finger.position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				if (hit.transform.gameObject.tag == "swiper" || hit.transform.gameObject.tag == "levelButton" || hit.transform.gameObject.tag == "backButton") {							
					if (finger.phase == TouchPhase.Began) {
						beginPoint = new Vector2 (finger.position.x, finger.position.y);
					}

					if (finger.phase == TouchPhase.Moved || finger.phase == TouchPhase.Stationary || finger.phase == TouchPhase.Ended) {
						endPoint = new Vector2 (finger.position.x, finger.position.y);

						// Movement of more than 20 pixels from the touch start is a swipe, with
						// speed equal to the offset over 100 pixels times maxSpeed, clamped to
						// ±20; for example, 60 pixels gives 12. Shorter movement counts as a tap.
						if (Mathf.Abs(endPoint.x - beginPoint.x) > 20) {
							speed = (endPoint.x - beginPoint.x)/100 * maxSpeed;

							if (speed > maxSpeed){ 
								speed = maxSpeed;
							}
							
							if (speed < -maxSpeed ){
								speed = -maxSpeed;
							}

							levelHit = false;
						} else {
							if (hit.transform.gameObject.tag == "levelButton") {
								levelHit = true;
								// The collider is a child of the level object, so the parent's
								// name is both the GameObject.Find target and the scene to load.
								levelSelected = hit.transform.parent.gameObject.name;
							}

							if (hit.transform.gameObject.tag == "backButton") {
								backHit = true;
							}
						}
					}
				}
			}
			else{
				levelHit = false;
				backHit = false;
				levelSelected = "";
			}

			// Blocking input stops CheckInput from running, so levelSelected keeps its value until
			// GetNextScene loads it.
			if (levelHit && finger.phase == TouchPhase.Ended && levelSelected != "") {
				canGetInput = false;
				GameObject.Find(levelSelected).GetComponent<LevelButton>().candy.GetComponent<ButtonPulse>().Pulse();
			}

			if(backHit && finger.phase == TouchPhase.Ended){
				backButton.GetComponent<ButtonPulse>().Pulse();
			}
		}
		else {
			levelHit = false;
			backHit = false;
			levelSelected = "";
		}
	}

	public void GetNextScene() {
		Application.LoadLevel (levelSelected);
	}
}
