/*
 * After a one-second delay and then every four seconds, plays one of two skull actions, chosen
 * evenly, once on track 1 of the attached skeleton.
 */
using UnityEngine;
using System;
using Spine.Unity;
using Spine;



public class SkullAnim : MonoBehaviour {
	
	SkeletonAnimation skullAnim;

	float actionCount=1;

	// Use this for initialization
	void Start () {
		skullAnim = GetComponent<SkeletonAnimation>();
	}
	
	// Update is called once per frame
	void Update () {
		if (actionCount <= 0) {
			actionCount = 4;
			int chose = UnityEngine.Random.Range (0, 2);
			if (chose == 0) {
				skullAnim.AnimationState.SetAnimation (1, "skull action 1", false);
			} else
				skullAnim.AnimationState.SetAnimation (1, "skull action 2", false);
		} else
			actionCount -= Time.deltaTime;
	}
}
