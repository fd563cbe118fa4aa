using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class levelInfo : MonoBehaviour {

	public GameObject openState;
	public GameObject closedState;
	public int levelNumb;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void StartGame(){
		FindObjectOfType<menus> ().btnClicked.Play ();
		// LoadingScene then loads gameplay, where levelSpawner reads this value.
		Constants.selectedLevel = levelNumb;
		SceneManager.LoadSceneAsync ("LoadingScene");
	}
}
