/*
 * Fires one bullet from bulletPoint at whatever the camera ray through the crosshair hits within
 * 10000 units, turning this object to face the hit too. With no hit, nothing spawns.
 */
using UnityEngine;

namespace UnityStandardAssets.Cameras {
	public class instantiateBullet : MonoBehaviour {

		public GameObject robotBullet;
		public Transform bulletPoint;
		public GameObject crossHair;
		public Camera mainCamera;

		// Use this for initialization
		void Start () {

		}

		// Update is called once per frame
		void Update () {

		}

		public void bulletInstantiate(){
			RaycastHit hit;
			Ray ray = mainCamera.ScreenPointToRay(crossHair.transform.position);
			if(Physics.Raycast(ray.origin, ray.direction, out hit,10000f)){
				GameObject bullet = Instantiate (robotBullet,bulletPoint.position,bulletPoint.rotation) as GameObject;
				bullet.GetComponent<BulletScript> ().fireSource = this.gameObject;
				bullet.transform.LookAt (hit.point);
				transform.LookAt (hit.point);
				// Same speed rule as hudscript.DoFire: 5000 times the fixed step, and destroyed
				// after 5 s.
				bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward*5000*Time.fixedDeltaTime;
				Destroy (bullet, 5);
			}
		}
	}
}
