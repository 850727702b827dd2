/*
 * Runs one chest card: it shares the box card's animation lifecycle and Complete-handler flow, but
 * uses its own drop tables. While CardManager.canRandomChest is set, GetRandomDrop rolls from a
 * table of artefacts, crystals, books and experience potions. Otherwise it uses a plainer table of
 * coins and crystals, and breaking the chest turns canRandomChest on for later chests. It also
 * tracks a capped opened-chest count that sets the A7 flag, and chest missions. Spells and direct
 * damage do nothing here; only KillCard starts the open-and-drop path. Mimics use the canMimik
 * cooldown shared with BoxCard, at a much lower chance.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class ChestCard : BaseCard {

	private bool needToKill = false;
	private bool needSwitch1 = true;
	private bool needSwitch2 = true;
	private bool isFire = false;
	private bool isLightning = false;
	SkeletonAnimation chestAnim;
	public GameObject landFX;
	public GameObject dissolver;
	/// <summary>
	/// True for an ordinary chest, false for a mimic or when CardManager.needKey is already set.
	/// </summary>
	public bool needKey = false;
	private int randomValue;
	public bool isMimik = false;
	private CardManager cardManager;
	private GameValues values;

	void Start () {
		cardManager = CardManager.Instance;
		values = SceneController.Instance.GetComponent<GameValues>();

		randomValue = Random.Range(0,100);
		// Mimic chance is 1% (only a roll of 0) while the shared cooldown is 0; a non-mimic spawn
		// counts the cooldown down.
		if (randomValue < 1 && cardManager.canMimik == 0) {
			cardManager.canMimik = 3;
			isMimik = true;
			needKey = false;
		} else {
			if (cardManager.canMimik > 0) {
				cardManager.canMimik -= 1;
			}
			needKey = true;
		}
		if (cardManager.needKey) {
			needKey = false;
		}
		needSwitch1 = true;
		needSwitch2 = true;
		needMove = false;
		isFire = false;
		isLightning = false;
		needToKill = false;
		chestAnim = GetComponent<SkeletonAnimation>();
		if (!fromBox) {
			chestAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
		} else {
			needSwitch1 = false;
			needSwitch2 = false;
			chestAnim.AnimationState.SetAnimation(0, "card_open", false).TimeScale = 1.5f;
		}

		// Idle is frozen at 0.02 s to hold one pose; KillCard moves it to a different frozen time.
		TrackEntry add11 = chestAnim.AnimationState.SetAnimation(1, "idle1", false);
		add11.TimeScale = 0f;
        add11.TrackTime = 0.02f;
		chestAnim.AnimationState.SetAnimation(3, "special", false).TimeScale = 0f;

		chestAnim.AnimationState.Event += HandleEvent;
		// Same track-keyed lifecycle as the box card: track 2 ends the kill or spell, and track 0
		// ends the entry.
		chestAnim.AnimationState.Complete += delegate (Spine.TrackEntry _track) {

			if (isFire || isLightning) {
				if (_track.TrackIndex == 2) {
					cardManager.slotsState[curx, cury] = false;
					CardManager.Instance.AddCardToList(curx, cury, GetRandomDrop(), true);
					if (isFire) {
						isFire = false;
						cardManager.fballsLeft -= 1;
					} else {
						isLightning = false;
					}
					// Spell kills skip the mission count and the canRandomChest update done on a
					// normal kill.
					Destroy (this.gameObject, 0.1f);
				}
			}

			if (needToKill && _track.TrackIndex == 2) {
				needToKill = false;
				cardManager.slotsState[curx, cury] = false;
				if (!cardManager.isReloading) {
					CardManager.Instance.AddCardToList(curx, cury, GetRandomDrop(), true);
				}
				CardManager.Instance.needNextMove = true;
				// The drop above was already rolled, so turning this on only changes the table
				// used by later chests.
				if (!cardManager.canRandomChest) {
					cardManager.canRandomChest = true;
				}
				Destroy(this.gameObject, 0.1f);

			} else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0) {
				needSwitch2 = false;
				if (!cardManager.isBlind) {
					chestAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;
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
		// Only CHEST2_ID chests count toward the chest mission, which is slot value 9, capped at
		// the maximum.
		if (type == CardManager.CHEST2_ID) {
			if (values.mission1 == 9 || values.mission2 == 9 || values.mission3 == 9) {
				values.curChestsOpened += 1;
				if (values.curChestsOpened > values.maxChestsOpened) {
					values.curChestsOpened = values.maxChestsOpened;
				}
			}
		}
	}

	private int GetRandomDrop() {

		if (isMimik) {
			AudioManager.instance.PlaySound ("Puff");
			return CardManager.CHEST_MIMIK_ID;
		}

		// Counts every non-mimic chest opened, up to 10, and sets A7 once the tenth is reached.
		cardManager.a_chestOpened += 1;
		if (cardManager.a_chestOpened >= 10) {
			cardManager.a_chestOpened = 10;
			if (!values.A7) {
				values.A7 = true;
			}
		}

		if (cardManager.canRandomChest) {

			CheckMissions ();

			int rk = Random.Range(0,100);
			// Artefact chance is 25%, or 10% before level 5, raised by the pSkill5 bonus. For
			// example, at level 3 with dropArtefacts 40: 10 + 25·0.4 = 20, so rk 0–19 gives an
			// artefact.
			float limit = 25f;
			if (cardManager.currentLevel < 5) {
				limit = 10f;
			}
			if (values.pSkill5 > 0) {
				limit = limit + 25f*(values.dropArtefacts/100f);
			}

			if (rk < limit) {
				bool endW = false;
				
				int idr = CardManager.COINS_ID;
				// Rerolls 1–16 (the upper bound of Random.Range is exclusive) until an artefact
				// that is still allowed comes up. Rolls 3 and 8 have no condition, so the loop
				// always ends.
				while(!endW) {
					int rChest = Random.Range(1,17);
					if (rChest == 1) {
						if (! cardManager.needKey && cardManager.currentLevel > 5) {
							endW = true;
							idr = CardManager.ARTEFACT_KEY_ID;
						}
					} else if (rChest == 2) {
						if (! cardManager.canRevive && cardManager.canHeart && cardManager.currentLevel > 5) {
							endW = true;
							idr = CardManager.ARTEFACT_HEART_ID;
						}
					} else if (rChest == 3) {
						endW = true;
						idr = CardManager.ARTEFACT_RING_ID;
					} else if (rChest == 4) {
						if (!cardManager.poisonProtection) {
							endW = true;
							idr = CardManager.ARTEFACT_POISON_ID;
						}
					} else if (rChest == 5) {
						if (!cardManager.bonusGold) {
							endW = true;
							idr = CardManager.ARTEFACT_GOLD_ID;
						}
					} else if (rChest == 6) {
						if (!cardManager.canLightning) {
							endW = true;
							idr = CardManager.ARTEFACT_LIGHT_ID;
						}
					} else if (rChest == 7) {
						if (!cardManager.bonusSkillExp) {
							endW = true;
							idr = CardManager.ARTEFACT_SKILLS_ID;
						}
					} else if (rChest == 8) {
						endW = true;
						idr = CardManager.ARTEFACT_BRACER_ID;
					} else if (rChest == 9) {
						if (!cardManager.artExtBoost) {
							endW = true;
							idr = CardManager.ARTEFACT_EXP_ID;
						}
					} else if (rChest == 10) {
						if (cardManager.fireCount < 4) {
							endW = true;
							idr = CardManager.ARTEFACT_FIREPART_ID;
						}
					} else if (rChest == 11) {
						if (!cardManager.canArtMeteor) {
							endW = true;
							idr = CardManager.ARTEFACT_METEOR_ID;
						}
					} else if (rChest == 12) {
						if (cardManager.crystalCount <5) {
							endW = true;
							idr = CardManager.ARTEFACT_CRYSTAL_ID;
						}
					} else if (rChest == 13) {
						if (cardManager.lifestCount < 3 && cardManager.currentLevel > 5) {
							endW = true;
							idr = CardManager.ARTEFACT_LIFEST_ID;
						}
					} else if (rChest == 14) {
						if (!cardManager.canArtBoss) {
							endW = true;
							idr = CardManager.ARTEFACT_BOSS_ID;
						}
					} else if (rChest == 15) {
						if (cardManager.armorCount < 5) {
							endW = true;
							idr = CardManager.ARTEFACT_ARMOR_ID;
						}
					} else if (rChest == 16) {
						if (cardManager.hppCount < 5) {
							endW = true;
							idr = CardManager.ARTEFACT_HP_ID;
						}
					}
				}
				return idr;
			} else if (rk < 80) {
				int rs = Random.Range(0,100);
				if (rs < 70) {
					return CardManager.CRYSTALS1_ID;
				} else if (rs < 95) {
					return CardManager.CRYSTALS2_ID;
				} else {
					return CardManager.CRYSTALS3_ID;
				}
			} else if (rk < 90) {
				if (!cardManager.isExpAlive) {
					cardManager.isExpAlive = true;
					return CardManager.POTION_EXP;
				} else {
					return CardManager.BOOK_ID;
				}
			} else {
				return CardManager.BOOK_ID;
			}
		} else {
			// Plainer table: 5% CRYSTALS1, 3% CRYSTALS2, 42% COINS2, 25% COINS3, 15% experience
			// potion or altar, and 10% full armor.
			int rr = Random.Range(0,100);

			if (rr < 5) {
				return CardManager.CRYSTALS1_ID;
			} else if (rr < 8) {
				return CardManager.CRYSTALS2_ID;
			} else if (rr < 50) {
				return CardManager.COINS2_ID;
			} else if (rr < 75) {
				return CardManager.COINS3_ID;
			} else if (rr < 90) {
				if (!cardManager.isExpAlive) {
					cardManager.isExpAlive = true;
					return CardManager.POTION_EXP;
				} else {
					return CardManager.ALTAR_ID;
				}
			} else {
				return CardManager.FULL_ARMOR_ID;
			}
		}

	}

	/// <summary>
	/// Spawns the landing effect once, on the first "startevent".
	/// </summary>
	void HandleEvent (Spine.TrackEntry _track, Spine.Event _event) {
		if (_event.Data.Name == "startevent" && needSwitch1) {
			needSwitch1 = false;
			Instantiate(landFX, this.transform.position, new Quaternion(0,0,0,1));
		}
	}

	public override void SetBlind() {
		chestAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
	}

	public override void EndBlind() {
		chestAnim.AnimationState.SetAnimation(2, "card_open", false);
	}

	/// <summary>
	/// A fireball is counted as spent but leaves the chest untouched.
	/// </summary>
	public override void ReceiveFireball(int _value) {
		cardManager.fballsLeft -= 1;
	}


	public override void ReceiveLightning(int _value) {
	}

	public override void ReceiveDamage(int _value, int _targetX, int _targetY) {
	}


	/// <summary>
	/// A normal kill also moves the frozen idle track to 0.0533 s before closing. Every branch
	/// relies on needToKill for removal.
	/// </summary>
	public override void KillCard () {
		if (isMimik) {
			TrackEntry entry = chestAnim.AnimationState.SetAnimation(2, "hit1", false);
			entry.TrackTime = 0.65333337f;
			CardManager.Instance.addFX (4, curx, cury);
		} else if (cardManager.isReloading) {
			chestAnim.AnimationState.SetAnimation(2, "hit1", false);
		} else {
			TrackEntry add1;
			add1 = chestAnim.AnimationState.SetAnimation(1, "idle1", false);
			add1.TimeScale = 0f;
            add1.TrackTime = 0.053333335f;
			chestAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
		}

		needToKill = true;
	}

	/// <summary>
	/// Removes the chest at once, without a drop or animation.
	/// </summary>
	public override void KillCard2 () {
		cardManager.slotsState[curx, cury] = false;
		Destroy (this.gameObject);
	}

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
