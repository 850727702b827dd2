/*
 * Runs an egg card with a hit-point value that is shown by freezing the "numbers" animation on
 * track 3 at a time computed from that value. Damage, fireball and lightning lower the value. At
 * 0, each takes the card through a track-2 animation to the Complete handler, which either spawns
 * a SPIDER_ID card in the same slot or just removes the egg. KillCard removes the egg with mission
 * credit, while KillCardEgg (flag t) hatches it into a spider. Spell kills also hatch and
 * additionally count toward the spell-kill mission.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class EggsCard : BaseCard {

	private bool needToKill = false;
	private bool needSwitch1 = true;
	private bool needSwitch2 = true;
	private bool isFire = false;
	private bool isLightning = false;
	SkeletonAnimation enemyAnim;
	public GameObject landFX;
	/// <summary>
	/// Chooses the outcome of needToKill: true hatches a spider, false destroys with mission
	/// credit.
	/// </summary>
	private bool t = false;
	private CardManager cardManager;
	private GameValues values;

	void Start () {
		cardManager = CardManager.Instance;
		values = SceneController.Instance.GetComponent<GameValues>();
		needSwitch1 = true;
		needSwitch2 = true;
		needMove = false;
		isFire = false;
		isLightning = false;
		needToKill = false;
		enemyAnim = GetComponent<SkeletonAnimation>();
		if (!fromBox) {
			enemyAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
		} else {
			needSwitch1 = false;
			needSwitch2 = false;
			enemyAnim.AnimationState.SetAnimation(0, "card_open", false).TimeScale = 1.5f;
		}
		enemyAnim.AnimationState.SetAnimation(1, "idle1", true).TrackTime = Random.Range(0f,50f)/30f;
		// Track 3 must exist before setHP, which reads it to display the value.
		enemyAnim.AnimationState.SetAnimation(3, "numbers", false).TimeScale = 0f;
		setHP(value, false, false);
		enemyAnim.AnimationState.Event += HandleEvent;
		enemyAnim.AnimationState.Complete += delegate (Spine.TrackEntry _track) {

			// A spell kill always hatches a spider, updates the missions and adds a capped
			// spell-kill count for mission 12.
			if (isFire || isLightning) {
				if (_track.TrackIndex == 2) {
					
					cardManager.slotsState[curx, cury] = false;
					CardManager.Instance.AddCardToList(curx, cury, CardManager.SPIDER_ID, true);
					if (isFire) {
						isFire = false;
						cardManager.fballsLeft -= 1;
					} else {
						isLightning = false;
					}
					CheckMissions();
					if (values.mission1 == 12 || values.mission2 == 12 || values.mission3 == 12) {
						values.curSpellKills += 1;
						if (values.curSpellKills > values.maxSpellKills) {
							values.curSpellKills = values.maxSpellKills;
						}
					}
					Destroy (this.gameObject, 0.1f);
				}
			}

			if (needToKill && _track.TrackIndex == 2) {
				// Hatched through KillCardEgg: a spider appears unless the board is reloading, and
				// no missions are counted.
				if (t) {
					needToKill = false;
					
					cardManager.slotsState[curx, cury] = false;
					if (!cardManager.isReloading) {
						CardManager.Instance.AddCardToList(curx, cury, CardManager.SPIDER_ID, true);
					}
					Destroy(this.gameObject, 0.1f);
				} else {

					needToKill = false;
					
					cardManager.slotsState[curx, cury] = false;
					CheckMissions();
					Destroy(this.gameObject);
				}
				
			} else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0) {
				needSwitch2 = false;
				if (!cardManager.isBlind) {
					enemyAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;
				}
				if (cardManager.isReloading) {
					cardManager.reloadLeft -= 1;
				}
			} else if (fromBox && _track.TrackIndex == 0 && cardManager.isOpening) {
				cardManager.isOpening = false;
			}
		};
	}

	void HandleEvent (Spine.TrackEntry _track, Spine.Event _event) {
		if (_event.Data.Name == "startevent" && needSwitch1) {
			needSwitch1 = false;
			Instantiate(landFX, this.transform.position, new Quaternion(0,0,0,1));
		}
	}

	public override void SetBlind() {
		enemyAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
	}

	public override void EndBlind() {
		enemyAnim.AnimationState.SetAnimation(2, "card_open", false);
	}

	/// <summary>
	/// Does nothing before Start has run or while track 3 is empty. Values below 0 become 0, and
	/// each unit moves the frozen numbers track by 1/30 s. For example, a value of 5 gives (5 +
	/// 0.6)/30 ≈ 0.187 s.
	/// </summary>
	public override void setHP(int _value, bool _dmg = true, bool _damage =false) {
		if (enemyAnim == null) return;
		
		TrackEntry numbersEntry = enemyAnim.AnimationState.GetCurrent(3);
		// No point in displaying a number if we have no reference to it.
		if(numbersEntry == null) return;
		
		if (_value <= 0) {
			_value = 0;
		}
		numbersEntry.TrackTime = (_value + 0.6f) / 30f;

		value = _value;
	}

	public override void ReceiveFireball(int _value) {
		TrackEntry numbersEntry = enemyAnim.AnimationState.GetCurrent(3);
		
		if(numbersEntry == null) return;

		// A lethal fireball is counted after the close animation; a non-lethal one is counted
		// immediately.
		if (_value <= 0) {
			isFire = true;
			_value = 0;
			enemyAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
		} else {
			cardManager.fballsLeft -= 1;
		}

		numbersEntry.TrackTime = (_value + 0.6f) / 30f;

		value = _value;
	}

	public override void ReceiveLightning(int _value) {
		TrackEntry numbersEntry = enemyAnim.AnimationState.GetCurrent(3);
		
		if(numbersEntry == null) return;

		if (_value <= 0) {
			isLightning = true;
			_value = 0;
			enemyAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
		}

		numbersEntry.TrackTime = (_value + 0.6f) / 30f;

		value = _value;
	}


	public override void ReceiveDamage(int _value, int _targetX, int _targetY) {
		TrackEntry numbersEntry = enemyAnim.AnimationState.GetCurrent(3);
		
		if(numbersEntry == null) return;
		
		// At 0, the next card is placed at the attacker's target coordinates before the egg is
		// killed without hatching.
		if (_value <= 0) {
			_value = 0;
			cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false);
			KillCard();
		}

		numbersEntry.TrackTime = (_value + 0.6f) / 30f;

		value = _value;
	}

	/// <summary>
	/// Shows 0 and plays hit1. On completion, with t false, the egg is destroyed at once with
	/// mission credit.
	/// </summary>
	public override void KillCard () {
		needToKill = true;
		setHP (0);
		enemyAnim.AnimationState.SetAnimation(2, "hit1", false);
	}

	/// <summary>
	/// Hatching path: plays hit1 during a reload and card_close otherwise. The spider is added in
	/// the Complete handler only when not reloading.
	/// </summary>
	public void KillCardEgg () {
		t = true;
		if (cardManager.isReloading) {
			enemyAnim.AnimationState.SetAnimation(2, "hit1", false);
		} else {
			enemyAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
		}

		needToKill = true;
	}

	public override void KillCard2 () {
		cardManager.slotsState[curx, cury] = false;
		CheckMissions();
		Destroy(this.gameObject);
	}

	#region Enemy checks
	/// <summary>
	/// Credits the egg mission (slot value 2) and the enemy mission (slot value 3), each capped at
	/// its maximum.
	/// </summary>
	private void CheckMissions() {
		if (values.mission1 == 2 || values.mission2 == 2 || values.mission3 == 2) {
			values.curEggs += 1;
			if (values.curEggs > values.maxEggs) {
				values.curEggs = values.maxEggs;
			}
		}
		if (values.mission1 == 3 || values.mission2 == 3 || values.mission3 == 3) {
			values.curEnemiesDes += 1;
			if (values.curEnemiesDes > values.maxEnemiesDes) {
				values.curEnemiesDes = values.maxEnemiesDes;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Slides into a free slot at 8·deltaTime of the remaining gap per frame, then snaps within
	/// 0.01 units and marks the slot occupied.
	/// </summary>
	void Update () {
		if (needMove && !cardManager.slotsState[curx, cury]) {
			transform.position = Vector3.Lerp(transform.position, targetPos, 8.0F * Time.deltaTime);
			if (Vector3.Distance(transform.position, targetPos) < 0.01) {
				cardManager.slotsState[curx, cury] = true;
				needMove = false;
				transform.position = targetPos;
			}
		}
	}
}
