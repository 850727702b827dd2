/*
 * Runs a bomb card through Spine tracks like the other board cards, with a looping idle on track 1
 * and a frozen track 3 whose time selects the shown number. Hits and kills start a track 2
 * animation. The Complete handler then frees the slot and destroys the card, spawning a dissolver
 * after fire or lightning. The special effect object shows only once the card is open and is
 * hidden when the bomb closes, is blinded or is killed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;

public class BombCard : BaseCard
{
	private bool needToKill;
	private bool needSwitch1;
	private bool needSwitch2;
	private bool isFire;
	private bool isLightning;
	/// <summary>
	/// Shows specialFX after the first track 2 completion that no earlier branch claims; cards from
	/// a box show it at once instead.
	/// </summary>
	private bool needSpecialFX;
	private SkeletonAnimation bombAnim;
	public GameObject landFX;
	public GameObject specialFX;
	public GameObject dissolver;

	private CardManager cardManager;

	void Start()
	{
		cardManager = CardManager.Instance;
		needSwitch1 = true;
		needSwitch2 = true;
		needMove = false;
		isFire = false;
		isLightning = false;
		needToKill = false;
		needSpecialFX = true;
		bombAnim = this.GetComponent<SkeletonAnimation>();
		if (!fromBox)
		{
			bombAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
		}
		else
		{
			needSwitch1 = false;
			needSwitch2 = false;
			if (cardManager.isBlind)
			{
				TrackEntry track = bombAnim.AnimationState.SetAnimation(0, "card_close_blind", false);
				track.TrackTime = 0.5866667f;
			}
			else {
				bombAnim.AnimationState.SetAnimation(0, "card_open", false).TimeScale = 1.5f;
			}
			needSpecialFX = false;
            specialFX.SetActive(true);
		}
		// The looping idle starts at a random time under 50/30 s so neighbouring cards don't
		// animate in step.
		bombAnim.AnimationState.SetAnimation(1, "idle1", true).TrackTime = UnityEngine.Random.Range(0f, 50f) / 30.0f;
		bombAnim.AnimationState.SetAnimation(3, "special", false).TimeScale = 0;

		bombAnim.AnimationState.Event += HandleEvent;

		bombAnim.AnimationState.Complete += delegate(TrackEntry _track) {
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
					UnityEngine.Object.Destroy(this.gameObject);
				}
			}
			if (needToKill && _track.TrackIndex == 2)
			{
				needToKill = false;
				cardManager.slotsState[curx, cury] = false;
				UnityEngine.Object.Destroy(this.gameObject);
			}
			else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0)
			{
				needSwitch2 = false;
				if (!cardManager.isBlind)
				{
					bombAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;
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

	public override void SetBlind()
	{
		specialFX.SetActive(false);
		bombAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
	}

	public override void EndBlind()
	{
		specialFX.SetActive(true);
		bombAnim.AnimationState.SetAnimation(2, "card_open", false);
	}

	/// <summary>
	/// Track 3 is frozen, so its time picks the shown frame. At 30 frames per second, value 4 gives
	/// (4 + 0.6) / 30 ≈ 0.153 s, inside frame 4 rather than on its edge. Negative values are shown
	/// and stored as 0; with no track 3, nothing changes.
	/// </summary>
	public override void setHP(int _value, bool _dmg = true, bool _armor = false)
	{
		TrackEntry track = bombAnim.AnimationState.GetCurrent(3);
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

	public override void ReceiveFireball(int _value)
	{
        // At 0 or below the bomb closes on track 2, and isFire makes the Complete handler replace
        // it through a dissolver. Otherwise the fireball is just spent.
        if (_value <= 0)
        {
			isFire = true;
			_value = 0;
			bombAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
			specialFX.SetActive(false);
			cardManager.isBombAlive = false;
			cardManager.addFX(3, curx, cury);
        } 
		else 
		{
			cardManager.fballsLeft--;
		}
	}

	public override void ReceiveLightning(int _value)
	{
        if (_value <= 0)
        {
			isLightning = true;
			_value = 0;
			bombAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
			specialFX.SetActive(false);
			cardManager.isBombAlive = false;
			cardManager.addFX(3, curx, cury);
		}
	}

	/// <summary>
	/// Ignores _value: any damage fills the target cell with the next card type and kills the bomb.
	/// </summary>
	public override void ReceiveDamage(int _value, int _targetX, int _targetY)
	{
		cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false);
		KillCard();
	}

	/// <summary>
	/// Deferred kill: hit1 plays on track 2, and needToKill makes the Complete handler free the
	/// slot and destroy the card. KillCard2 removes it at once with no animation.
	/// </summary>
	public override void KillCard()
	{
		cardManager.isBombAlive = false;
		specialFX.SetActive(false);
		cardManager.addFX(3, curx, cury);
		needToKill = true;
		bombAnim.AnimationState.SetAnimation(2, "hit1", false);
	}

	public override void KillCard2()
	{
		cardManager.isBombAlive = false;
		specialFX.SetActive(false);
		needToKill = false;
		cardManager.slotsState[curx, cury] = false;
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
