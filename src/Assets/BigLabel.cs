using UnityEngine;
using Spine;
using Spine.Unity;

public class BigLabel : MonoBehaviour {

	public int value;
	public bool isDamage;
	public bool isArmor;

	// frames as in Labels: damage numbers first, gains after the 8 damage frames; armor has its own colour
	void Start() {
		SkeletonAnimation label = GetComponent<SkeletonAnimation>();
		TrackEntry track = label.AnimationState.SetAnimation(2, "Numbers", false);
		track.TimeScale = 0;
		TrackEntry track2 = label.AnimationState.SetAnimation(3, "colors", false);
		track2.TimeScale = 0;
		if(isArmor) {
			track2.TrackTime = 1.6f / 30f;
		}
		if(isDamage) {
			track.TrackTime = (value - 0.4f) / 30f;
		}
		else {
			track.TrackTime = (8 + value + 0.6f) / 30f;
		}
		Destroy(gameObject, 1f);
	}
}
