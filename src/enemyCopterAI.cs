/*
 * Has no members; it marks objects that tests find by type.
 */
using UnityEngine;

public class enemyCopterAI : MonoBehaviour {
}
