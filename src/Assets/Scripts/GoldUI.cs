/*
 * Positions the gold counter by the camera aspect ratio and shows the coins with their multiplier.
 * ShowCrystals switches the same Spine pose and text to the crystal count. Update counts two
 * seconds down and then restores the coin view. While crystals are shown, setCoins calls are
 * dropped; ShowCoins refills the text from CardManager when the countdown ends.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class GoldUI : MonoBehaviour {

	[SerializeField]
	public Text coinsText;
	[SerializeField]
	public Text coinsX;

	SkeletonAnimation skAnim;

	bool isCry = false;
	/// <summary>
	/// Seconds left on the crystal display; it is reset to 2 only when the countdown ends.
	/// </summary>
	float cryCount = 2f;

	// Use this for initialization
	void Start() {
		float result = Camera.main.aspect;
		// Same two-decimal truncation as the other HUD scripts, e.g. 0.5625 becomes 0.56.
		result = (int)(result * 100f) / 100f;
		if(result <= 0.52f) {
			transform.position = new Vector3(-2.30f, 6.6f, 0f);
		}
		else if(result <= 0.56f) {
			transform.position = new Vector3(-2.26f, 5.8f, 0f);
		}
		else if(result <= 0.58f) {
			transform.position = new Vector3(-2.40f, 5.8f, 0f);
		}
		else if(result <= 0.6f) {
			transform.position = new Vector3(-2.49f, 5.8f, 0f);
		}
		else if(result <= 0.62f) {
			transform.position = new Vector3(-2.64f, 5.8f, 0f);
		}
		else if(result <= 0.66f) {
			transform.position = new Vector3(-2.91f, 5.8f, 0f);
		}
		else if(result <= 0.71f) {
			transform.position = new Vector3(-3.10f, 5.8f, 0f);
		}
		else if(result <= 0.75f) {
			transform.position = new Vector3(-3.45f, 5.8f, 0f);
		}
		else {
			transform.position = new Vector3(-3.45f, 5.8f, 0f);
		}

		skAnim = GetComponent<SkeletonAnimation>();
		TrackEntry track = skAnim.AnimationState.SetAnimation(0, "gold", false);
		track.TimeScale = 0;
		track.TrackTime = 0;
	}

	public void setCoins(int _coins, int _x) {
		if(isCry) {
			// Updates during the crystal display are skipped, and ShowCoins re-reads the current
			// values afterwards.
			return;
		}
		coinsText.text = _coins.ToString();
		coinsX.text = "x" + _x.ToString();
	}

	public void ShowCrystals() {
		TrackEntry track = skAnim.AnimationState.SetAnimation(0, "gold", false);
		track.TimeScale = 0;
		track.TrackTime = 1.6f / 30f;
		coinsX.enabled = false;
		coinsText.text = CardManager.Instance.curCrystals.ToString();
		// Does not reset cryCount, so a second call during the display does not extend it.
		isCry = true;
	}

	void ShowCoins() {
		TrackEntry track = skAnim.AnimationState.SetAnimation(0, "gold", false);
		track.TimeScale = 0;
		track.TrackTime = 0f;
		coinsX.enabled = true;
		setCoins(CardManager.Instance.curCoins, CardManager.Instance.coinMultiplier);
	}

	void Update() {
		if(isCry) {
			if(cryCount <= 0) {
				isCry = false;
				cryCount = 2f;
				ShowCoins();
			}
			else {
				cryCount -= Time.deltaTime;
			}
		}
	}
}
