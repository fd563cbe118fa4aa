/*
 * Runs the in-level HUD. Awake picks the selected player from the level spawner and reloads the
 * interstitial ads. Start begins a timed intro: the mission-details camera for 3 s, a fade for 3
 * s, then a 3-2-1-GO countdown, after which the pause button and canvases come on, enableAI is set
 * and the level timer coroutine starts. The timer counts remTime down and ends in TimeUpFailed,
 * while level completion and zero health stop that same stored coroutine. Button handlers pause,
 * load scenes, fire and set player Animator parameters, and ShowUI/HideUI swap control sets by the
 * static transformation state.
 */
using UnityEngine;
using System.Collections;
using m1;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.UI;
using UnityEngine.AI;
using UnityStandardAssets.Cameras;

namespace UnityStandardAssets.Cameras {

public class hudscript : MonoBehaviour
{

	public AudioSource coinPick;
	public AudioSource checkpointSound;
	public GameObject ObjPickBtn;
	public GameObject ObjThrowBtn;
	public GameObject pizzaPickText;
	public GameObject moveToNextPointText;

	public GameObject ThrowBtn;
	public GameObject crosshair;
	public GameObject gameScreen;
	public GameObject pauseScreen;
	public GameObject rateScreen;
	public GameObject levelFailed;
	public GameObject timesUp;
	public GameObject levelComplete;
	public GameObject missionDetails;

	public GameObject bikeControls;
	public GameObject robotControls;
	public GameObject carControls;
	public GameObject heliControls;

	/// <summary>
	/// reward is shown by UpdateScore and added to the stored reward-coin total by
	/// UpdateCompleteScore; remTime holds the seconds left, counted down by timer.
	/// </summary>
	public int reward;
	public int levelReward;
	public float remTime;


	public AudioSource btnClicked;
	public AudioSource completeSound;
	public AudioSource failedSound;
	public AudioSource rewardSound;
	public AudioSource hitSound;
	public bool pizzaCheckReached;

	ImageFader imgFader;
	public Text completeReward;
	public Text hudtext;
	public Image timeBar;
	public Image healthBar;
	/// <summary>
	/// Both the timer's starting value and the time bar's divisor: with 10, after 3 ticks remTime
	/// is 7 and the bar fills 7/10 = 0.7.
	/// </summary>
	public float totalTime = 10f;
	/// <summary>
	/// Health bar divisor, so a current health of 25 fills 25/100 = 0.25 of the bar.
	/// </summary>
	public float totalHealth = 100f;

	/// <summary>
	/// Shown and hidden together by ShowUI and HideUI, on top of whichever vehicle control set
	/// applies.
	/// </summary>
	public GameObject[] GamePlayObjects;

	GameObject missionDetailCamera, mCamera;
	FlyingControl flyCont;
	CameraZoomIn camZoom;
	/// <summary>
	/// Set in Start; the delayed enemyGap, playerGap and displayCompleteWait routines report the
	/// level result through this reference.
	/// </summary>
	hudscript hud;

	public GameObject lookText, moveText;

	public GameObject Arrows;
	public GameObject moveImage;
	public GameObject miniMap;
	public GameObject zoomCam;
	public GameObject MinimapCanvas;
	public GameObject SwipeHand;
	public GameObject pauseBtn;
	public Text countdown;
	/// <summary>
	/// False from Awake until the countdown ends, so AI gated on it stays idle during the intro.
	/// </summary>
	public bool enableAI;
	public GameObject RCCCanvas;

	/// <summary>
	/// Set first in DisplayLevelComplete so that a later time-up or failure call shows nothing.
	/// </summary>
	bool levelcompleted;
	public Text ScoreText;
	public Text CashWallet;
	GameObject player;



	// Use this for initialization
	void Awake(){
		// The player is indexed by Constants.selectedCharacter in the spawner's Players array;
		// every Animator-driving handler below uses this object.
		player = FindObjectOfType<levelSpawner>().Players[Constants.selectedCharacter].gameObject;
		// Both interstitials are destroyed and then loaded again, so each level starts with
		// freshly requested ads.
		MoPubAds.destroyAd(MoPubAds._interstitialOnSelectionId);
		MoPubAds.destroyAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
			enableAI = false;
}

