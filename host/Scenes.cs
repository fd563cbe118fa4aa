// The start's scenes: plays the editor's part, building each scene's objects as it wires them, every
// reference a blank placeholder.
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// Each builder creates its scene's objects directly; EngineLoop runs it on the frame after
/// LoadSceneAsync with Show muted, so nothing set here prints.
/// </summary>
public static class Scenes {

	/// <summary>
	/// A name with no builder makes the dictionary lookup in EngineLoop's Frame throw
	/// KeyNotFoundException.
	/// </summary>
	public static void Register () {
		EngineLoop.Register ("menuScene", Menu);
		EngineLoop.Register ("LoadingScene", () => new GameObject ("loadingScene").AddComponent<loadingScene> ());
		EngineLoop.Register ("BikesGameplay", Gameplay);
	}

	static void Menu () {
		Fill (new GameObject ("menus").AddComponent<menus> ());
		levelInitializer initializer = new GameObject ("levelInitializer").AddComponent<levelInitializer> ();
		// Index i holds the button level(i+1) with levelNumb i + 1, so levels[4] is level5; all
		// start not selectable.
		initializer.levels = new levelInfo[20];
		for (int i = 0; i < 20; i++) {
			GameObject button = new GameObject ("level" + (i + 1));
			button.AddComponent<Button> ().interactable = false;
			initializer.levels[i] = button.AddComponent<levelInfo> ();
			initializer.levels[i].levelNumb = i + 1;
		}
	}

	/// <summary>
	/// Fields are wired before Fill because Fill skips any field already set; left to Fill,
	/// BikeCamera would be a bare object without its BikeCamera component.
	/// </summary>
	static void Gameplay () {
		levelSpawner spawner = new GameObject ("levelSpawner").AddComponent<levelSpawner> ();
		spawner.Players = new[] { new GameObject ("00"), new GameObject ("01") };
		foreach (GameObject player in spawner.Players) {
			player.AddComponent<Animator> ();
			player.SetActive (false);
		}
		spawner.BikeCamera = new GameObject ("BikeCamera");
		spawner.BikeCamera.AddComponent<BikeCamera> ();
		spawner.missionDetailCam = new GameObject ("MissionDetailsCamera");
		spawner.missionDetailCam.AddComponent<Camera> ();
		spawner.missionDetailCam.AddComponent<SmoothFollow> ();
		Fill (spawner);
		// Level1 to Level5 exist only once Fill has run, so this loop must follow it.
		foreach (GameObject level in new[] { spawner.Level1, spawner.Level2, spawner.Level3, spawner.Level4, spawner.Level5 })
			level.SetActive (false);

		GameObject mainCamera = new GameObject ("Main Camera");
		// Tagged for FindGameObjectWithTag; at height 2 facing +z it looks straight at the target
		// built below.
		mainCamera.tag = "MainCamera";
		mainCamera.transform.position = new Vector3 (0, 2, 0);
		mainCamera.AddComponent<Camera> ().enabled = false;
		GameObject touchPad = new GameObject ("lookAroundTouchPad");

		hudscript hud = new GameObject ("hud").AddComponent<hudscript> ();
		hud.mainCamera = mainCamera.GetComponent<Camera> ();
		hud.zoomCam = new GameObject ("zoomCam");
		hud.zoomCam.AddComponent<Camera> ().enabled = false;
		hud.MinimapCanvas = new GameObject ("MinimapCanvas");
		hud.MinimapCanvas.AddComponent<Canvas> ().enabled = false;
		hud.RCCCanvas = new GameObject ("RCCCanvas");
		hud.RCCCanvas.AddComponent<Canvas> ().enabled = false;
		hud.bulletSpawnPoints = new[] { new GameObject ("leftGun").transform, new GameObject ("rightGun").transform };
		hud.bulletSpawnPoints[0].position = new Vector3 (-1, 2, 1);
		hud.bulletSpawnPoints[1].position = new Vector3 (1, 2, 1);
		hud.bulletPrefab = new GameObject ("bullet");
		hud.bulletPrefab.AddComponent<Rigidbody> ();
		hud.bulletPrefab.AddComponent<BulletScript> ();
		hud.GamePlayObjects = new[] { new GameObject ("gamePlayObject") };
		Fill (hud);
		// Fill has already created any of these that were still unset, so none is null here.
		foreach (GameObject later in new[] { hud.pauseScreen, hud.levelComplete, hud.levelFailed, hud.timesUp, hud.rateScreen, hud.crosshair, hud.crossHair, hud.ObjThrowBtn, hud.pauseBtn, hud.miniMap, hud.lookText, hud.moveText })
			later.SetActive (false);

		// Both parts start disabled, so EngineLoop neither starts nor updates the fader until
		// something enables it.
		GameObject fader = new GameObject ("fader");
		fader.AddComponent<Image> ().enabled = false;
		fader.AddComponent<ImageFader> ().enabled = false;

		instantiateBullet gun = new GameObject ("robotGun").AddComponent<instantiateBullet> ();
		gun.robotBullet = hud.bulletPrefab;
		gun.crossHair = hud.crossHair;
		gun.mainCamera = hud.mainCamera;
		Fill (gun).bulletPoint.position = new Vector3 (0, 2, 1);

		FlyingControl flying = new GameObject ("flyingControl").AddComponent<FlyingControl> ();
		flying.gameObject.AddComponent<Animator> ();
		flying.ZoomedCam = hud.zoomCam.GetComponent<Camera> ();
		// Disabled so Physics.Raycast skips the rifle and shots reach the target.
		Fill (flying).rifle.AddComponent<BoxCollider> ().enabled = false;
		flying.rifle.transform.parent = flying.transform;
		new GameObject ("cameraZoomIn").AddComponent<CameraZoomIn> ().touchToLookAround = touchPad;

		new GameObject ("enemy").AddComponent<EnemyAI> ().gameObject.AddComponent<NavMeshAgent> ();
		new GameObject ("enemyCopter").AddComponent<enemyCopterAI> ().gameObject.AddComponent<NavMeshAgent> ();
		new GameObject ("enemyCar").AddComponent<RCC_AICarController> ().enabled = false;

		// A 4-unit box centred at z = 60 has its near face at 60 - 4 / 2 = 58, the hit point the
		// Fire test expects.
		GameObject target = new GameObject ("target");
		target.transform.position = new Vector3 (0, 2, 60);
		target.AddComponent<BoxCollider> ().size = new Vector3 (4, 4, 4);
	}

	/// <summary>Fills each unset GameObject and component field with a new object named after the field.</summary>
	static T Fill<T> (T script) where T : Component {
		// typeof(T) is the static type, so fields that only a subclass of T declares are left
		// alone.
		foreach (FieldInfo field in typeof (T).GetFields ()) {
			// A field set before the call keeps its value.
			if (field.GetValue (script) != null)
				continue;
			// Transform must be tested before the Component case: it is a Component too, and
			// AddComponent would add a second, separate Transform. A Text field such as countdown
			// gets an object and a Text both named countdown. Arrays and other field types are
			// never touched.
			if (field.FieldType == typeof (GameObject))
				field.SetValue (script, new GameObject (field.Name));
			else if (field.FieldType == typeof (Transform))
				field.SetValue (script, new GameObject (field.Name).transform);
			else if (field.FieldType.IsSubclassOf (typeof (Component)))
				field.SetValue (script, new GameObject (field.Name).AddComponent (field.FieldType));
		}
		return script;
	}
}
