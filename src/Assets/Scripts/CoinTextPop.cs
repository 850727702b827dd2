using UnityEngine;
using Spine;
using Spine.Unity;

public class CoinTextPop : MonoBehaviour {

	public int amount;

	float lifeCount = 1f;

	// amount is the frame of the gold taken (DecreaseGold: 0 = -1 ... 8 = -500)
	void Start() {
		SkeletonAnimation label = GetComponent<SkeletonAnimation>();
		TrackEntry track = label.AnimationState.SetAnimation(2, "Numbers", false);
		track.TimeScale = 0;
		// Frame n starts at n/30 s; the +0.6 seeks into it, e.g. amount 3 gives 3.6/30 = 0.12 s.
		track.TrackTime = (amount + 0.6f) / 30f;
	}

	void Update() {
		transform.position += new Vector3(0f, 0.8f * Time.deltaTime, 0f);
		lifeCount -= Time.deltaTime;
		if(lifeCount <= 0) {
			Destroy(gameObject);
			enabled = false;
		}
	}
}
