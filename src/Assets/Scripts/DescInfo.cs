using UnityEngine;
using Spine;
using Spine.Unity;

public class DescInfo : MonoBehaviour {

	public int type;

	bool touchStarted = false;

	// one frame of the descriptions strip per card type
	void Start() {
		SkeletonAnimation skanim = GetComponent<SkeletonAnimation>();
		TrackEntry track = skanim.AnimationState.SetAnimation(0, "descs", false);
		track.TimeScale = 0;
		// Same frame lookup as the number strips: type 4 seeks 4.6/30 ≈ 0.153 s, inside frame 4,
		// and the zero time scale holds it there.
		track.TrackTime = (type + 0.6f) / 30f;
	}

	// the long press that opened it ends in a tap: close only on a tap begun after the panel showed
	void Update() {
		if(MyInputManager.Instance.tap2) {
			touchStarted = true;
		}
		if(touchStarted && MyInputManager.Instance.tap) {
			AudioManager.instance.PlaySound("Click");
			CardManager.Instance.ShowUI();
			Destroy(gameObject);
			enabled = false;
		}
	}
}
