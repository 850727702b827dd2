/*
 * Runs a nest enemy card through its Spine animation tracks. Start registers the enemy with
 * CardManager, picks the entry animation and hooks the event and completion callbacks. Track 0
 * plays the entry, track 1 the hit reaction, and track 2 opening, closing and death. HitNest and
 * KillCard only start an animation and set a flag. The Complete handler does the follow-up once
 * that track finishes: it frees the slot, updates missions and queues a replacement card.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;

public class BeeNestCard : BaseCard
{
	/// <summary>
	/// Set by KillCard; when the hit1 animation on track 2 completes, the handler frees the slot,
	/// runs CheckMissions and destroys the card.
	/// </summary>
	private bool needToKill;
	/// <summary>
	/// needSwitch1 is cleared by the first "startevent", which spawns the landing effect.
	/// needSwitch2 is cleared when track 0 then completes, which opens the card. Both start false
	/// for cards from a box, so neither step runs for them.
	/// </summary>
	private bool needSwitch1;
	private bool needSwitch2;
	private bool isFire;
	private bool isLightning;
	private SkeletonAnimation goldAnim;
	public GameObject landFX;
	public GameObject dissolver;
	public bool nestHit;
	public GameObject specialFX;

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
		// Random.Range with ints excludes the upper bound, so the nest starts with a value of 2 or
		// 3.
		value = UnityEngine.Random.Range(2, 4);
		goldAnim = this.GetComponent<SkeletonAnimation>();
		if (!fromBox)
		{
			goldAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
		}
		else
		{
			needSwitch1 = false;
			needSwitch2 = false;
			if (cardManager.isBlind)
			{
				TrackEntry track = goldAnim.AnimationState.SetAnimation(0, "card_close_blind", false);
				track.TrackTime = 0.5866667f;
			}
			else {
				goldAnim.AnimationState.SetAnimation(0, "card_open", false).TimeScale = 1.5f;
			}
		}
		// Frozen at time scale 0, so this track can't complete until HitNest sets its speed to 1.
		goldAnim.AnimationState.SetAnimation(1, "idle1", false).TimeScale = 0f;
		goldAnim.AnimationState.SetAnimation(3, "special", false).TimeScale = 0;

		goldAnim.AnimationState.Event += HandleEvent;

		goldAnim.AnimationState.Complete += delegate(TrackEntry _track) {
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
					UnityEngine.Object.Destroy(this.gameObject);
				}
			}
			if (needToKill && _track.TrackIndex == 2)
			{
				needToKill = false;
				cardManager.slotsState[curx, cury] = false;
				CheckMissions();
				UnityEngine.Object.Destroy(this.gameObject);
			}
			else if (nestHit && _track.TrackIndex == 1)
			{
				nestHit = false;
				cardManager.isNestHit = false;
				cardManager.needNextMove = true;
			}
			else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0)
			{
				needSwitch2 = false;
				if (!cardManager.isBlind)
				{
					goldAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;
				}
				if (cardManager.isReloading)
				{
					cardManager.reloadLeft--;
				}
			}
			else if (fromBox)
			{
				if (_track.TrackIndex == 0)
				{
					if (cardManager.isOpening)
					{
						cardManager.isOpening = false;
					}
				}
			}
		};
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
	/// enemiesCount drops here only outside reloading, and KillCard drops it only during reloading,
	/// so a kill through KillCard lowers it once. It is clamped at 0 and balances the increment in
	/// Start.
	/// </summary>
	void CheckMissions()
	{
		cardManager.canNest = true;
		if (!cardManager.isReloading)
		{
			cardManager.enemiesCount--;
			if (cardManager.enemiesCount < 0)
			{
				cardManager.enemiesCount = 0;
			}
		}
		cardManager.needbee = true;
		cardManager.isOpening = false;
		cardManager.needNextMove = true;
        if (!cardManager.isReloading)
		{
			// Refills the freed cell with the next card type unless the board is reloading.
			cardManager.AddCardToList(curx, cury, cardManager.GetNextCardType(), false);
		}
		if (values.mission1 == 3 || values.mission2 == 3 || values.mission3 == 3)
		{
			values.curEnemiesDes++;
			if (values.curEnemiesDes > values.maxEnemiesDes)
			{
				values.curEnemiesDes = values.maxEnemiesDes;
			}
		}
		if (values.mission1 == 4 || values.mission2 == 4 || values.mission3 == 4)
		{
			values.curNestOpened++;
			if (values.curNestOpened > values.maxNestOpened)
			{
				values.curNestOpened = values.maxNestOpened;
			}
		}
	}

	/// <summary>
	/// Plays the frozen track 1 at normal speed; nestHit makes the Complete handler clear the
	/// manager's nest-hit flag when it ends.
	/// </summary>
	public void HitNest()
	{
		value--;
		goldAnim.AnimationState.SetAnimation(1, "idle1", false).TimeScale = 1f;
		nestHit = true;
	}

	public override void SetBlind()
	{
		specialFX.SetActive(false);
		goldAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
	}

	public override void EndBlind()
	{
		specialFX.SetActive(true);
		goldAnim.AnimationState.SetAnimation(2, "card_open", false);
	}

	/// <summary>
	/// Only spends a fireball; the nest is neither damaged nor removed.
	/// </summary>
	public override void ReceiveFireball(int _value)
	{
		cardManager.fballsLeft--;
	}

	public override void ReceiveLightning(int _value)
	{
	}

	public override void KillCard()
	{
		if (cardManager.isReloading)
		{
			cardManager.enemiesCount--;
			if (cardManager.enemiesCount < 0)
			{
				cardManager.enemiesCount = 0;
			}
		}
		needToKill = true;
		goldAnim.AnimationState.SetAnimation(2, "hit1", false);
	}

	public override void KillCard2()
	{
		cardManager.slotsState[curx, cury] = false;
		cardManager.canNest = true;
		UnityEngine.Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// While needMove is set and the slot is still free, the card eases 8×deltaTime of the
	/// remaining distance toward targetPos each frame. Within 0.01 units it snaps into place,
	/// claims the slot and stops.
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
