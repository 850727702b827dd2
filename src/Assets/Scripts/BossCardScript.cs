/*
 * Runs a boss card through Spine tracks: entry on 0, idle loop on 1, open, close and death on 2,
 * and a frozen HP number on 3. setHP and the damage methods show the resulting HP, not an amount,
 * on track 3. Opening applies a board-wide effect for some boss types, blind for BOSS1 and blocked
 * skills for BOSS5. Every death path undoes that effect, clears isBossAlive and sets needTreasure.
 * Final removal runs CheckMissions and sets per-boss flags, and A5 once the first four are all
 * set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;

public class BossCard : BaseCard
{
	private bool needToKill;
	private bool needSwitch1;
	private bool needSwitch2;
	private bool isFire;
	private bool isLightning;
	private SkeletonAnimation bossAnim;
	public GameObject landFX;
	public GameObject dissolver;
	public GameObject specialFX;
	public GameObject specialFX2;
	private bool needSpecialFX;
	/// <summary>
	/// For BOSS2 these extra renderers follow the card's own sorting during the entry animation and
	/// switch to fixed Default sorting once it opens.
	/// </summary>
	public MeshRenderer part1;
	public MeshRenderer part2;

	private CardManager cardManager;
	private GameValues values;

	void Start()
	{
		cardManager = CardManager.Instance;
		values = SceneController.Instance.GetComponent<GameValues>();
		cardManager.enemiesCount++;
		needSwitch1 = true;
		needSwitch2 = true;
		needMove = false;
		isFire = false;
		isLightning = false;
		needToKill = false;
		needSpecialFX = true;
		bossAnim = this.GetComponent<SkeletonAnimation>();
		if (!fromBox)
		{
			if (type == CardManager.BOSS2_ID)
			{
				// part2 sits one order above the card so it draws over part1 while arriving.
				part1.sortingLayerName = GetComponent<MeshRenderer>().sortingLayerName;
				part1.sortingOrder = GetComponent<MeshRenderer>().sortingOrder;
				part2.sortingLayerName = GetComponent<MeshRenderer>().sortingLayerName;
				part2.sortingOrder = GetComponent<MeshRenderer>().sortingOrder + 1;
			}
			bossAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
		}
		else {
			needSwitch1 = false;
			needSwitch2 = false;
			// Unlike the other cards, box bosses play card_open even when the manager is blind.
			bossAnim.AnimationState.SetAnimation(0, "card_open", false).TimeScale = 1.5f;
			needSpecialFX = false;
            specialFX.SetActive(true);
            specialFX2.SetActive(true);
		}
		bossAnim.AnimationState.SetAnimation(1, "idle1", true).TrackTime = UnityEngine.Random.Range(0f, 50f) / 30.0f;
		bossAnim.AnimationState.SetAnimation(3, "numbers", false).TimeScale = 0;

		// Shows the starting value on the frozen numbers track, capped at 40.
		setHP(value, false, false);

		bossAnim.AnimationState.Event += HandleEvent;

		bossAnim.AnimationState.Complete += delegate(TrackEntry _track) {
			if (isFire || isLightning) {
				if (_track.TrackIndex == 2) {
					cardManager.slotsState[curx, cury] = false;
					GameObject dissolverCopy = UnityEngine.Object.Instantiate(dissolver, transform.position, new Quaternion(0, 0, 0, 1));
					DestroyCard destroyCard = dissolverCopy.GetComponent<DestroyCard>();
					destroyCard.targetX = curx;
					destroyCard.targetY = cury;
					destroyCard.targetType = cardManager.GetNextCardType();
					if (isFire)
					{
						destroyCard.isFire = true;
						isFire = false;
					}
					else
					{
						isLightning = false;
					}
					CheckMissions();
					if (values.mission1 == 12 || values.mission2 == 12 || values.mission3 == 12)
					{
						values.curSpellKills++;
						if (values.curSpellKills > values.maxSpellKills)
						{
							values.curSpellKills = values.maxSpellKills;
						}
					}
					if (type == CardManager.BOSS1_ID)
					{
						values.a_boss1 = true;
					}
					else if (type == CardManager.BOSS2_ID)
					{
						values.a_boss2 = true;
					}
					else if (type == CardManager.BOSS3_ID)
					{
						values.a_boss3 = true;
					}
					else if (type == CardManager.BOSS4_ID)
					{
						values.a_boss4 = true;
					}
					// A5 is set once all four flags are true; BOSS5 has no flag of its own here.
					if (values.a_boss1 && values.a_boss2 && values.a_boss3 && values.a_boss4 && !values.A5)
					{
						values.A5 = true;
					}
					UnityEngine.Object.Destroy(this.gameObject);
				}
			}
			if (needToKill && _track.TrackIndex == 2)
			{
				needToKill = false;
				cardManager.slotsState[curx, cury] = false;
				CheckMissions();
				if (type == CardManager.BOSS1_ID)
				{
					values.a_boss1 = true;
				}
				else if (type == CardManager.BOSS2_ID)
				{
					values.a_boss2 = true;
				}
				else if (type == CardManager.BOSS3_ID)
				{
					values.a_boss3 = true;
				}
				else if (type == CardManager.BOSS4_ID)
				{
					values.a_boss4 = true;
				}
				if (values.a_boss1 && values.a_boss2 && values.a_boss3 && values.a_boss4 && !values.A5)
				{
					values.A5 = true;
				}
				UnityEngine.Object.Destroy(this.gameObject);
			}
			else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0)
			{
				needSwitch2 = false;
				bossAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;
				// Applying the board effect only after the open animation means it starts when the
				// boss is revealed.
				if (type == CardManager.BOSS1_ID)
				{
					cardManager.SetBlind();
				}
				else if (type == CardManager.BOSS5_ID)
				{
					cardManager.BlockSkills();
				}
				if (type == CardManager.BOSS2_ID)
				{
					part1.sortingLayerName = "Default";
					part1.sortingOrder = 0;
					part2.sortingLayerName = "Default";
					part2.sortingOrder = 5;
				}
				if (cardManager.isReloading)
				{
					cardManager.reloadLeft--;
				}
			}
			else if (fromBox && _track.TrackIndex == 0 && cardManager.isOpening)
			{
				cardManager.isOpening = false;
			}
			else if (needSpecialFX && _track.TrackIndex == 2)
			{
				needSpecialFX = false;
				specialFX.SetActive(true);
                specialFX2.SetActive(true);
			}
		};
	}

	/// <summary>
	/// Called once per boss removal. It lowers enemiesCount, clamped at 0, to balance the increment
	/// in Start, and raises bosses_killed. It adds to the counter of currentHero 1 to 5, and other
	/// values count nowhere. It then raises mission progress for slots equal to 3 or 7, each capped
	/// at its maximum.
	/// </summary>
	void CheckMissions()
	{
		cardManager.enemiesCount--;
		if (cardManager.enemiesCount < 0)
		{
			cardManager.enemiesCount = 0;
		}
		cardManager.bosses_killed++;
		if (cardManager.currentHero == 1)
		{
			values.knightBossesKilled++;
		}
		else if (cardManager.currentHero == 2)
		{
			values.wolfBossesKilled++;
		}
		else if (cardManager.currentHero == 3)
		{
			values.necrBossesKilled++;
		}
		else if (cardManager.currentHero == 4)
		{
			values.bersBossesKilled++;
		}
		else if (cardManager.currentHero == 5)
		{
			values.valkBossesKilled++;
		}
		if (values.mission1 == 3 || values.mission2 == 3 || values.mission3 == 3)
		{
			values.curEnemiesDes++;
			if (values.curEnemiesDes > values.maxEnemiesDes)
			{
				values.curEnemiesDes = values.maxEnemiesDes;
			}
		}
		if (values.mission1 == 7 || values.mission2 == 7 || values.mission3 == 7)
		{
			values.curBosses++;
			if (values.curBosses > values.maxBosses)
			{
				values.curBosses = values.maxBosses;
			}
		}
	}

	void HandleEvent(TrackEntry _track, Spine.Event _event) {
		if (_event.Data.Name == "startevent") {
			if (needSwitch1) {
				needSwitch1 = false;
				UnityEngine.Object.Instantiate(landFX, transform.position, new Quaternion(0, 0, 0, 1));
			}
		}
	}

	/// <summary>
	/// The value is capped at 40 and floored at 0 before display and storage. At 30 frames per
	/// second, value 12 gives (12 + 0.6) / 30 = 0.42 s. With track 3 empty, value is left
	/// unchanged.
	/// </summary>
	public override void setHP(int _value, bool _dmg = true, bool _armor = false)
	{
		if (_value > 40)
		{
			_value = 40;
		}
		TrackEntry track = bossAnim.AnimationState.GetCurrent(3);
		if (track == null)
		{
			return;
		}
		if (_value <= 0)
		{
			_value = 0;
		}
		track.TrackTime = (_value + 0.6f) / 30.0f;
		value = _value;
	}

	/// <summary>
	/// _value is the boss's HP after the hit. At 0 or below the boss closes on track 2, grants 20
	/// exp and undoes its board effect, and the dissolver follows when track 2 completes. Above 0
	/// only a fireball is spent. It returns before spending anything if track 3 is empty.
	/// </summary>
	public override void ReceiveFireball(int _value)
	{
		TrackEntry track = bossAnim.AnimationState.GetCurrent(3);
		if (track == null)
		{
			return;
		}
		if (_value <= 0)
		{
			isFire = true;
			_value = 0;
			bossAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
			specialFX.SetActive(false);
			specialFX2.SetActive(false);
			cardManager.isBossAlive = false;
			cardManager.ReceiveExp(20);
			if (type == CardManager.BOSS1_ID)
			{
				cardManager.EndBlind();
			}
			else if (type == CardManager.BOSS5_ID)
			{
				cardManager.UnblockSkills();
			}
			if (!cardManager.needTreasure)
			{
				cardManager.needTreasure = true;
			}
		}
		else 
		{
			cardManager.fballsLeft--;
		}
		track.TrackTime = (_value + 0.6f) / 30.0f;
		value = _value;
	}

	/// <summary>
	/// Same as ReceiveFireball at 0 HP, but a surviving boss spends nothing.
	/// </summary>
	public override void ReceiveLightning(int _value)
	{
		TrackEntry track = bossAnim.AnimationState.GetCurrent(3);
		if (track == null)
		{
			return;
		}
		if (_value <= 0)
		{
			isLightning = true;
			_value = 0;
			bossAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
			specialFX.SetActive(false);
			specialFX2.SetActive(false);
			cardManager.isBossAlive = false;
			cardManager.ReceiveExp(20);
			if (type == CardManager.BOSS1_ID)
			{
				cardManager.EndBlind();
			}
			else if (type == CardManager.BOSS5_ID)
			{
				cardManager.UnblockSkills();
			}
			if (!cardManager.needTreasure)
			{
				cardManager.needTreasure = true;
			}
		}
		track.TrackTime = (_value + 0.6f) / 30.0f;
		value = _value;
	}

	/// <summary>
	/// A lethal value fills the target cell with the next card type, grants 20 exp and runs
	/// KillCard, leaving 0 on the display.
	/// </summary>
	public override void ReceiveDamage(int _value, int _targetX, int _targetY)
	{
		TrackEntry track = bossAnim.AnimationState.GetCurrent(3);
		if (track == null)
		{
			return;
		}
		if (_value <= 0)
		{
			_value = 0;
			cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false);
			cardManager.ReceiveExp(20);
			KillCard();
		}
		track.TrackTime = (_value + 0.6f) / 30.0f;
		value = _value;
	}

	/// <summary>
	/// Applies the death effects now, shows 0 HP and plays hit1 on track 2. CheckMissions and the
	/// boss flags wait for the Complete handler's needToKill branch.
	/// </summary>
	public override void KillCard()
	{
		cardManager.isBossAlive = false;
		if (type == CardManager.BOSS1_ID)
		{
			cardManager.EndBlind();
		}
		else if (type == CardManager.BOSS5_ID)
		{
			cardManager.UnblockSkills();
		}
		if (!cardManager.needTreasure)
		{
			cardManager.needTreasure = true;
		}
		specialFX.SetActive(false);
		specialFX2.SetActive(false);
		needToKill = true;
		setHP(0);
		bossAnim.AnimationState.SetAnimation(2, "hit1", false);
	}

	/// <summary>
	/// Does what KillCard and the Complete handler do together, but immediately and without the hit
	/// animation.
	/// </summary>
	public override void KillCard2()
	{
		cardManager.isBossAlive = false;
		if (type == CardManager.BOSS1_ID)
		{
			cardManager.EndBlind();
		}
		else if (type == CardManager.BOSS5_ID)
		{
			cardManager.UnblockSkills();
		}
		if (!cardManager.needTreasure)
		{
			cardManager.needTreasure = true;
		}
		specialFX.SetActive(false);
		specialFX2.SetActive(false);
		needToKill = false;
		cardManager.slotsState[curx, cury] = false;
		CheckMissions();
		if (type == CardManager.BOSS1_ID)
		{
			values.a_boss1 = true;
		}
		else if (type == CardManager.BOSS2_ID)
		{
			values.a_boss2 = true;
		}
		else if (type == CardManager.BOSS3_ID)
		{
			values.a_boss3 = true;
		}
		else if (type == CardManager.BOSS4_ID)
		{
			values.a_boss4 = true;
		}
		if (values.a_boss1 && values.a_boss2 && values.a_boss3 && values.a_boss4 && !values.A5)
		{
			values.A5 = true;
		}
		UnityEngine.Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// Eases 8×deltaTime toward targetPos while the slot is free, then snaps within 0.01 units and
	/// claims the slot.
	/// </summary>
	void Update () {
        if (needMove) {
            if (!cardManager.slotsState[curx, cury]) {
                transform.position = Vector3.Lerp(transform.position, targetPos, 8 * Time.deltaTime);

                if (Vector3.Distance(transform.position, targetPos) < 0.01) {
                    cardManager.slotsState[curx, cury] = true;
                    needMove = false;
                    transform.position = targetPos;
                }
            }
        }
    }
}
