/*
 * Holds only the button-click AudioSource; it has no methods.
 */
using UnityEngine;

public class menus : MonoBehaviour {

	public AudioSource btnClicked;
}
