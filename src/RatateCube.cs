/*
 * Spins its object around its local Y axis at 15 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RatateCube : MonoBehaviour {

	void Update () {
		transform.Rotate (0, 15 * Time.deltaTime, 0);
	}
}
