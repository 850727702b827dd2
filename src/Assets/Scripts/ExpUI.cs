/*
 * Drives a Spine experience bar whose frozen tracks show the level number and the fill percent.
 * setExp turns experience into a percent and animates the bar from the last fill to it. When the
 * new percent is lower, it treats this as a level-up: it fills to 100 first, and the Complete
 * handler on track 0 then resets the bar and replays setExp with the stored values.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class ExpUI : MonoBehaviour {
	
	[SerializeField]
	public Text expText;

	SkeletonAnimation uiAnim;
	float targetValue;
	bool needLevelUP;

	float fillAmount;
	float currentExp;
	float maximumExp;
	int currentLevel;

	// Use this for initialization
	void Start() {
		float result = Camera.main.aspect;
		result = (int)(result * 100f) / 100f;
		if(result <= 0.52f) {
			transform.position = new Vector3(0.7f, 6.6f, 0f);
		}

		fillAmount = 0f;
		uiAnim = GetComponent<SkeletonAnimation>();
		uiAnim.AnimationState.SetAnimation(0, "exp", false).TimeScale= 0;
		var entry = uiAnim.AnimationState.SetAnimation(1, "exp_numbers", false);
		entry.TimeScale = 0;
		entry.TrackTime = 0;
		needLevelUP = false;
		// Fires when the fill animation reaches its AnimationEnd. It restarts from 0 only when a
		// level-up was queued, so the second setExp cannot loop.
		uiAnim.AnimationState.Complete += delegate (TrackEntry _track) {
			if(_track.TrackIndex == 0) {
				if(needLevelUP) {
					needLevelUP = false;
					TrackEntry track = uiAnim.AnimationState.SetAnimation(0, "exp", false);
					track.TimeScale = 0;
					track.TrackTime = 0;
					fillAmount = 0f;
					setExp(currentLevel, currentExp, maximumExp);
				}
			}
		};
	}

	public void setExp(int _level, float _curEXP, float _maxEXP) {
		// E.g. 30 of 120 experience gives 25.
		targetValue = _curEXP / _maxEXP * 100;
		TrackEntry track = uiAnim.AnimationState.SetAnimation(1, "exp_numbers", false);
		track.TimeScale = 0;
		// Level 3 shows the number pose at 3.6/30.
		track.TrackTime = (_level + 0.6f) / 30f;
		// A drop below the current fill means a level-up. The real values are kept for the
		// Complete handler, and the bar first runs to 100.
		if(targetValue < fillAmount) {
			needLevelUP = true;
			targetValue = 100f;
			currentExp = _curEXP;
			maximumExp = _maxEXP;
			currentLevel = _level;
		}
		expText.text = _curEXP.ToString() + "/" + _maxEXP.ToString();
		UpdateFill();
	}

	public void UpdateFill() {
		var entry = uiAnim.AnimationState.SetAnimation(0, "exp", false);
		entry.TimeScale = 2;
		// Plays from the old fill to the target at double speed, e.g. 25 to 60 runs from 25.6/30
		// to 60.6/30. fillAmount is then moved up for the next call.
		entry.TrackTime = (fillAmount + 0.6f) / 30f;
		entry.AnimationEnd = (targetValue + 0.6f) / 30f;
		fillAmount = targetValue;
	}

}
