using UnityEngine;

public class RobotTransformation : MonoBehaviour {

	public static bool isTransformed;
	// "bike", "car" or "heli".
	public static string transformationMode;
}
