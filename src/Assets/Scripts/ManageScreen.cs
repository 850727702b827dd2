/*
 * Asks Unity to cap rendering at 60 frames per second when the object wakes.
 */
using UnityEngine;

public class ManageScreen : MonoBehaviour {

	void Awake () {
		Application.targetFrameRate = 60;
	}
}
