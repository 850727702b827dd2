/*
 * Runs one potion card through its Spine animation tracks. Track 0 plays the entry, track 1 loops
 * idle, track 2 carries the open, close, blind and hit states, and track 3 is a paused number
 * animation whose playhead shows the value. Damage and spell calls change the value and, at zero,
 * queue an animation on track 2. The Complete handler registered in Start then frees the card's
 * slot in CardManager.slotsState and destroys the card. Non-EXP cards add one to curRegen on Start
 * and take it back, clamped at zero, on each kill path.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Event = Spine.Event;


public class HPCard: BaseCard
{
    
    /// <summary>
    /// Flags read by the Complete handler. needSwitch1 clears at the entry's startevent and
    /// needSwitch2 once the card has flipped open. isFire and isLightning mark a spell kill, and
    /// needToKill marks a hit kill.
    /// </summary>
    bool needToKill, needSwitch1, needSwitch2, isFire, isLightning;
    private SkeletonAnimation hpAnim;
    public GameObject landFX, dissolver;

    CardManager cardManager;
    
    
    void Start()
    {
        cardManager = CardManager.Instance;

        if (type != CardManager.POTION_EXP)
        {
            cardManager.curRegen++;
        }

        needSwitch1 = true;
        needSwitch2 = true;
        needMove = false;
        isFire = false;
        isLightning = false;
        needToKill = false;

        hpAnim = GetComponent<SkeletonAnimation>();
        // Dealt cards play card_start2 and open later from the handlers. Box cards skip both
        // switch steps and open at once, or start card_close_blind at a fixed offset rather than
        // its start when the board is blind.
        if (!fromBox)
        {
            hpAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
        }
        else
        {
            needSwitch1 = false;
            needSwitch2 = false;
            if (cardManager.isBlind)
            {
                TrackEntry _track =
                    hpAnim.AnimationState.SetAnimation(0, "card_close_blind", false);
                _track.TrackTime = 0.5866667f;
            }
            else
            {
                hpAnim.AnimationState.SetAnimation(0, "card_open", false).TimeScale = 1.5f;
            }
        }
        // Offsets the idle loop by 25 to 150 frames at 30 fps, about 0.83 to 5 seconds, so the
        // cards' idles are out of step.
        hpAnim.AnimationState.SetAnimation(1, "idle1", true).TrackTime = Random.Range(25f, 150f) /30f;
        

        if (type != CardManager.POTION_EXP)
        {
            // TimeScale 0 freezes the numbers animation so setHP can show a value by seeking its
            // playhead. EXP potions freeze the special animation instead and skip setHP.
            hpAnim.AnimationState.SetAnimation(3, "numbers", false).TimeScale = 0f;
            setHP(value, false, false);
        }
        else
        {
            hpAnim.AnimationState.SetAnimation(3, "special", false).TimeScale = 0f;
        }

        hpAnim.AnimationState.Event += HandleEvent;
        // Complete fires for every track, so each branch filters on TrackIndex. The first check is
        // not chained to the else-if chain below it.
        hpAnim.AnimationState.Complete += delegate(TrackEntry _track)
        {
            if (isFire || isLightning)
            {
                // A spell kill waits for card_close on track 2, then frees the slot and passes the
                // slot and next card type to the dissolver's DestroyCard.
                if (_track.TrackIndex == 2)
                {
                    cardManager.slotsState[curx, cury] = false;

                    GameObject _fx = Instantiate(dissolver, transform.position,
                        new Quaternion(0, 0, 0, 1));
                    DestroyCard _card = _fx.GetComponent<DestroyCard>();
                    _card.targetX = curx;
                    _card.targetY = cury;

                    if (type != CardManager.POTION_EXP)
                    {
                        cardManager.curRegen--;
                        if (cardManager.curRegen < 0)
                        {
                            cardManager.curRegen = 0;
                        }
                    }

                    _card.targetType = cardManager.GetNextCardType();

                    if (isFire)
                    {
                        _card.isFire = true;
                        isFire = false;
                    }
                    else
                    {
                        isLightning = false;
                    }
                    
                    Destroy(gameObject);
                }
            }

            // A hit kill waits for hit1 on track 2. The counters were already updated in KillCard.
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
                    hpAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;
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
        };
    }

    
    /// <summary>
    /// Spawns the landing effect only on the first startevent. Box cards never spawn it because
    /// Start cleared needSwitch1.
    /// </summary>
    void HandleEvent(TrackEntry _track, Event _event) 
	{
		if (_event.Data.Name == "startevent" && needSwitch1) 
		{
			needSwitch1 = false;

         
			Instantiate(landFX, transform.position,
                   new Quaternion(0, 0, 0, 1));
		}
	}


    /// <summary>
    /// hpAnim is null until Start runs, so an early blind request is ignored.
    /// </summary>
    public override void SetBlind()
    {
        if (hpAnim != null)
        {
            
                hpAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
            

        }
    }
    
    public override void EndBlind()
    {
        
        
        hpAnim.AnimationState.SetAnimation(2, "card_open", false);
                
            

        
        
    }

    /// <summary>
    /// Seeks the frozen numbers track to frame value at 30 fps, plus 0.6 of a frame to land inside
    /// it. For 7 that is TrackTime = 7.6 / 30 ≈ 0.253 s. Negative values show 0. If track 3 is
    /// empty, the stored value is not updated either.
    /// </summary>
    public override void setHP(int _value, bool _dmg = true, bool _armor = false)
    {

        TrackEntry _track = hpAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            _value = 0;
        }

        
        

        _track.TrackTime = (_value + 0.6f) / 30f;


        


        value = _value;
    }
    
    /// <summary>
    /// At zero the card queues card_close and flags isFire, and an EXP potion also clears
    /// isExpAlive. A hit that leaves it above zero spends one of CardManager.fballsLeft.
    /// </summary>
    public override void ReceiveFireball(int _value)
    {
        TrackEntry _track = hpAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            isFire = true;
            _value = 0;
            hpAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
            if (type == CardManager.POTION_EXP)
            {
                cardManager.isExpAlive = false;
            }
            
            
            
        }
        else
        {
            cardManager.fballsLeft--;
        }

        _track.TrackTime = (_value + 0.6f) / 30f;


        


        value = _value;




    }

    public override void ReceiveLightning(int _value)
    {
        TrackEntry _track = hpAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            isLightning = true;
            _value = 0;
            hpAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
            if (type == CardManager.POTION_EXP)
            {
                cardManager.isExpAlive = false;
            }
        }


        _track.TrackTime = (_value + 0.6f) / 30f;


        


        value = _value;




    }

    /// <summary>
    /// At zero the card queues a replacement card at _targetX, _targetY and starts KillCard.
    /// </summary>
    public override void ReceiveDamage(int _value, int _targetX, int _targetY)
    {
        TrackEntry _track = hpAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            _value = 0;
            cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false); 
            KillCard();
        }


        _track.TrackTime = (_value + 0.6f) / 30f;


        

        value = _value;
    }


    /// <summary>
    /// Updates the counters now but defers removal until hit1 on track 2 completes.
    /// </summary>
    public override void KillCard()
    {
        if (type == CardManager.POTION_EXP)
        {
            cardManager.isExpAlive = false;
        }
        else
        {
            cardManager.curRegen--;
            if (cardManager.curRegen < 0)
            {
                cardManager.curRegen = 0;
            }    
        }

        

        needToKill = true;

        hpAnim.AnimationState.SetAnimation(2, "hit1", false);
    }
    
    
    /// <summary>
    /// Same counter updates as KillCard, but the card frees its slot and is destroyed at once, with
    /// no animation.
    /// </summary>
    public override void KillCard2()
    {
        if (type == CardManager.POTION_EXP)
        {
            cardManager.isExpAlive = false;
        }
        else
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


    /// <summary>
    /// While its slot is marked free, the card eases toward targetPos by 8·deltaTime of the
    /// remaining gap, about 13% per frame at 60 fps. Within 0.01 units it snaps into place and
    /// marks the slot occupied.
    /// </summary>
    void Update()
    {
        if (needMove && !cardManager.slotsState[curx, cury])
        {
            transform.position = Vector3.Lerp(transform.position, targetPos, 8f * Time.deltaTime);
            if (Vector3.Distance(transform.position, targetPos) < 0.01)
            {
                cardManager.slotsState[curx, cury] = true;
                needMove = false;
                transform.position = targetPos;
            }
        }
    }
}
