using UnityEngine;
using UnityEngine.SceneManagement;

public class loadingScene : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// This scene exists only to start the gameplay load once it is showing.
		SceneManager.LoadSceneAsync ("BikesGameplay");
	}
}
