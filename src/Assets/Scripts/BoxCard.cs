/*
 * Runs one box card on the board: it plays the landing and opening animations, and when the box is
 * broken it is replaced by a random drop card. Start sets four Spine tracks: 0 for the entry, 1
 * for idle, 2 for open, close and hit, and 3 for a frozen "special" pose. It also hooks a Complete
 * handler that acts on whichever track finished. Damage, KillCard and spells only start a track-2
 * animation and set a flag. The handler then frees the slot, queues the drop through CardManager,
 * updates missions and destroys the object. The mimic cooldown counter lives on CardManager and is
 * shared with ChestCard.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class BoxCard : BaseCard {

	/// <summary>
	/// Set by KillCard; the next completion on track 2 frees the slot, adds the drop and destroys
	/// the card.
	/// </summary>
	private bool needToKill = false;
	/// <summary>
	/// needSwitch1 is cleared by the "startevent" once the landing effect has spawned, and
	/// needSwitch2 once track 0 ends and the open animation starts. Both start false for cards that
	/// come from a box.
	/// </summary>
	private bool needSwitch1 = true;
	private bool needSwitch2 = true;
	/// <summary>
	/// Set when a spell takes the value to 0 and read when track 2 completes, so the drop appears
	/// only after the close animation.
	/// </summary>
	private bool isFire = false;
	private bool isLightning = false;
	SkeletonAnimation boxAnim;
	public GameObject landFX;
	public GameObject dissolver;
	private CardManager cardManager;
	private int randomValue;
	private bool isMimik = false;
	private GameValues values;

	void Start () {
		values = SceneController.Instance.GetComponent<GameValues>();
		cardManager = CardManager.Instance;
		needSwitch1 = true;
		needSwitch2 = true;
		needMove = false;
		isFire = false;
		isLightning = false;
		needToKill = false;
		// A mimic rolls only while the shared cooldown is 0, with a 15% chance (0–14 of 0–99), and
		// it resets the cooldown to 3. For example, once a mimic appears, the next three box or
		// chest spawns each lower the counter by one, and the fourth may roll again.
		randomValue = Random.Range(0,100);
		if (randomValue < 15 && cardManager.canMimik == 0) {
			cardManager.canMimik = 3;
			isMimik = true;
		} else if (cardManager.canMimik > 0) {
			cardManager.canMimik -= 1;
		}
		boxAnim = GetComponent<SkeletonAnimation>();
		if (!fromBox) {
			boxAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
		} else {
			needSwitch1 = false;
			needSwitch2 = false;
			boxAnim.AnimationState.SetAnimation(0, "card_open", false).TimeScale = 1.5f;
		}
		// Idle starts at a random point between 0 and about 1.67 s, so cards placed together do
		// not animate in step.
		boxAnim.AnimationState.SetAnimation(1, "idle1", true).TrackTime = Random.Range(0f,50f)/30f;
		boxAnim.AnimationState.SetAnimation(3, "special", false).TimeScale = 0f;
		boxAnim.AnimationState.Event += HandleEvent;
		// Every lifecycle step is driven from here, keyed on which track index completed.
		boxAnim.AnimationState.Complete += delegate (Spine.TrackEntry _track) {
			
			if (isFire || isLightning) {
				if (_track.TrackIndex == 2) {
					
					cardManager.slotsState[curx, cury] = false;
					CardManager.Instance.AddCardToList(curx, cury, GetRandomDrop(), true);
					if (isFire) {
						isFire = false;
						// A lethal fireball is counted only after its close animation ends; a
						// non-lethal one is counted at once in ReceiveFireball.
						cardManager.fballsLeft -= 1;
					} else {
						isLightning = false;
					}
					CheckMissions ();
					Destroy (this.gameObject, 0.1f);
				}
			}

			if (needToKill && _track.TrackIndex == 2) {
				needToKill = false;
				cardManager.slotsState[curx, cury] = false;
				// While the board reloads, the box leaves no drop.
				if (!cardManager.isReloading) {
					CardManager.Instance.AddCardToList(curx, cury, GetRandomDrop(), true);
				}
				CardManager.Instance.needNextMove = true;
				CheckMissions();
				Destroy(this.gameObject, 0.1f);

			} else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0) {
				needSwitch2 = false;
				if (!cardManager.isBlind) {
					boxAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;
				}
				if (cardManager.isReloading) {
					cardManager.reloadLeft -= 1;
				}
			} else if (fromBox && _track.TrackIndex == 0 && cardManager.isOpening) {
				cardManager.isOpening = false;
			}
		};
	}

	private void CheckMissions() {
		// Counts toward the barrel mission if any of the three mission slots holds 16, capped at
		// the maximum.
		if (values.mission1 == 16 || values.mission2 == 16 || values.mission3 == 16) {
			values.curBarrelOpened += 1;
			if (values.curBarrelOpened > values.maxBarrelOpened) {
				values.curBarrelOpened = values.maxBarrelOpened;
			}
		}
	}

	/// <summary>
	/// A mimic always becomes its own card. Otherwise there is a 50% chance of coins, 25% of
	/// potions or food, and 25% of armor. For example, rr = 60 and rs = 40 give HP_POTION2.
	/// </summary>
	private int GetRandomDrop() {

		if (isMimik) {
			AudioManager.instance.PlaySound ("Puff");
			return CardManager.BARREL_MIMIK_ID;
		}

		int rr = Random.Range(0,100);

		if (rr < 50) {
			int rs = Random.Range(0,100);
			if (rs < 65) {
				return CardManager.COINS_ID;
			} else if (rs < 75) {
				// Only one experience potion may be alive at a time; when one is, the roll falls
				// back to COINS2.
				if (!cardManager.isExpAlive) {
					cardManager.isExpAlive = true;
					return CardManager.POTION_EXP;
				} else {
					return CardManager.COINS2_ID;
				}
			} else {
					return CardManager.COINS2_ID;
			}
		} else if (rr < 75) {
			int rs = Random.Range(0,100);
			if (rs < 25) {
				return CardManager.HP_POTION1_ID;
			} else if (rs < 50) {
				return CardManager.HP_POTION2_ID;
			} else if (rs < 75) {
				// Hero 3 gets a poison trap wherever another hero would get food.
				if (cardManager.currentHero == 3) {
					return CardManager.POISON_TRAP_ID;
				}
				return CardManager.FOOD1_ID;
			}
			if (cardManager.currentHero == 3) {
				return CardManager.POISON_TRAP_ID;
			}
			return CardManager.FOOD2_ID;
		} else {
			int rs = Random.Range(0,100);
			if (rs < 33) {
				return CardManager.ARMOR1_ID;
			} else if (rs < 66) {
				return CardManager.ARMOR2_ID;
			} else {
				return CardManager.FULL_ARMOR_ID;
			}
		}
	}

	/// <summary>
	/// Spawns the landing effect at most once, on the first "startevent" of the entry animation.
	/// </summary>
	void HandleEvent (Spine.TrackEntry _track, Spine.Event _event) {
		if (_event.Data.Name == "startevent" && needSwitch1) {
			needSwitch1 = false;
			Instantiate(landFX, this.transform.position, new Quaternion(0,0,0,1));
		}
	}

	public override void SetBlind() {
		boxAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
	}
	
	public override void EndBlind() {
		boxAnim.AnimationState.SetAnimation(2, "card_open", false);
	}

	/// <summary>
	/// The value is the remaining value after the hit. At 0 or below, the card closes and the drop
	/// follows on track-2 completion; during a reload only the flag is set.
	/// </summary>
	public override void ReceiveFireball(int _value) {
		if (_value <= 0) {
			isFire = true;
			_value = 0;
			if (isMimik) {
				TrackEntry entry = boxAnim.AnimationState.SetAnimation(2, "hit1", false);
				entry.TrackTime = 0.65333337f;
				CardManager.Instance.addFX (4, curx, cury);
			} else if (!cardManager.isReloading) {
				cardManager.addFX (2, curx, cury);
				boxAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
			}
		} else {
			cardManager.fballsLeft -= 1;
		}
	}


	public override void ReceiveLightning(int _value) {
		if (_value <= 0) {
			isLightning = true;
			_value = 0;
			if (isMimik) {
				TrackEntry entry = boxAnim.AnimationState.SetAnimation(2, "hit1", false);
				entry.TrackTime = 0.65333337f;
				CardManager.Instance.addFX (4, curx, cury);
			} else if (!cardManager.isReloading) {
				cardManager.addFX (2, curx, cury);
				boxAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
			}
		}
	}

	/// <summary>
	/// The damage amount is ignored: any hit opens the box.
	/// </summary>
	public override void ReceiveDamage(int _value, int _targetX, int _targetY) {
		cardManager.isOpening = true;
		KillCard();
	}

	/// <summary>
	/// The mimic plays hit1 from partway through, a reload plays a plain hit, and otherwise the
	/// card closes with an effect. Every branch ends in the Complete handler through needToKill.
	/// </summary>
	public override void KillCard () {
		if (isMimik) {
			TrackEntry entry = boxAnim.AnimationState.SetAnimation(2, "hit1", false);
			entry.TrackTime = 0.65333337f;
			CardManager.Instance.addFX (4, curx, cury);
		} else if (cardManager.isReloading) {
			boxAnim.AnimationState.SetAnimation(2, "hit1", false);
		} else {
			cardManager.addFX (2, curx, cury);
			boxAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
		}
		needToKill = true;
	}

	/// <summary>
	/// Removes the card at once, without a drop, missions or animation.
	/// </summary>
	public override void KillCard2 () {
		cardManager.slotsState[curx, cury] = false;
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Glides toward targetPos while its slot is still marked free, moving 8·deltaTime of the gap
	/// each frame. Within 0.01 units it snaps into place and marks the slot occupied.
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
