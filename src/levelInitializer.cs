/*
 * Each frame, enables the first N level buttons, where N is the saved current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelInitializer : MonoBehaviour {

	public levelInfo[] levels;


	// Update is called once per frame
	void Update () {
		int currentLevel = gameData.GetCurrentLevel ();
		for(int i = 0 ; i< currentLevel ; i++){
			levels [i].GetComponent<Button>().interactable = true; 
		}
			
	}
}
