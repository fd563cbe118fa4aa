/*
 * Holds the rifle, combat button, crosshair and zoomed-camera references; it has no behaviour.
 */
using UnityEngine;

public class FlyingControl : MonoBehaviour {

	public GameObject rifle;
	public GameObject zoomBtn;
	public GameObject PunchBtn;
	public GameObject ShootBtn;
	public GameObject KickBtn;
	public GameObject dropRifleButton;
	public GameObject crossHair;
	public Camera ZoomedCam;
}
