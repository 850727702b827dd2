/*
 * Places the exit button by the camera aspect ratio. It opens the options menu (type 2) and hides
 * the game UI, either when Escape is pressed while the game is not paused or when the object named
 * "ExitUI" is tapped.
 */
using UnityEngine;

public class ExitButtonUI : MonoBehaviour {

	[SerializeField]
	public GameObject optionsMenu;

	/// <summary>
	/// 1 puts the button at y 5.9; any other value puts it at y -6.9.
	/// </summary>
	public int type;



	void Start() {
		float yPos;
		if(type == 1) {
			yPos = 5.9f;
		}
		else {
			yPos = -6.9f;
		}
		float result = Camera.main.aspect;
		// Truncates the aspect ratio to two decimals, e.g. 0.5625 becomes 56.25, then 56, then
		// 0.56, which lands in the <= 0.56 branch.
		result = (int)(result * 100f) / 100f;
		if(result <= 0.52f) {
			// The narrowest bucket uses a fixed y of 6.7 whatever type is.
			transform.position = new Vector3(3.14f, 6.7f, 0f);
		}
		else if(result <= 0.56f) {
			transform.position = new Vector3(3.15f, yPos, 0f);
		}
		else if(result <= 0.58f) {
			transform.position = new Vector3(3.31f, yPos, 0f);
		}
		else if(result <= 0.6f) {
			transform.position = new Vector3(3.4f, yPos, 0f);
		}
		else if(result <= 0.62f) {
			transform.position = new Vector3(3.56f, yPos, 0f);
		}
		else if(result <= 0.66f) {
			transform.position = new Vector3(3.82f, yPos, 0f);
		}
		else if(result <= 0.71f) {
			transform.position = new Vector3(4f, yPos, 0f);
		}
		else if(result <= 0.75f) {
			transform.position = new Vector3(4.37f, yPos, 0f);
		}
		else {
			transform.position = new Vector3(4.37f, yPos, 0f);
		}
	}

	// Update is called once per frame
	void Update() {
		// Only the Escape path checks isPaused; the tap path below opens the menu even while
		// paused.
		if(!CardManager.Instance.isPaused && Input.GetKeyDown(KeyCode.Escape)) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Popup");
			GameObject options = Instantiate(optionsMenu);
			options.GetComponent<OptionsMenu>().type = 2;
			CardManager.Instance.HideUI();
		}

		if(MyInputManager.Instance.tap) {
			Vector3 test = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
			Vector2 tapPoint = new Vector2(test.x, test.y);
			RaycastHit2D hit = Physics2D.Raycast(tapPoint, Camera.main.transform.forward);
			if(hit.collider != null) {
				if(hit.transform.name == "ExitUI") {
					AudioManager.instance.PlaySound("Click");
					AudioManager.instance.PlaySound("Popup");
					GameObject options = Instantiate(optionsMenu);
					options.GetComponent<OptionsMenu>().type = 2;
					CardManager.Instance.HideUI();
				}
			}
		}
	}
}
