/*
 * Runs a food card, counted on spawn in cardManager.curTraps when currentHero is 3 and in curRegen
 * otherwise. Each removal path takes that count back off, keeping both counts at 0 or above. It
 * shares the other cards' Spine track use for entry, idle, and open, close, blind and hit
 * animations, but track 3 holds a frozen "special" animation and no value is shown or stored.
 * Spell hits at 0 end in a dissolver once track 2 completes, any damage hit ends in a hit kill,
 * and KillCard2 removes the card at once.
 */
using UnityEngine;
using Spine.Unity;

public class FoodCard : BaseCard {
    bool needToKill, needSwitch1, needSwitch2, isFire, isLightning;
    SkeletonAnimation foodAnim;
    public GameObject landFX, dissolver;

    CardManager cardManager;

    // Use this for initialization
    void Start () {
        cardManager = CardManager.Instance;

        needSwitch1 = true;
        needSwitch2 = true;
        needMove = false;
        isFire = false;
        isLightning = false;
        needToKill = false;

        // The count chosen here must match the decrement in each removal path. During a reload the
        // curTraps decrements are skipped, but the curRegen ones are not.
        if(cardManager.currentHero == 3)
        {
            cardManager.curTraps++;
        } else
        {
            cardManager.curRegen++;
        }

        foodAnim = gameObject.GetComponent<SkeletonAnimation>();
        if (!fromBox)
        {
            Spine.TrackEntry te = foodAnim.AnimationState.SetAnimation(0, "card_start2", false);
            te.TimeScale = 1.5f;
        } else
        {
            needSwitch1 = false;
            needSwitch2 = false;
            if (cardManager.isBlind)
            {
                Spine.TrackEntry te = foodAnim.AnimationState.SetAnimation(0, "card_close_blind", false);
                te.TrackTime = 0.58666666666666665f;
            }
            else
            {
                Spine.TrackEntry te = foodAnim.AnimationState.SetAnimation(0, "card_open", false);
                te.TimeScale = 1.5f;
            }
        }

        Spine.TrackEntry te2 = foodAnim.AnimationState.SetAnimation(1, "idle1", true);
        // Offsets the idle loop start by 25 to 150 thirtieths of a second, about 0.83 to 5 s.
        te2.TrackTime = Random.Range(25f, 150f) / 30f;

        // Frozen at time scale 0 at its start; nothing in this class moves it.
        Spine.TrackEntry te3 = foodAnim.AnimationState.SetAnimation(3, "special", false);
        te3.TimeScale = 0f;

        foodAnim.AnimationState.Event += HandleEvent;
        foodAnim.AnimationState.Complete += delegate (Spine.TrackEntry _track) {
            if (isFire || isLightning)
            {
                // Spell kill: frees the slot, takes back the spawn count, and hands the slot to a
                // dissolver with the next card type and the fire flag.
                if (_track.TrackIndex == 2)
                {
                    cardManager.slotsState[curx, cury] = false;
                    GameObject go = Instantiate(dissolver, transform.position, new Quaternion(0, 0, 0, 1));
                    DestroyCard dc = go.GetComponent<DestroyCard>();
                    dc.targetX = curx;
                    dc.targetY = cury;
                    if (cardManager.currentHero == 3)
                    {
                        if (!cardManager.isReloading)
                        {
                            cardManager.curTraps--;
                            if (cardManager.curTraps < 0)
                            {
                                cardManager.curTraps = 0;
                            }
                        }
                    } else
                    {
                        cardManager.curRegen--;
                        if(cardManager.curRegen < 0)
                        {
                            cardManager.curRegen = 0;
                        }
                    }
                    dc.targetType = cardManager.GetNextCardType();
                    if (isFire)
                    {
                        dc.isFire = true;
                        isFire = false;
                    }
                    else
                    {
                        isLightning = false;
                    }
                    Destroy(gameObject);
                }
            }

            if (needToKill && _track.TrackIndex == 2)
            {
                needToKill = false;
                cardManager.slotsState[curx, cury] = false;
                Destroy(gameObject);
            }
            else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0)
            {
                needSwitch2 = false;
                if (!cardManager.isBlind)
                {
                    Spine.TrackEntry te = foodAnim.AnimationState.SetAnimation(2, "card_open", false);
                    te.TimeScale = 1.5f;
                }
                if(cardManager.isReloading)
                {
                    cardManager.reloadLeft--;
                }
            }
            else if (fromBox && _track.TrackIndex == 0 && cardManager.isOpening)
            {
                cardManager.isOpening = false;
            }
        };
    }

    void HandleEvent(Spine.TrackEntry _track, Spine.Event _event)
    {
        if (_event.Data.Name == "startevent" && needSwitch1)
        {
            needSwitch1 = false;
            Instantiate(landFX, transform.position, new Quaternion(0, 0, 0, 1));
        }
    }

    public override void SetBlind()
    {
        Spine.TrackEntry te = foodAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
    }

    public override void EndBlind()
    {
        Spine.TrackEntry te = foodAnim.AnimationState.SetAnimation(2, "card_open", false);
    }

    /// <summary>
    /// Only the sign of _value is used. A value of 0 or less starts a fire kill; anything above
    /// lowers fballsLeft and leaves the card in place.
    /// </summary>
    public override void ReceiveFireball(int _value)
    {
        if (_value <= 0)
        {
            isFire = true;
            _value = 0;
            Spine.TrackEntry te = foodAnim.AnimationState.SetAnimation(2, "card_close", false);
            te.TimeScale = 1.5f;
        }
        else
        {
            cardManager.fballsLeft--;
        }
    }

    /// <summary>
    /// A value of 0 or less starts a lightning kill; higher values do nothing.
    /// </summary>
    public override void ReceiveLightning(int _value)
    {
        if (_value <= 0)
        {
            isLightning = true;
            _value = 0;
            Spine.TrackEntry te = foodAnim.AnimationState.SetAnimation(2, "card_close", false);
            te.TimeScale = 1.5f;
        }
    }

    /// <summary>
    /// Ignores _value: any damage queues the next card at the target coordinates and kills this
    /// card.
    /// </summary>
    public override void ReceiveDamage(int _value, int _targetX, int _targetY)
    {
        cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false);
        KillCard();
    }

    /// <summary>
    /// Takes back the spawn count now, not when hit1 finishes; the track 2 completion then frees
    /// the slot and destroys the card.
    /// </summary>
    public override void KillCard()
    {
        if (cardManager.currentHero == 3)
        {
            if (!cardManager.isReloading)
            {
                cardManager.curTraps--;
                if (cardManager.curTraps < 0)
                {
                    cardManager.curTraps = 0;
                }
            }
        } else
        {
            cardManager.curRegen--;
            if (cardManager.curRegen < 0)
            {
                cardManager.curRegen = 0;
            }
        }
        needToKill = true;
        Spine.TrackEntry te = foodAnim.AnimationState.SetAnimation(2, "hit1", false);
    }

    /// <summary>
    /// Takes back the count the same way as KillCard, then removes the card at once without
    /// animation.
    /// </summary>
    public override void KillCard2()
    {
        if(cardManager.currentHero == 3)
        {
            if (!cardManager.isReloading)
            {
                cardManager.curTraps--;
                if (cardManager.curTraps < 0)
                {
                    cardManager.curTraps = 0;
                }
            }
        } else
        {
            cardManager.curRegen--;
            if (cardManager.curRegen < 0)
            {
                cardManager.curRegen = 0;
            }
        }
        cardManager.slotsState[curx, cury] = false;
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update () {
		// Eases by 8 × deltaTime of the remaining gap per frame, about 13% at 60 fps, while the
		// slot is unmarked; within 0.01 units it snaps and marks the slot.
		if(needMove && !cardManager.slotsState[curx, cury])
        {
            transform.position = Vector3.Lerp(transform.position, targetPos, 8.0f * Time.deltaTime);
            if(Vector3.Distance(transform.position, targetPos) < 0.01)
            {
                cardManager.slotsState[curx, cury] = true;
                needMove = false;
                transform.position = targetPos;
            }
        }
	}
}
