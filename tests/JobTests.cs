/*
 * Plays the game through its scenes with xUnit: builders are registered once, Load asks for a
 * scene and runs one 0.02 s frame so it is built, and Play clears saves and choices before loading
 * gameplay. Each test then calls the scripts' public methods, runs game time with EngineLoop.Run
 * and asserts on what is shown, enabled, triggered or saved. Static state carries over from test
 * to test unless reset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests {

	static JobTests () {
		Scenes.Register ();
	}

	static void Load (string scene) {
		SceneManager.LoadSceneAsync (scene);
		EngineLoop.Run (EngineLoop.frame);
	}

	/// <summary>Fresh saves and state, then the gameplay scene on that level.</summary>
	static hudscript Play (int level) {
		PlayerPrefs.ints.Clear ();
		Constants.selectedLevel = level;
		// Kill counters and RobotTransformation are not reset; SpawnLevel expects the scene itself
		// to zero the kills.
		Constants.totalEnemies = Constants.selectedCharacter = Constants.selectedBike = 0;
		Load ("BikesGameplay");
		return Object.FindObjectOfType<hudscript> ();
	}

	static Animator PlayerAnimator () {
		// Find sees only active objects; SpawnLevel expects 00 to be the active player with
		// character 0.
		return GameObject.Find ("00").GetComponent<Animator> ();
	}

	static void AssertToward (Vector3 from, Vector3 to, Vector3 direction) {
		// Only direction is compared, to three decimals.
		Vector3 expected = (to - from).normalized, actual = direction.normalized;
		Assert.Equal (expected.x, actual.x, 3);
		Assert.Equal (expected.y, actual.y, 3);
		Assert.Equal (expected.z, actual.z, 3);
	}

	[Fact]
	public void LevelSelect () {
		PlayerPrefs.ints.Clear ();
		gameData.SetCurrentLevel (3);
		Load ("menuScene");
		Assert.All (new[] { "level1", "level2", "level3" }, n => Assert.True (GameObject.Find (n).GetComponent<Button> ().interactable));
		Assert.False (GameObject.Find ("level4").GetComponent<Button> ().interactable);
	}

	[Fact]
	public void StartLevel () {
		// Prefs are not cleared here. One frame later LoadingScene is built and one more brings
		// gameplay, so loadingScene must ask for it during its first frame.
		Load ("menuScene");
		GameObject.Find ("level5").GetComponent<levelInfo> ().StartGame ();
		Assert.True (Object.FindObjectOfType<menus> ().btnClicked.isPlaying);
		Assert.Equal (5, Constants.selectedLevel);
		EngineLoop.Run (EngineLoop.frame);
		Assert.NotNull (Object.FindObjectOfType<loadingScene> ());
		EngineLoop.Run (EngineLoop.frame);
		Assert.NotNull (Object.FindObjectOfType<levelSpawner> ());
	}

	[Fact]
	public void SpawnLevel () {
		// Kills start at 4 to show the scene zeroes them. Level 7 shows Level2, as level 4 shows
		// Level4 in LeaveLevel: the level's place in its block of five, (7 - 1) % 5 + 1 = 2.
		Constants.enemiesKilled = Constants.enemyCoptersKilled = Constants.enemyTanksKilled = 4;
		Play (7);
		levelSpawner spawner = Object.FindObjectOfType<levelSpawner> ();
		Assert.Equal (new[] { false, true, false, false, false }, new[] { spawner.Level1, spawner.Level2, spawner.Level3, spawner.Level4, spawner.Level5 }.Select (l => l.activeSelf));
		GameObject player = spawner.Players[0];
		Assert.True (player.activeSelf);
		Assert.False (spawner.Players[1].activeSelf);
		Assert.Equal (70, player.transform.position.z);
		Assert.Equal ("Level 7: knock out every enemy on the road.", spawner.instructions.text);
		Assert.Same (player.transform, spawner.BikeCamera.GetComponent<BikeCamera> ().target);
		Assert.Same (player.transform, GameObject.Find ("MissionDetailsCamera").GetComponent<SmoothFollow> ().target);
		Assert.Equal (0, Constants.enemiesKilled + Constants.enemyCoptersKilled + Constants.enemyTanksKilled);
	}

	[Fact]
	public void LevelIntro () {
		// Times count from load: hints gone by 5 s, countdown at GO! by 9.5 s with AI still off,
		// and by 10 s countdown hidden, main camera on, mission camera off and AI on.
		hudscript hud = Play (1);
		Assert.True (hud.lookText.activeSelf);
		EngineLoop.Run (5);
		Assert.False (hud.lookText.activeSelf || hud.moveText.activeSelf);
		EngineLoop.Run (4.5f);
		Assert.Equal ("GO!", hud.countdown.text);
		Assert.False (hud.enableAI);
		EngineLoop.Run (0.5f);
		Assert.False (hud.countdown.gameObject.activeSelf);
		Assert.True (hud.mainCamera.enabled);
		Assert.False (GameObject.Find ("MissionDetailsCamera").GetComponent<Camera> ().enabled);
		Assert.True (hud.enableAI && hud.pauseBtn.activeSelf);
	}

	[Fact]
	public void LevelTimer () {
		// At 11.5 s the bar has lost one second's share, 1 - 1 / totalTime; at 20.5 s it is empty,
		// but times-up shows only within 2 s more, with every enemy script and NavMeshAgent off.
		hudscript hud = Play (1);
		PlayerPrefs.SetInt ("SoundStatus", 0);
		EngineLoop.Run (11.5f);
		Assert.Equal (1 - 1 / hud.totalTime, hud.timeBar.fillAmount, 3);
		EngineLoop.Run (9);
		Assert.Equal (0, hud.timeBar.fillAmount, 3);
		Assert.False (hud.timesUp.activeSelf);
		EngineLoop.Run (2);
		Assert.True (hud.timesUp.activeSelf);
		Assert.False (Object.FindObjectOfType<EnemyAI> ().enabled || Object.FindObjectOfType<enemyCopterAI> ().enabled);
		Assert.All (Object.FindObjectsOfType<UnityEngine.AI.NavMeshAgent> (), agent => Assert.False (agent.enabled));
	}

	[Fact]
	public void PauseAndResume () {
		// Five paused seconds leave the bar full; one second after resuming it shows just one
		// second drained.
		hudscript hud = Play (1);
		EngineLoop.Run (10.5f);
		hud.PauseGame ();
		EngineLoop.Run (5);
		Assert.Equal (1, hud.timeBar.fillAmount);
		hud.ResumeGame ();
		EngineLoop.Run (1);
		Assert.Equal (1 - 1 / hud.totalTime, hud.timeBar.fillAmount, 3);
	}

	[Fact]
	public void LeaveLevel () {
		// Retry waits 0.04 s, two frames: loading scene, then gameplay with a new hudscript on
		// level 4. Going to the menu from pause must restore timeScale 1.
		Play (3).onNextPressed ();
		EngineLoop.Run (EngineLoop.frame);
		Assert.NotNull (Object.FindObjectOfType<loadingScene> ());
		EngineLoop.Run (EngineLoop.frame);
		Assert.True (GameObject.Find ("Level4").activeSelf);
		hudscript hud = Object.FindObjectOfType<hudscript> ();
		hud.onRetryPressed ();
		EngineLoop.Run (0.04f);
		Assert.NotSame (hud, Object.FindObjectOfType<hudscript> ());
		Assert.Equal (4, Constants.selectedLevel);
		hud = Object.FindObjectOfType<hudscript> ();
		hud.PauseGame ();
		hud.onMenuPressed ();
		EngineLoop.Run (EngineLoop.frame);
		Assert.NotNull (Object.FindObjectOfType<levelInitializer> ());
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void Win () {
		// With no enemies, winning level 5 pays 1000 and saves level 6 and mission 2, as (6 - 1) /
		// 5 + 1 = 2.
		hudscript hud = Play (5);
		gameData.SetCurrentLevel (5);
		hud.enemyGapCall ();
		EngineLoop.Run (2);
		Assert.True (hud.levelComplete.activeSelf);
		Assert.Equal ("Cash Earned: 1000", hud.ScoreText.text);
		Assert.Equal (1000, gameData.GetCoins ());
		Assert.Equal (6, gameData.GetCurrentLevel ());
		Assert.Equal (2, gameData.GetCurrentMission ());
	}

	[Fact]
	public void Lose () {
		// The car AI is switched on so the loss can be seen turning it off; health 40 shows 0.4,
		// out of 100; after a loss no times-up follows.
		hudscript hud = Play (1);
		EngineLoop.Run (10.5f);
		RCC_AICarController car = Object.FindObjectOfType<RCC_AICarController> ();
		car.enabled = true;
		hud.playerGapCall ();
		EngineLoop.Run (2);
		Assert.True (hud.levelFailed.activeSelf);
		Assert.False (car.enabled);
		hud.UpdatHealthBar (40);
		Assert.Equal (0.4f, hud.healthBar.fillAmount, 3);
		hud.UpdatHealthBar (0);
		EngineLoop.Run (12);
		Assert.False (hud.timesUp.activeSelf);
	}

	[Fact]
	public void Fight () {
		// State stays Idle, so no press is ignored: punches cycle punch, kick, DoublePunch, then
		// the kick and bat buttons add kick and throw.
		hudscript hud = Play (1);
		for (int i = 0; i < 4; i++)
			hud.PunchBtnPressed ();
		hud.KickBtnPressed ();
		hud.BatbtnPressed ();
		Assert.Equal (new[] { "punch", "kick", "DoublePunch", "punch", "kick", "throw" }, PlayerAnimator ().triggers);
		hud.ShootBtnPressed (true);
		Assert.True (PlayerAnimator ().bools["isShooting"]);
		hud.ShootBtnPressed (false);
		Assert.False (PlayerAnimator ().bools["isShooting"]);
	}

	[Fact]
	public void Fire () {
		// The main camera at (0, 2, 0) looks along +z to the target face at (0, 2, 58); every
		// bullet must fly there at speed 100. After 5 s only the prefab, with a null fireSource,
		// is left.
		hudscript hud = Play (1);
		Vector3 hit = new Vector3 (0, 2, 58);
		hud.DoFire ();
		BulletScript[] bullets = Object.FindObjectsOfType<BulletScript> ().Where (b => b.fireSource == hud.gameObject).ToArray ();
		Assert.Equal (2, bullets.Length);
		foreach (BulletScript bullet in bullets) {
			Vector3 velocity = bullet.GetComponent<Rigidbody> ().velocity;
			Assert.Equal (100, velocity.magnitude, 2);
			AssertToward (bullet.transform.position, hit, velocity);
		}
		instantiateBullet gun = Object.FindObjectOfType<instantiateBullet> ();
		gun.bulletInstantiate ();
		BulletScript gunBullet = Object.FindObjectsOfType<BulletScript> ().Single (b => b.fireSource == gun.gameObject);
		Assert.Equal (100, gunBullet.GetComponent<Rigidbody> ().velocity.magnitude, 2);
		AssertToward (gun.bulletPoint.position, hit, gunBullet.GetComponent<Rigidbody> ().velocity);
		AssertToward (gun.transform.position, hit, gun.transform.forward);
		EngineLoop.Run (5);
		Assert.Single (Object.FindObjectsOfType<BulletScript> ());
	}

	[Fact]
	public void ZoomAndDrop () {
		// Find cannot see the hidden touch pad; the dropped rifle gets mass 2, its collider on and
		// no parent.
		hudscript hud = Play (1);
		hud.onZoomPressed ();
		Assert.True (hud.crosshair.activeSelf);
		Assert.Null (GameObject.Find ("lookAroundTouchPad"));
		Assert.True (hud.zoomCam.GetComponent<Camera> ().enabled);
		hud.GunDrop ();
		FlyingControl flying = Object.FindObjectOfType<FlyingControl> ();
		Assert.Equal (2, flying.rifle.GetComponent<Rigidbody> ().mass);
		Assert.True (flying.rifle.GetComponent<BoxCollider> ().enabled);
		Assert.Null (flying.rifle.transform.parent);
		Assert.True (flying.PunchBtn.activeSelf && flying.KickBtn.activeSelf);
	}

	[Fact]
	public void ControlsForForm () {
		// These statics outlast the test. In car form only the third set, carControls, shows.
		hudscript hud = Play (1);
		RobotTransformation.isTransformed = true;
		RobotTransformation.transformationMode = "car";
		hud.ShowUI ();
		Assert.Equal (new[] { false, false, true, false }, new[] { hud.robotControls, hud.bikeControls, hud.carControls, hud.heliControls }.Select (c => c.activeSelf));
		hud.HideUI ();
		Assert.DoesNotContain (new[] { hud.robotControls, hud.bikeControls, hud.carControls, hud.heliControls }, c => c.activeSelf);
		hud.OnDonePressed ();
		Assert.True (Object.FindObjectOfType<RCC_AICarController> ().enabled);
	}

	[Fact]
	public void PickUpThrowAndScore () {
		// Two UpdateCompleteScore calls with reward 50 save 100 reward coins, so each call adds to
		// the saved total.
		hudscript hud = Play (1);
		hud.PickUpBtnPressed ();
		Assert.True (hud.pickBtnIsPressed && hud.ObjThrowBtn.activeSelf);
		Assert.False (hud.ObjPickBtn.activeSelf);
		hud.OnThrowPressed ();
		Assert.True (hud.ThrowBtnPressed);
		Assert.False (hud.ObjThrowBtn.activeSelf);
		hud.reward = 50;
		hud.UpdateScore ();
		hud.UpdateCompleteScore ();
		hud.UpdateCompleteScore ();
		Assert.Equal ("50", hud.hudtext.text);
		Assert.Equal ("50", hud.completeReward.text);
		Assert.Equal (100, gameData.GetRewardCoin ());
	}

	[Fact]
	public void NoWinOnEscapeOrEnemiesLeft_NoFailOverWin () {
		// No win on level 4 even without enemies, nor on level 1 with two enemies none of them
		// killed; once won, a player loss or time-up does not replace the win screen.
		hudscript hud = Play (4);
		hud.enemyGapCall ();
		EngineLoop.Run (2);
		Assert.False (hud.levelComplete.activeSelf);
		hud = Play (1);
		Constants.totalEnemies = 2;
		hud.enemyGapCall ();
		EngineLoop.Run (2);
		Assert.False (hud.levelComplete.activeSelf);
		Constants.enemiesKilled = 2;
		hud.enemyGapCall ();
		hud.playerGapCall ();
		EngineLoop.Run (2);
		hud.TimeUpFailed ();
		Assert.True (hud.levelComplete.activeSelf);
		Assert.False (hud.levelFailed.activeSelf || hud.timesUp.activeSelf);
	}

	[Fact]
	public void ReplayUnlocksNothing_NextStopsAtTwenty () {
		// Replaying level 2 with level 5 saved keeps 5, and next on level 20 stays at 20.
		hudscript hud = Play (2);
		gameData.SetCurrentLevel (5);
		hud.DisplayLevelComplete ();
		Assert.Equal (5, gameData.GetCurrentLevel ());
		Play (20).onNextPressed ();
		Assert.Equal (20, Constants.selectedLevel);
	}

	[Fact]
	public void PunchIgnoredWhileOnePlays () {
		// Presses while Punch, Kick or DoublePunch plays add nothing and leave the cycle where it
		// was: back at Idle, the next press gives kick.
		hudscript hud = Play (1);
		hud.PunchBtnPressed ();
		foreach (string playing in new[] { "Punch", "Kick", "DoublePunch" }) {
			PlayerAnimator ().state = playing;
			hud.PunchBtnPressed ();
		}
		PlayerAnimator ().state = "Idle";
		hud.PunchBtnPressed ();
		Assert.Equal (new[] { "punch", "kick" }, PlayerAnimator ().triggers);
	}

	[Fact]
	public void NothingUnderCrosshair () {
		// An inactive target's collider is skipped, so the ray misses and both bullets get zero
		// velocity; fireSource != null leaves out the prefab.
		hudscript hud = Play (1);
		GameObject.Find ("target").SetActive (false);
		hud.DoFire ();
		Object.FindObjectOfType<instantiateBullet> ().bulletInstantiate ();
		BulletScript[] bullets = Object.FindObjectsOfType<BulletScript> ().Where (b => b.fireSource != null).ToArray ();
		Assert.Equal (2, bullets.Length);
		Assert.All (bullets, b => Assert.Equal (0, b.GetComponent<Rigidbody> ().velocity.magnitude));
	}

	[Fact]
	public void UnknownFormKeepsVehicleSets () {
		// An unknown form hides the robot set and leaves the bike set on.
		hudscript hud = Play (1);
		hud.bikeControls.SetActive (true);
		RobotTransformation.isTransformed = true;
		RobotTransformation.transformationMode = "boat";
		hud.ShowUI ();
		Assert.Equal (new[] { false, true, false, false }, new[] { hud.robotControls, hud.bikeControls, hud.carControls, hud.heliControls }.Select (c => c.activeSelf));
	}
}
