using UnityEngine;

/// <summary>
/// Level layout loaded from Resources/LevelDetails by levelSpawner; each Transform gives a spawn or
/// camera pose.
/// </summary>
public class levelDetails : MonoBehaviour {

	public Transform player;
	public GameObject FinishPoint;
	public enemyData[] enemies;
	public bool isEscapelevel;
    public string mainString;
	public Transform InitialCameraPos;
	public Transform FinishCamPos;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
