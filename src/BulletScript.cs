/*
 * Marks a bullet object; fireSource holds the object that fired it.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	public GameObject fireSource;
}