	void Start () {
		// Restarts the punch/kick/double-punch cycle at its first step for each level.
		punchBtnPressedCount = 0;
		// The coroutine waits 3 s before its first use of the cameras and fader, so the lookups at
		// the end of Start are done by then.
		StartCoroutine(MissionDetailsCameraDisable());
		lookText.SetActive(true);
		moveText.SetActive (true);
		// The look and move hints stay up for 5 s.
		StartCoroutine (touchDisplayDisable ());
			    MoPubAds.hideBanner();

        // Static state persists across scene loads, so the player starts each level untransformed,
        // and ShowUI reads this flag.
        RobotTransformation.isTransformed = false;
        // Time.timeScale is global and survives scene loads, so a scale of 0 left by the pause
        // screen is undone here.
        Time.timeScale = 1;

        robotControls.SetActive(true);
        bikeControls.SetActive(false);
        carControls.SetActive(false);
        heliControls.SetActive(false);

        imgFader =  FindObjectOfType<ImageFader>(); 
		missionDetailCamera = GameObject.Find("MissionDetailsCamera");
		mCamera = GameObject.FindGameObjectWithTag("MainCamera");
		flyCont = FindObjectOfType<FlyingControl>();
		camZoom = FindObjectOfType<CameraZoomIn>();
		hud = FindObjectOfType<hudscript>();

	}
	
	// Update is called once per frame
	void Update () {
   
	}
	IEnumerator touchDisplayDisable(){
		yield return new WaitForSeconds (5f);
		lookText.SetActive (false);
		moveText.SetActive (false);

	}


	/// <summary>
	/// The scale is restored because this can be reached from the pause screen, where time is
	/// frozen.
	/// </summary>
	public void onMenuPressed(){
		btnClicked.Play();
		    MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);

		Time.timeScale = 1f;
		SceneManager.LoadSceneAsync ("menuScene");
	}

	public void onNextPressed(){
		btnClicked.Play();
		// Capped at 20: pressing Next on level 20 reloads level 20.
		if (Constants.selectedLevel < 20) {
			Constants.selectedLevel++;
		}
		// LoadingScene then loads the gameplay scene, which rebuilds the level from
		// Constants.selectedLevel.
		SceneManager.LoadSceneAsync ("LoadingScene");
	}

	public void onRetryPressed(){
		btnClicked.Play(); 
		SceneManager.LoadSceneAsync ("LoadingScene");

	}

	/// <summary>
	/// The Animator's isShooting bool mirrors the button's held state.
	/// </summary>
	public void ShootBtnPressed(bool value){
		if(value){
			player.GetComponent<Animator>().SetBool("isShooting", true);
		}
		else{
			player.GetComponent<Animator>().SetBool("isShooting", false);
		}
	}

	/// <summary>
	/// Switches to the zoom camera with a crosshair and hides the look-around touch pad found by
	/// name.
	/// </summary>
	public void onZoomPressed(){
		btnClicked.Play ();
		crosshair.SetActive (true);
		GameObject.Find("lookAroundTouchPad").SetActive (false);
		zoomCam.GetComponent<Camera>().enabled = true;
	}

	/// <summary>
	/// Reverses PauseGame: it hides the banner, restores time and shows the canvases again.
	/// </summary>
	public void ResumeGame(){
		btnClicked.Play ();
		MoPubAds.hideBanner();

		Time.timeScale = 1f;
		pauseScreen.SetActive (false);
		MinimapCanvas.GetComponent<Canvas>().enabled = true;
		RCCCanvas.GetComponent<Canvas> ().enabled = true;

	}


	public void PauseGame(){
		btnClicked.Play ();
		MoPubAds.showBanner();
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		// WaitForSeconds runs on scaled time, so at a scale of 0 the countdown and level timer
		// coroutines freeze too.
		Time.timeScale = 0f;
		pauseScreen.SetActive (true);
		MinimapCanvas.GetComponent<Canvas>().enabled = false;
		RCCCanvas.GetComponent<Canvas> ().enabled = false;
	}

	/// <summary>
	/// The first intro step runs 3 s after Start: the main camera replaces the mission-details
	/// camera and the fader is switched on for the fade that the next step waits out.
	/// </summary>
	IEnumerator MissionDetailsCameraDisable(){

		yield return  new WaitForSeconds (3f);
		missionDetailCamera.GetComponent<Camera> ().enabled = false;
		mCamera.GetComponent<Camera> ().enabled = true;
		imgFader.GetComponent<Image> ().enabled = true;
		imgFader.GetComponent<ImageFader> ().enabled = true;
		missionDetails.SetActive (false);
		StartCoroutine (EnableControlsWhenFadesOut ());
	}

