using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While enabled, fades its Image from opaque to clear over 3 seconds.
/// </summary>
public class ImageFader : MonoBehaviour {

	Image image;

	// Use this for initialization
	void Start () {
		image = GetComponent<Image> ();
		image.color = new Color (0, 0, 0, 1);
	}

	// Update is called once per frame
	void Update () {
		Color c = image.color;
		c.a -= Time.deltaTime / 3f;
		image.color = c;
	}
}
