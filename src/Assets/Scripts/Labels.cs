/*
 * Freezes the Numbers and colors tracks at poses chosen by the inspector fields.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Labels : MonoBehaviour {

	public bool needNumbers;
	public bool isDamage;
	public int numbers;
	public bool isArmor;

	SkeletonAnimation label;

	// Use this for initialization
	void Start() {
		label = GetComponent<SkeletonAnimation>();
		if(needNumbers) {
			TrackEntry track = label.AnimationState.SetAnimation(2, "Numbers", false);
			track.TimeScale = 0;
			TrackEntry track2 = label.AnimationState.SetAnimation(3, "colors", false);
			track2.TimeScale = 0;
			if(isArmor) {
				track2.TrackTime = 1.6f / 30f;
			}
			if(isDamage) {
				track.TrackTime = (numbers - 0.4f) / 30f;
			}
			else {
				// Non-damage values sit 8 further along, e.g. numbers 5 gives 13.6/30 versus
				// 4.6/30 for damage.
				track.TrackTime = (8 + numbers + 0.6f) / 30f;
			}
		}
	}
}