	/// <summary>
	/// From Start, the controls become live after 3 + 3 + 4 one-second countdown steps, that is
	/// about 10 s.
	/// </summary>
	IEnumerator EnableControlsWhenFadesOut(){
		yield return new WaitForSeconds (3f);
		imgFader.GetComponent<Image> ().enabled = false;
		imgFader.GetComponent<ImageFader> ().enabled = false;
		countdown.text = "3";

		yield return new WaitForSeconds (1);
		countdown.text = "2";

		yield return new WaitForSeconds (1);
		countdown.text = "1";
		yield return new WaitForSeconds (1);
		countdown.text = "GO!";

		yield return new WaitForSeconds (1);
		countdown.text = string.Empty;
		countdown.gameObject.SetActive (false);
		pauseBtn.SetActive (true);
		MinimapCanvas.GetComponent<Canvas>().enabled = true;
		enableAI = true;
		RCCCanvas.GetComponent<Canvas> ().enabled = true;

		// The instance is kept so StopCoroutine can later stop this exact running timer.
		timerRoutine = timer ();
		StartCoroutine (timerRoutine);

	}

	/// <summary>
	/// Switches to the gameplay camera and turns every RCC_AICarController in the scene on; it is
	/// called directly or, through WaitToActivateControls, 3 s later.
	/// </summary>
	public void OnDonePressed(){
		missionDetailCamera.GetComponent<Camera> ().enabled = false;
		mCamera.GetComponent<Camera> ().enabled = true;
		RCCCanvas.GetComponent<Canvas> ().enabled = true;
		missionDetails.SetActive (false);
		miniMap.SetActive (true);

		RCC_AICarController[] enemyCar = FindObjectsOfType<RCC_AICarController>();
		foreach(RCC_AICarController car  in enemyCar){
			Debug.LogError("enemyCar enabled");
			car.GetComponent<RCC_AICarController>().enabled = true;
		}
	}

	IEnumerator WaitToActivateControls(){
		yield return new WaitForSeconds (3f);
		OnDonePressed ();
	}

	/// <summary>
	/// Marks the first-time status in gameData after 2 s.
	/// </summary>
	IEnumerator SwipeHandDisableWait(){
		yield return new WaitForSeconds (2f);
		gameData.SetFirstTimeStatus();
	}

	/// <summary>
	/// Pays a fixed 1000 coins, shows the wallet total and may unlock the next level and mission.
	/// </summary>
	public void DisplayLevelComplete(){
		levelcompleted = true;
		Time.timeScale = 1f;
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		completeSound.Play();
		miniMap.SetActive (false);
		MinimapCanvas.GetComponent <Canvas>().enabled = false;
		// Stops the level timer so it can't later reach TimeUpFailed.
		StopCoroutine (timerRoutine);
		ScoreText.text = "Cash Earned: 1000";
		gameData.AddCoins (1000);
		CashWallet.text = "Total Cash: " + gameData.GetCoins ().ToString ();
		levelComplete.SetActive (true); 
		gameScreen.SetActive (false);
		// Only finishing the highest unlocked level unlocks another: with saved level 5 and level
		// 5 selected, the saved level becomes 6, while replaying level 3 leaves it unchanged.
		if (Constants.selectedLevel == gameData.GetCurrentLevel ()) {
			gameData.SetCurrentLevel (Constants.selectedLevel + 1);
		}
		// Maps the saved level to a mission in bands of five: 6–10 give mission 2, 11–15 give 3
		// and 16–20 give 4. A saved level of 5 or less changes nothing.
		if(Constants.selectedMission == gameData.GetCurrentMission()) {
			if (gameData.GetCurrentLevel () > 5 && gameData.GetCurrentLevel () <= 10) {
				gameData.SetCurrentMission (2);
			}
			if (gameData.GetCurrentLevel () > 10 && gameData.GetCurrentLevel () <= 15) {
				gameData.SetCurrentMission (3);
			}
			if (gameData.GetCurrentLevel () > 15 && gameData.GetCurrentLevel () <= 20) {
				gameData.SetCurrentMission (4);
			}
		}
	

	}

