/*
 * Sets up the select screen's three artefact slots, the reroll button and the button layout.
 * SetPositions draws three different artefact ids when values.needGenerate is set, may mark one
 * slot as an ad slot, turns each id into a coin price and an icon frame, and shows each state by
 * freezing Spine tracks at chosen times. It then calls SetUItext and places buttons according to
 * the camera aspect. SetUItext refreshes the coin and crystal labels and re-picks the button
 * frames from the slotNAD, slotNPrice and slotNp fields, so those must be filled by SetPositions
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using ROGUES_NS;
using Spine.Unity;
using Spine;
using System;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public partial class SelectManager : MonoBehaviour {

	/// <summary>
	/// Reads and updates the shared values object: it sets the slot ids, can clear canReroll, and
	/// fills the slot flags and prices that SetUItext uses later.
	/// </summary>
	void SetPositions(){
		SkeletonAnimation rerollSkel = rerollButton.GetComponent<SkeletonAnimation>();
		// TimeScale 0 stops the track from advancing, so TrackTime alone chooses which pose of
		// reroll_idle stays on screen; the same freeze-and-seek pattern is used for every button
		// and icon below.
		TrackEntry rerollTrack = rerollSkel.AnimationState.SetAnimation(0, "reroll_idle", false);
		rerollTrack.TimeScale = 0;
		rerollTrack.TrackTime = 0;

		// When an animation on track 1 completes, the reroll pose is set back to 0.8/15 s (about
		// 0.0533 s). The delegate captures the rerollTrack variable rather than its current value,
		// so the reassignments further down change which track entry it seeks.
		rerollSkel.AnimationState.Complete += delegate(TrackEntry trackEntry) {
			if (trackEntry.TrackIndex == 1) {
				rerollTrack.TrackTime = 0.8f / 15;
			}
		};

		// Random.Range with int arguments excludes the maximum, so each id is in 1..16. The loops
		// redraw until the three ids are pairwise distinct. Clearing needGenerate keeps the same
		// three ids on later calls until something sets the flag again.
		if (values.needGenerate) {
			values.slot1art = UnityEngine.Random.Range (1, 17);
			bool ok = false;
			while (!ok) {
			values.slot2art = UnityEngine.Random.Range (1, 17);
			if (values.slot2art != values.slot1art) {
			ok = true;
			}
			}
			ok = false;
			while (!ok) {
			values.slot3art = UnityEngine.Random.Range (1, 17);
			if (values.slot3art != values.slot1art && values.slot3art != values.slot2art) {
			ok = true;
			}
			}
		values.needGenerate = false;
		}
		// At most one slot becomes an ad slot. This happens only when the rewarded video is ready
		// or NO_ADS is set, and canAd is true. Range(1, 4) yields 1, 2 or 3 with equal chance.
		// This code only sets the flags to true; it never clears them here except for open slots
		// further down.
		if (Advertisement.IsReady ("rewardedVideo") || values.NO_ADS) {
			if (values.canAd) {
				int randomAD = UnityEngine.Random.Range (1, 4);
				if (randomAD == 1) {
					slot1AD = true;
				} else if (randomAD == 2) {
					slot2AD = true;
				} else if (randomAD == 3) {
					slot3AD = true;
				}
			}	
		} 

	
		// Each artefact button restarts button_idle on track 0, frozen, so the TrackTime chosen
		// below selects its pose.
		SkeletonAnimation a1_sbtn = artefactBtn1.GetComponent<SkeletonAnimation> ();
		SkeletonAnimation a2_sbtn = artefactBtn2.GetComponent<SkeletonAnimation> ();
		SkeletonAnimation a3_sbtn = artefactBtn3.GetComponent<SkeletonAnimation> ();
		TrackEntry a1Track = a1_sbtn.AnimationState.SetAnimation (0, "button_idle", false);
		TrackEntry a2Track = a2_sbtn.AnimationState.SetAnimation (0, "button_idle", false);
		TrackEntry a3Track = a3_sbtn.AnimationState.SetAnimation (0, "button_idle", false);
		a1Track.TimeScale = 0;
		a2Track.TimeScale = 0;
		a3Track.TimeScale = 0;

		// An ad slot shows the 0.8/15 s pose and no price. Otherwise the id maps to a price of
		// 750, 1000, 1500, 2000 or 2500. For example, id 12 gives 2000. An id outside 1..16
		// matches no branch, so slot1p keeps its previous value.
		if (slot1AD) {
			a1Track.TrackTime = 0.8f / 15;
			slot1Text.text = string.Empty;
		} else {
			if (values.slot1art == 1) {
				slot1p = 1500;
			} else if (values.slot1art == 2) {
				slot1p = 2500;
			} else if (values.slot1art == 3) {
				slot1p = 750;
			} else if (values.slot1art == 4) {
				slot1p = 1000;
			} else if (values.slot1art == 5) {
				slot1p = 1500;
			} else if (values.slot1art == 6) {
				slot1p = 1500;
			} else if (values.slot1art == 7) {
				slot1p = 1500;
			} else if (values.slot1art == 8) {
				slot1p = 750;
			} else if (values.slot1art == 9) {
				slot1p = 2500;
			} else if (values.slot1art == 10) {
				slot1p = 1000;
			} else if (values.slot1art == 11) {
				slot1p = 1000;
			} else if (values.slot1art == 12) {
				slot1p = 2000;
			} else if (values.slot1art == 13) {
				slot1p = 2500;
			} else if (values.slot1art == 14) {
				slot1p = 750;
			} else if (values.slot1art == 15) {
				slot1p = 2000;
			} else if (values.slot1art == 16) {
				slot1p = 2000;
			}
			// The affordable pose is at 0.0867 s and the unaffordable one at 0.12 s. For example,
			// with a price of 2000 and 1800 coins, 1800 < 2000 selects 0.12.
			if (values.curCoins >= slot1p)
				a1Track.TrackTime = 0.086666666f;
			else
				a1Track.TrackTime = 0.12f;
			slot1Text.text = slot1p.ToString ();
		}

		// Same ad check, price table and affordability choice as slot 1, applied to slot 2's id
		// and fields.
		if (slot2AD) {
			a2Track.TrackTime = 0.8f / 15;
			slot2Text.text = string.Empty;
		} else {
			a2Track.TrackTime = 0.086666666f;
			if (values.slot2art == 1) {
				slot2p = 1500;
			} else if (values.slot2art == 2) {
				slot2p = 2500;
			} else if (values.slot2art == 3) {
				slot2p = 750;
			} else if (values.slot2art == 4) {
				slot2p = 1000;
			} else if (values.slot2art == 5) {
				slot2p = 1500;
			} else if (values.slot2art == 6) {
				slot2p = 1500;
			} else if (values.slot2art == 7) {
				slot2p = 1500;
			} else if (values.slot2art == 8) {
				slot2p = 750;
			} else if (values.slot2art == 9) {
				slot2p = 2500;
			} else if (values.slot2art == 10) {
				slot2p = 1000;
			} else if (values.slot2art == 11) {
				slot2p = 1000;
			} else if (values.slot2art == 12) {
				slot2p = 2000;
			} else if (values.slot2art == 13) {
				slot2p = 2500;
			} else if (values.slot2art == 14) {
				slot2p = 750;
			} else if (values.slot2art == 15) {
				slot2p = 2000;
			} else if (values.slot2art == 16) {
				slot2p = 2000;
			}
			if (values.curCoins >= slot2p)
				a2Track.TrackTime = 0.086666666f;
			else
				a2Track.TrackTime = 0.12f;
			slot2Text.text = slot2p.ToString ();
		}

		// Same ad check, price table and affordability choice as slot 1, applied to slot 3's id
		// and fields.
		if (slot3AD) {
			a3Track.TrackTime = 0.8f / 15;
			slot3Text.text = string.Empty;
		} else {
			a3Track.TrackTime = 0.086666666f;
			if (values.slot3art == 1) {
				slot3p = 1500;
			} else if (values.slot3art == 2) {
				slot3p = 2500;
			} else if (values.slot3art == 3) {
				slot3p = 750;
			} else if (values.slot3art == 4) {
				slot3p = 1000;
			} else if (values.slot3art == 5) {
				slot3p = 1500;
			} else if (values.slot3art == 6) {
				slot3p = 1500;
			} else if (values.slot3art == 7) {
				slot3p = 1500;
			} else if (values.slot3art == 8) {
				slot3p = 750;
			} else if (values.slot3art == 9) {
				slot3p = 2500;
			} else if (values.slot3art == 10) {
				slot3p = 1000;
			} else if (values.slot3art == 11) {
				slot3p = 1000;
			} else if (values.slot3art == 12) {
				slot3p = 2000;
			} else if (values.slot3art == 13) {
				slot3p = 2500;
			} else if (values.slot3art == 14) {
				slot3p = 750;
			} else if (values.slot3art == 15) {
				slot3p = 2000;
			} else if (values.slot3art == 16) {
				slot3p = 2000;
			}
			if (values.curCoins >= slot3p)
				a3Track.TrackTime = 0.086666666f;
			else
				a3Track.TrackTime = 0.12f;

			slot3Text.text = slot3p.ToString ();
		}


		// The icon tracks are kept in fields, not locals. The frozen time comes from the
		// aNoffFrame field whose N equals the slot's artefact id; an id outside 1..16 leaves the
		// track at the start set by SetAnimation.
		SkeletonAnimation a1_icon = artefact1icon.GetComponent<SkeletonAnimation>();
		a_icon1Track = a1_icon.AnimationState.SetAnimation(0, "artefact_idle", false);
		a_icon1Track.TimeScale = 0;

		if(values.slot1art == 1){
			a_icon1Track.TrackTime = a1offFrame;
		}else	if(values.slot1art == 2){
			a_icon1Track.TrackTime = a2offFrame;
		}else	if(values.slot1art == 3){
			a_icon1Track.TrackTime = a3offFrame;
		}else	if(values.slot1art == 4){
			a_icon1Track.TrackTime = a4offFrame;
		}else	if(values.slot1art == 5){
			a_icon1Track.TrackTime = a5offFrame;
		}else	if(values.slot1art == 6){
			a_icon1Track.TrackTime = a6offFrame;
		}else	if(values.slot1art == 7){
			a_icon1Track.TrackTime = a7offFrame;
		}else	if(values.slot1art == 8){
			a_icon1Track.TrackTime = a8offFrame;
		}else	if(values.slot1art == 9){
			a_icon1Track.TrackTime = a9offFrame;
		}else	if(values.slot1art == 10){
			a_icon1Track.TrackTime = a10offFrame;
		}else	if(values.slot1art == 11){
			a_icon1Track.TrackTime = a11offFrame;
		}else	if(values.slot1art == 12){
			a_icon1Track.TrackTime = a12offFrame;
		}else	if(values.slot1art == 13){
			a_icon1Track.TrackTime = a13offFrame;
		}else	if(values.slot1art == 14){
			a_icon1Track.TrackTime = a14offFrame;
		}else	if(values.slot1art == 15){
			a_icon1Track.TrackTime = a15offFrame;
		}else	if(values.slot1art == 16){
			a_icon1Track.TrackTime = a16offFrame;
		}

	
		// Same id-to-frame lookup as slot 1, for the second icon.
		SkeletonAnimation a2_icon = artefact2icon.GetComponent<SkeletonAnimation>();
		a_icon2Track = a2_icon.AnimationState.SetAnimation(0, "artefact_idle", false);
		a_icon2Track.TimeScale = 0;
		if(values.slot2art == 1){
			a_icon2Track.TrackTime = a1offFrame;
		}else	if(values.slot2art == 2){
			a_icon2Track.TrackTime = a2offFrame;
		}else	if(values.slot2art == 3){
			a_icon2Track.TrackTime = a3offFrame;
		}else	if(values.slot2art == 4){
			a_icon2Track.TrackTime = a4offFrame;
		}else	if(values.slot2art == 5){
			a_icon2Track.TrackTime = a5offFrame;
		}else	if(values.slot2art == 6){
			a_icon2Track.TrackTime = a6offFrame;
		}else	if(values.slot2art == 7){
			a_icon2Track.TrackTime = a7offFrame;
		}else	if(values.slot2art == 8){
			a_icon2Track.TrackTime = a8offFrame;
		}else	if(values.slot2art == 9){
			a_icon2Track.TrackTime = a9offFrame;
		}else	if(values.slot2art == 10){
			a_icon2Track.TrackTime = a10offFrame;
		}else	if(values.slot2art == 11){
			a_icon2Track.TrackTime = a11offFrame;
		}else	if(values.slot2art == 12){
			a_icon2Track.TrackTime = a12offFrame;
		}else	if(values.slot2art == 13){
			a_icon2Track.TrackTime = a13offFrame;
		}else	if(values.slot2art == 14){
			a_icon2Track.TrackTime = a14offFrame;
		}else	if(values.slot2art == 15){
			a_icon2Track.TrackTime = a15offFrame;
		}else	if(values.slot2art == 16){
			a_icon2Track.TrackTime = a16offFrame;
		}

		// Same id-to-frame lookup as slot 1, for the third icon.
		SkeletonAnimation a3_icon = artefact3icon.GetComponent<SkeletonAnimation>();
		a_icon3Track = a3_icon.AnimationState.SetAnimation(0, "artefact_idle", false);
		a_icon3Track.TimeScale = 0;
		if(values.slot3art == 1){
			a_icon3Track.TrackTime = a1offFrame;
		}else	if(values.slot3art == 2){
			a_icon3Track.TrackTime = a2offFrame;
		}else	if(values.slot3art == 3){
			a_icon3Track.TrackTime = a3offFrame;
		}else	if(values.slot3art == 4){
			a_icon3Track.TrackTime = a4offFrame;
		}else	if(values.slot3art == 5){
			a_icon3Track.TrackTime = a5offFrame;
		}else	if(values.slot3art == 6){
			a_icon3Track.TrackTime = a6offFrame;
		}else	if(values.slot3art == 7){
			a_icon3Track.TrackTime = a7offFrame;
		}else	if(values.slot3art == 8){
			a_icon3Track.TrackTime = a8offFrame;
		}else	if(values.slot3art == 9){
			a_icon3Track.TrackTime = a9offFrame;
		}else	if(values.slot3art == 10){
			a_icon3Track.TrackTime = a10offFrame;
		}else	if(values.slot3art == 11){
			a_icon3Track.TrackTime = a11offFrame;
		}else	if(values.slot3art == 12){
			a_icon3Track.TrackTime = a12offFrame;
		}else	if(values.slot3art == 13){
			a_icon3Track.TrackTime = a13offFrame;
		}else	if(values.slot3art == 14){
			a_icon3Track.TrackTime = a14offFrame;
		}else	if(values.slot3art == 15){
			a_icon3Track.TrackTime = a15offFrame;
		}else	if(values.slot3art == 16){
			a_icon3Track.TrackTime = a16offFrame;
		}

		// An open slot overrides both the ad state and the price: the ad flag is cleared, the pose
		// is set to 0 and the price text is blanked. slotNPrice is set to true, which SetUItext
		// and the reroll check below both read. This runs after the price text was written, so the
		// blank wins.
		if(values.slot1open){
			slot1AD = false;
		a1Track.TrackTime = 0;
			slot1Price = true;
			slot1Text.text = string.Empty;
		}
		if(values.slot2open){
			slot2AD = false;
		a2Track.TrackTime = 0;
			slot2Price = true;
			slot2Text.text = string.Empty;
		}
		if(values.slot3open){
			slot3AD = false;
		a3Track.TrackTime = 0;
			slot3Price = true;
			slot3Text.text = string.Empty;
		}
		// When rerolling is unavailable, the reroll animation is restarted frozen at the 0.8/15 s
		// pose. rerollTrack is reassigned, so the Complete handler above now seeks this new entry.
		if (!values.canReroll) {
			rerollTrack = rerollSkel.AnimationState.SetAnimation (0, "reroll_idle", false);
			rerollTrack.TimeScale = 0;
			rerollTrack.TrackTime = 0.8f / 15;
		}
		// Once all three slots are open, rerolling is turned off in the shared values, so later
		// calls also take the branch above.
		if (slot1Price && slot2Price && slot3Price) {
			values.canReroll = false;
			rerollTrack = rerollSkel.AnimationState.SetAnimation (0, "reroll_idle", false);
			rerollTrack.TimeScale = 0;
			rerollTrack.TrackTime = 0.8f / 15;
		}
		// Must run after the slot flags and prices are settled. SetUItext calls SetAnimation on
		// track 0 of each button again, so the poses it picks replace the ones set above.
		SetUItext ();

		// The aspect is truncated to two decimals before the threshold checks. For example,
		// 1080x1920 gives 0.5625, then (int)56.25 = 56, so 0.56, which takes the <= 0.56 branch.
		// An aspect of 0.4615 becomes 0.46 and takes the first branch.
		float ratio = Camera.main.aspect;
		ratio = (int)(ratio * 100) / 100.0f;

		// Only the narrowest branch also rescales the reroll button, heroInfo and scoreInfo, moves
		// the hero arrows and sets needScale; the other branches leave these untouched.
		if (ratio <= 0.52f) {
				backButton.transform.position = new Vector3(-3.18f, 5.50f, 4.1f);
				upButton.transform.position = new Vector3(-3.18f, -7.35f, 4.1f);
				options1Btn.transform.position = new Vector3(2.75f, 5.9f, 0);
				options2Btn.transform.position = new Vector3(2.75f, -6.9f, 0);
				questBtn.transform.position = new Vector3(-3.19f, 3.1f, 4.1f);
				achievementsBtn.transform.position = new Vector3(-3.25f, 1.4f, 4.1f);
					shopBtn.transform.position = new Vector3(3.21f, 3.0f, 4.1f);
					passivesBtn.transform.position = new Vector3(3.18f, 1.5f, 4.1f);
			heroLeftBtn.transform.position = new Vector3 (-2.47f, -0.511f, 4.13f);
			heroRightBtn.transform.position = new Vector3 (2.47f, -0.511f, 4.13f);
			rerollButton.transform.position = new Vector3(2.76f, -12.8f, 0f);
			rerollButton.transform.localScale = new Vector3(0.5636004f, 0.5636004f, 0.5636004f);
			heroInfo.gameObject.transform.localScale =new Vector3 (0.6409454f, 0.6409454f, 0.6409454f);
			scoreInfo.gameObject.transform.localScale =new Vector3 (91.66758f, 91.66758f, 91.66758f);
			needScale = true;
		} else if (ratio <= 0.56f) {
				upButton.transform.position = new Vector3(-3.6f, -7.35f, 4.1f);
				backButton.transform.position = new Vector3(-3.6f, 5.50f, 4.1f);
				options1Btn.transform.position = new Vector3(3.15f, 5.9f, 0);
				options2Btn.transform.position = new Vector3(3.15f, -6.9f, 0);

			rerollButton.transform.position = new Vector3(3.0500002f, -12.8f, 0f);
			questBtn.transform.position = new Vector3(-3.6f, 3.1f, 4.1f);
					passivesBtn.transform.position = new Vector3(3.6f, 1.5f, 4.1f);
					shopBtn.transform.position = new Vector3(3.6f, 3.0f, 4.1f);
			achievementsBtn.transform.position = new Vector3(-3.6f, 1.4f, 4.1f);

		} else if (ratio <= 0.58f) {
				upButton.transform.position = new Vector3(-3.8f, -7.35f, 4.1f);
				backButton.transform.position = new Vector3(-3.8f, 5.50f, 4.1f);
				options1Btn.transform.position = new Vector3(3.31f, 5.9f, 0);
				options2Btn.transform.position = new Vector3(3.31f, -6.9f, 0);
			rerollButton.transform.position = new Vector3(3.21f, -12.8f, 0f);
			questBtn.transform.position = new Vector3(-3.8f, 3.1f, 4.1f);
					passivesBtn.transform.position = new Vector3(3.7f, 1.5f, 4.1f);
					shopBtn.transform.position = new Vector3(3.7f, 3.0f, 4.1f);
			achievementsBtn.transform.position = new Vector3(-3.8f, 1.4f, 4.1f);

		} else if (ratio <= 0.6f) {
				upButton.transform.position = new Vector3(-3.8f, -7.35f, 4.1f);
				backButton.transform.position = new Vector3(-3.8f, 5.50f, 4.1f);
				options1Btn.transform.position = new Vector3(3.4f, 5.9f, 0);
				options2Btn.transform.position = new Vector3(3.4f, -6.9f, 0);
			rerollButton.transform.position = new Vector3(3.3000002f, -12.8f, 0f);
			questBtn.transform.position = new Vector3(-3.8f, 3.1f, 4.1f);
					passivesBtn.transform.position = new Vector3(3.8f, 1.5f, 4.1f);
					shopBtn.transform.position = new Vector3(3.8f, 3.0f, 4.1f);
			achievementsBtn.transform.position = new Vector3(-3.8f, 1.4f, 4.1f);

		} else if (ratio <= 0.62f) {
				upButton.transform.position = new Vector3(-4.0f, -7.35f, 4.1f);
				backButton.transform.position = new Vector3(-4.0f, 5.50f, 4.1f);
				options1Btn.transform.position = new Vector3(3.56f, 5.9f, 0);
				options2Btn.transform.position = new Vector3(3.56f, -6.9f, 0);
			rerollButton.transform.position = new Vector3(3.46f, -12.8f, 0f);
			questBtn.transform.position = new Vector3(-4.0f, 3.1f, 4.1f);
					passivesBtn.transform.position = new Vector3(4.0f, 1.5f, 4.1f);
					shopBtn.transform.position = new Vector3(4.0f, 3.0f, 4.1f);
			achievementsBtn.transform.position = new Vector3(-4.0f, 1.4f, 4.1f);

		} else if (ratio <= 0.66f) {
				upButton.transform.position = new Vector3(-4.3f, -7.35f, 4.1f);
				backButton.transform.position = new Vector3(-4.3f, 5.50f, 4.1f);
				options1Btn.transform.position = new Vector3(3.82f, 5.9f, 0);
				options2Btn.transform.position = new Vector3(3.82f, -6.9f, 0);
			rerollButton.transform.position = new Vector3(3.72f, -12.8f, 0f);
			questBtn.transform.position = new Vector3(-4.3f, 3.1f, 4.1f);
					passivesBtn.transform.position = new Vector3(4.2f, 1.5f, 4.1f);
					shopBtn.transform.position = new Vector3(4.2f, 3.0f, 4.1f);
			achievementsBtn.transform.position = new Vector3(-4.3f, 1.4f, 4.1f);

		} else if (ratio <= 0.71f) {
				upButton.transform.position = new Vector3(-4.5f, -7.35f, 4.1f);
				backButton.transform.position = new Vector3(-4.5f, 5.50f, 4.1f);
				options1Btn.transform.position = new Vector3(4.1f, 5.9f, 0);
				options2Btn.transform.position = new Vector3(4.1f, -6.9f, 0);
			rerollButton.transform.position = new Vector3(4.0f, -12.8f, 0f);
			questBtn.transform.position = new Vector3(-4.5f, 3.1f, 4.1f);
					passivesBtn.transform.position = new Vector3(4.5f, 1.5f, 4.1f);
					shopBtn.transform.position = new Vector3(4.5f, 3.0f, 4.1f);
			achievementsBtn.transform.position = new Vector3(-4.5f, 1.4f, 4.1f);

		} else if (ratio <= 0.75f) {
				upButton.transform.position = new Vector3(-4.8f, -7.35f, 4.1f);
				backButton.transform.position = new Vector3(-4.8f, 5.50f, 4.1f);
				options1Btn.transform.position = new Vector3(4.37f, 5.9f, 0);
				options2Btn.transform.position = new Vector3(4.37f, -6.9f, 0);
			rerollButton.transform.position = new Vector3(4.27f, -12.8f, 0f);
			questBtn.transform.position = new Vector3(-4.8f, 3.1f, 4.1f);
					passivesBtn.transform.position = new Vector3(4.8f, 1.5f, 4.1f);
					shopBtn.transform.position = new Vector3(4.8f, 3.0f, 4.1f);
			achievementsBtn.transform.position = new Vector3(-4.8f, 1.4f, 4.1f);

		} else {
				upButton.transform.position = new Vector3(-4.8f, -7.35f, 4.1f);
				backButton.transform.position = new Vector3(-4.8f, 5.50f, 4.1f);
				options1Btn.transform.position = new Vector3(4.37f, 5.9f, 0);
				options2Btn.transform.position = new Vector3(4.37f, -6.9f, 0);
			rerollButton.transform.position = new Vector3(4.27f, -12.8f, 0f);
			questBtn.transform.position = new Vector3(-4.8f, 3.1f, 4.1f);
					passivesBtn.transform.position = new Vector3(4.8f, 1.5f, 4.1f);
					shopBtn.transform.position = new Vector3(4.8f, 3.0f, 4.1f);
			achievementsBtn.transform.position = new Vector3(-4.8f, 1.4f, 4.1f);

		}
		// These are taken from the buttons after placement, so they inherit the x and z chosen by
		// the aspect branch. The second position of each pair keeps that x and z and replaces y
		// with 6.75 or 7.18. They must be computed after the layout step.
		backDwPos = backButton.transform.position;
		backUpPos = new Vector3 (backDwPos.x, 6.75f, backDwPos.z);
		optDwPos = options1Btn.transform.position;
		optUpPos = new Vector3 (optDwPos.x, 7.18f, optDwPos.z);
	}

		/// <summary>
		/// Refreshes the labels and the button poses without touching prices or ids. Each currency
		/// is written to two labels. For each button the first matching case wins: ad slot (0.8/15
		/// s, text cleared), open slot (pose 0), affordable (0.0867 s), otherwise 0.12 s. For
		/// example, with slot1p = 1500 and 1499 coins, the button shows 0.12. The price text is
		/// left as SetPositions wrote it.
		/// </summary>
		public void SetUItext(){
		coins.text = values.curCoins.ToString ();
			coins2.text = values.curCoins.ToString ();
		crystals.text = values.curCrystals.ToString ();
			crystals2.text = values.curCrystals.ToString ();

		// Restarting button_idle on track 0 replaces the current entry, so each pose is chosen
		// from scratch on every call.
		SkeletonAnimation a1_sbtn = artefactBtn1.GetComponent<SkeletonAnimation> ();
		SkeletonAnimation a2_sbtn = artefactBtn2.GetComponent<SkeletonAnimation> ();
		SkeletonAnimation a3_sbtn = artefactBtn3.GetComponent<SkeletonAnimation> ();
		TrackEntry a1Track = a1_sbtn.AnimationState.SetAnimation (0, "button_idle", false);
		TrackEntry a2Track = a2_sbtn.AnimationState.SetAnimation (0, "button_idle", false);
		TrackEntry a3Track = a3_sbtn.AnimationState.SetAnimation (0, "button_idle", false);
		a1Track.TimeScale = 0;
		a2Track.TimeScale = 0;
		a3Track.TimeScale = 0;

		if (slot1AD) {
			a1Track.TrackTime = 0.8f / 15;
			slot1Text.text = string.Empty;
		} else {
			// Matches the pose 0 that SetPositions gives an open slot, so refreshing coins does
			// not turn an open slot back into a priced one.
			if (slot1Price) {
				a1Track.TrackTime = 0;
			} else if (values.curCoins >= slot1p)
				a1Track.TrackTime = 0.086666666f;
			else
				a1Track.TrackTime = 0.12f;
		}

		if (slot2AD) {
			a2Track.TrackTime = 0.8f / 15;
			slot2Text.text = string.Empty;
		} else {
			// Same precedence as slot 1, for slot 2.
			if (slot2Price) {
				a2Track.TrackTime = 0;
			} else if (values.curCoins >= slot2p)
				a2Track.TrackTime = 0.086666666f;
			else
				a2Track.TrackTime = 0.12f;
		}

		if (slot3AD) {
			a3Track.TrackTime = 0.8f / 15;
			slot3Text.text = string.Empty;
		} else {
			// Same precedence as slot 1, for slot 3.
			if (slot3Price) {
				a3Track.TrackTime = 0;
			} else if (values.curCoins >= slot3p)
				a3Track.TrackTime = 0.086666666f;
			else
				a3Track.TrackTime = 0.12f;
		}
	}
}
