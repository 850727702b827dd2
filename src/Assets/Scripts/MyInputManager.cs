/*
 * Turns the first touch into tap and swipe flags that last one frame, shared through a static
 * Instance set in Awake. A swipe's direction uses the delta stored at the end of the previous
 * Update.
 */
using UnityEngine;

public class MyInputManager : MonoBehaviour {
	const float DEADZONE = 60f;
	[HideInInspector]
	public bool tap;
	[HideInInspector]
	public bool tap2;
	[HideInInspector]
	public bool swipeLeft;
	[HideInInspector]
	public bool swipeRight;
	[HideInInspector]
	public bool swipeUp;
	[HideInInspector]
	public bool swipeDown;

	[HideInInspector]
	public Vector2 swipeDelta;
	[HideInInspector]
	public Vector2 startTouch;

	public static MyInputManager Instance { set; get; }

	void Awake () {
		Instance = this;
	}

	void Update () {

		tap = swipeLeft = swipeRight = swipeUp = swipeDown = false;
		tap2 = false;

		if (Input.touches.Length !=0) {
			if (Input.touches[0].phase == TouchPhase.Began) {
				startTouch = Input.touches [0].position;
				tap2 = true;
			} else if (Input.touches [0].phase == TouchPhase.Ended) {
				// Scales both axes by screen width, so the 0.05 threshold is 54 pixels on a
				// 1080-wide screen.
				swipeDelta = new Vector2 (swipeDelta.x / Screen.width, swipeDelta.y / Screen.width);
				if (swipeDelta.magnitude > 0.05f) {
					//swipe
					float x = swipeDelta.x;
					float y = swipeDelta.y;
					// The larger axis wins, so a diagonal of x -0.1, y 0.06 counts as a left
					// swipe.
					if (Mathf.Abs (x) > Mathf.Abs (y)) {
						//left or right
						if (x < 0)
							swipeLeft = true;
						else
							swipeRight = true;
					} else {
						//up or down
						if (y < 0)
							swipeDown = true;
						else
							swipeUp = true;
					}
					startTouch = swipeDelta = Vector2.zero;
				} else {
					//tap
					tap = true;
					startTouch = Input.touches [0].position;
				}
			}
		}

		swipeDelta = Vector2.zero;
		// A zero startTouch stands for no tracked touch and leaves the delta at zero.
		if (startTouch != Vector2.zero && Input.touches.Length != 0) {
			swipeDelta = Input.touches [0].position - startTouch;
		}
	}
}