	/// <summary>
	/// Besides the times-up screen, it disables every EnemyAI and enemyCopterAI together with their
	/// NavMeshAgents, so enemies stop moving.
	/// </summary>
	public void TimeUpFailed(){
		if (!levelcompleted) {
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			failedSound.Play ();
			gameScreen.SetActive (false);
			timesUp.SetActive (true);
			RCCCanvas.GetComponent<Canvas>().enabled = false;
			MinimapCanvas.GetComponent <Canvas>().enabled = false;
			miniMap.SetActive (false);
			EnemyAI[] enemyAi = FindObjectsOfType<EnemyAI> ();
			enemyCopterAI[] copterAi = FindObjectsOfType<enemyCopterAI> ();
			foreach (EnemyAI ai in enemyAi) {
				ai.GetComponent<EnemyAI> ().enabled = false;
				ai.GetComponent<NavMeshAgent> ().enabled = false;
			}
			foreach (enemyCopterAI ai in copterAi) {
				ai.GetComponent<enemyCopterAI> ().enabled = false;
				ai.GetComponent<NavMeshAgent> ().enabled = false;
			}
		}
    }
    /// <summary>
    /// Unlike TimeUpFailed, gameScreen stays active here, and only the AI car controllers are
    /// disabled.
    /// </summary>
    public void DisplayLevelFailed(){
		if (!levelcompleted) {
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			failedSound.Play ();
			MinimapCanvas.GetComponent <Canvas>().enabled = false;
			levelFailed.SetActive (true); 
			RCC_AICarController[] enemyCar = FindObjectsOfType<RCC_AICarController> ();
			foreach (RCC_AICarController car in enemyCar) {
				car.GetComponent<RCC_AICarController> ().enabled = false;
			}
		}


	}

	/* player health bar */
	public void UpdatHealthBar(float currentHealth){
		// At zero or below, the timer is stopped so the time-up screen can't appear over the
		// failure.
		healthBar.fillAmount = currentHealth / totalHealth;
		if (currentHealth <= 0) {
			StopCoroutine (timerRoutine);
		}
	}

	/* score values */
	public void UpdateCompleteScore(){
		completeReward.text = reward.ToString();
		// Each call adds reward to the stored total again, so two calls add it twice.
		gameData.SetRewardCoin (gameData.GetRewardCoin () + reward);
	}

	public void UpdateScore(){
		hudtext.text = reward.ToString ();
	}

	/* time bar */
	IEnumerator timerRoutine;
	/// <summary>
	/// With totalTime 10 there are 10 one-second ticks, the bar goes 0.9 … 0.0, and then after 2
	/// more seconds TimeUpFailed runs, 12 s in all. A totalTime of 0 or less skips straight to the
	/// 2 s wait.
	/// </summary>
	IEnumerator timer(){
		remTime = totalTime;
		while(remTime > 0){
			yield return new WaitForSeconds (1f);
			remTime--;
			UpdateTimerBar (remTime);
		}
		yield return new WaitForSeconds (2f);
		TimeUpFailed ();
	}

	/// <summary>
	/// Lets the rifle fall as a free physics object and switches the flying controls from rifle
	/// mode back to punch and kick buttons.
	/// </summary>
	public void GunDrop()
	{
      
        // AddComponent attaches a new Rigidbody, so this relies on the rifle not having one
        // already.
        flyCont.rifle.AddComponent<Rigidbody>().mass = 2;
		flyCont.rifle.GetComponent<BoxCollider>().enabled = true;
		flyCont.rifle.transform.parent = null;
		flyCont.gameObject.	GetComponent<Animator> ().SetBool ("RifleReady", false);
		flyCont.ZoomedCam.enabled = false;
		flyCont.zoomBtn.SetActive(false);
		flyCont.PunchBtn.SetActive (true);
		flyCont.ShootBtn.SetActive (false);
		flyCont.KickBtn.SetActive (true);
		flyCont.dropRifleButton.SetActive (false);
		camZoom.isZoomed = false;
		camZoom.touchToLookAround.SetActive (true);
		flyCont.crossHair.SetActive (false);
	}

	public void UpdateTimerBar(float time){
		timeBar.fillAmount = (time / totalTime);
	}

	/* player functions */
	public void BatbtnPressed(){
		player.GetComponent<Animator> ().SetTrigger ("throw");
	}

