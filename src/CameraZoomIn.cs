/*
 * Holds a zoom flag and the look-around touch pad object.
 */
using UnityEngine;

public class CameraZoomIn : MonoBehaviour {

	public bool isZoomed;
	public GameObject touchToLookAround;
}