	int punchBtnPressedCount = 0;
	public void PunchBtnPressed(){


		// Presses are ignored while layer 0 is playing any of the three attack states, so a press
		// can't cut an attack short.
		if (player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Punch") || player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Kick") || player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("DoublePunch")) {
			return;
		} 
			// The count cycles 1, 2, 3, 1 …: the first press punches, the second kicks, the third
			// double-punches and the fourth punches again.
			punchBtnPressedCount++;
		if (punchBtnPressedCount > 3) {
			punchBtnPressedCount = 1;
		}
			if (punchBtnPressedCount == 1) {
				player.GetComponent<Animator> ().SetTrigger ("punch");
			}
		if (punchBtnPressedCount == 2) {
				player.GetComponent<Animator> ().SetTrigger ("kick");
			}
		if (punchBtnPressedCount == 3) {
			player.GetComponent<Animator> ().SetTrigger ("DoublePunch");
		}
				
		}

	public void KickBtnPressed(){
		player.GetComponent<Animator> ().SetTrigger ("kick");
	}

	/// <summary>
	/// Hides the gameplay objects and all four control sets, robot included.
	/// </summary>
	public void HideUI(){
		foreach(GameObject obj in GamePlayObjects){
			obj.SetActive (false);
		}
		robotControls.SetActive (false);
		bikeControls.SetActive (false);
		carControls.SetActive (false);
		heliControls.SetActive (false);
	}


	public void ShowUI(){
		foreach(GameObject obj in GamePlayObjects){
			obj.SetActive (true);
		}
		// If transformed with a mode other than bike, car or heli, the robot controls are hidden
		// and the others keep their current state.
		if (RobotTransformation.isTransformed) {
			
			robotControls.SetActive (false);
			if (RobotTransformation.transformationMode == "bike") {
				
				
				bikeControls.SetActive (true);
				carControls.SetActive (false);
				heliControls.SetActive (false);
			} else if (RobotTransformation.transformationMode == "car") {
				
				
				bikeControls.SetActive (false);
				carControls.SetActive (true);
				heliControls.SetActive (false);
			} else if (RobotTransformation.transformationMode == "heli") {
				
				
				bikeControls.SetActive (false);
				carControls.SetActive (false);
				heliControls.SetActive (true);
			}
				
		} else if (!RobotTransformation.isTransformed) {
			
			robotControls.SetActive (true);
			bikeControls.SetActive (false);
			carControls.SetActive (false);
			heliControls.SetActive (false);
		}
	}

	public Camera mainCamera;
	public GameObject crossHair; 
	public Transform[] bulletSpawnPoints;
	public GameObject bulletPrefab;

	/// <summary>
	/// One bullet is spawned per spawn point, all aimed along the same crosshair ray. Each is
	/// destroyed after 5 s.
	/// </summary>
	public void DoFire()
	{

		RaycastHit hit;
		// The crosshair's transform position is used as the screen point for the ray.
		Ray ray = mainCamera.ScreenPointToRay(crossHair.transform.position);


		foreach (Transform t in bulletSpawnPoints) {
			GameObject bullet = Instantiate (bulletPrefab,t.position,t.rotation) as GameObject;
			bullet.GetComponent<BulletScript> ().fireSource = this.gameObject;

			// Bullets are aimed and given speed only when the ray hits something within 10000
			// units; otherwise they keep the spawn rotation and no velocity is set here.
			if (Physics.Raycast (ray.origin, ray.direction, out hit, 10000f)) {
				bullet.transform.LookAt (hit.point);
				// At a 0.02 s fixed step, 5000 × 0.02 gives a speed of 100 units per second.
				bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward*5000*Time.fixedDeltaTime;  
			}
			Destroy (bullet, 5f);
		}
	}



	public GameObject ParkingBarBG;
	public Image parkingBar;
	public GameObject hitEffect;
	public AudioSource explosion;

	public void enemyGapCall(){
		StartCoroutine (enemyGap ());
	}

	public void playerGapCall(){
		StartCoroutine (playerGap ());
	}
	/// <summary>
	/// After 2 s, the level completes only if the killed count equals the total for enemies,
	/// copters and tanks, and the level is not an escape level.
	/// </summary>
	IEnumerator enemyGap(){
		yield return new WaitForSeconds (2f);
		if (Constants.enemiesKilled == Constants.totalEnemies 
		   && Constants.enemyCoptersKilled == Constants.totalEnemyCopters 
		   && !Constants.isEscapeLevel && Constants.enemyTanksKilled == Constants.totalEnemyTanks) {
			Constants.levelComplete = true;
			hud.DisplayLevelComplete ();
		}
	}

	/// <summary>
	/// Waits 2 s after the player's defeat before showing the failure screen.
	/// </summary>
	IEnumerator playerGap(){
		yield return new WaitForSeconds (2f);
		hud.DisplayLevelFailed ();
	}

	/// <summary>
	/// Set by the pick and throw buttons and not cleared anywhere in this class.
	/// </summary>
	public bool pickBtnIsPressed;
	public bool ThrowBtnPressed;
	public void PickUpBtnPressed(){
		pickBtnIsPressed = true;
		ObjThrowBtn.SetActive (true);
		ObjPickBtn.SetActive (false);
	}
	public void OnThrowPressed(){
		ObjThrowBtn.SetActive (false);
		ThrowBtnPressed = true;
	}

   /// <summary>
   /// Public iterator: the caller must pass it to StartCoroutine, and after 2 s it shows
   /// completion.
   /// </summary>
   public IEnumerator displayCompleteWait()
    {
        yield return new WaitForSeconds(2);
        hud.DisplayLevelComplete();
    }
}
}
