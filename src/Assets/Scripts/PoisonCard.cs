/*
 * Runs a poison trap card on the shared four-track scheme, with a specialFX shown while the card
 * is open and not blind. It is counted in CardManager.curRegen when currentHero is 3 and in
 * curTraps otherwise. KillCard takes the count back during a reload and CheckMissions outside one,
 * both clamped at zero. Every lethal hit or spell grants 20 experience through ReceiveExp. Deaths
 * advance the trap mission counter in GameValues.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Event = Spine.Event;


public class PoisonCard: BaseCard
{
    /// <summary>
    /// needSpecialFX defers showing specialFX until the first track-2 animation after dealing
    /// completes.
    /// </summary>
    bool needToKill, needSwitch1, needSwitch2, isFire, isLightning, needSpecialFX;
    private SkeletonAnimation poisonAnim;
    public GameObject landFX, specialFX, dissolver;

    CardManager cardManager;
    GameValues values;
    
    
    void Start()
    {
        cardManager = CardManager.Instance;
        values = SceneController.Instance.GetComponent<GameValues>();

        needSwitch1 = true;
        needSwitch2 = true;
        needMove = false;
        isFire = false;
        isLightning = false;
        needToKill = false;
        needSpecialFX = true;

        // Hero 3 counts this card under curRegen, other heroes under curTraps. The decrements
        // below mirror this choice.
        if (cardManager.currentHero == 3)
        {
            cardManager.curRegen++;    
        }
        else
        {
            cardManager.curTraps++;
        }
        

        poisonAnim = GetComponent<SkeletonAnimation>();
        // Box cards open directly and show the effect at once.
        if (!fromBox)
        {
            poisonAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
        }
        else
        {
            needSwitch1 = false;
            needSwitch2 = false;
            poisonAnim.AnimationState.SetAnimation(0, "card_open", false).TimeScale = 1.5f;
            needSpecialFX = false;
            specialFX.SetActive(true);
        }
        poisonAnim.AnimationState.SetAnimation(1, "idle1", true).TrackTime = Random.Range(0f, 50f) /30f;
        poisonAnim.AnimationState.SetAnimation(3, "numbers", false).TimeScale = 0f;
        setHP(value, false, false);

        poisonAnim.AnimationState.Event += HandleEvent;
        poisonAnim.AnimationState.Complete += delegate(TrackEntry _track)
        {
            // A spell kill frees the slot, passes the coordinates and next card type to the
            // dissolver's DestroyCard, then settles counters through CheckMissions.
            if (isFire || isLightning)
            {
                if (_track.TrackIndex == 2)
                {
                    cardManager.slotsState[curx, cury] = false;

                    GameObject _fx = Instantiate(dissolver, transform.position,
                        new Quaternion(0, 0, 0, 1));
                    DestroyCard _card = _fx.GetComponent<DestroyCard>();
                    _card.targetX = curx;
                    _card.targetY = cury;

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
                    
                    
                    CheckMissions();
                    
                    
                    
                    Destroy(gameObject);
                }
            }

            // A hit kill waits for hit1, then frees the slot and settles counters.
            if (needToKill && _track.TrackIndex == 2)
            {
                needToKill = false;

                cardManager.slotsState[curx, cury] = false;
                
                
                CheckMissions();
                
                Destroy(gameObject);
            }
            else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0)
            {
                needSwitch2 = false;
                if (!cardManager.isBlind)
                {
                    poisonAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;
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
    
    /// <summary>
    /// The hero counter is lowered only when not reloading, because KillCard lowers it during a
    /// reload. A normal hit kill thus lowers it once: for example, if curTraps is 2, it becomes 1
    /// either way.
    /// </summary>
    void CheckMissions()
    {
        if (!cardManager.isReloading)
        {
            if (cardManager.currentHero == 3)
            {
                cardManager.curRegen--;
                if (cardManager.curRegen < 0)
                {
                    cardManager.curRegen = 0;
                }    
            }
            else
            {
                cardManager.curTraps--;
                if (cardManager.curTraps < 0)
                {
                    cardManager.curTraps = 0;
                }    
            }   
        }
        
        
        // The trap mission counter rises only while a mission slot holds 5, capped at maxTraps.
        if (values.mission1 == 5 || values.mission2 == 5 || values.mission3 == 5)
        {
            values.curTraps++ ;
            if (values.curTraps > values.maxTraps)
            {
                values.curTraps = values.maxTraps;
            }
        }
        
        
    }

    /// <summary>
    /// Spawns the landing effect once at the entry's startevent.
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
    /// Hides specialFX during blindness, and EndBlind restores it.
    /// </summary>
    public override void SetBlind()
    {
        specialFX.SetActive(false);
        
        poisonAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
        
               
            

        
        
    }
    
    public override void EndBlind()
    {
        specialFX.SetActive(true);
        
        poisonAnim.AnimationState.SetAnimation(2, "card_open", false);
                
            

        
        
    }

    /// <summary>
    /// Seeks the frozen numbers track to (value + 0.6) / 30 s; 0 shows at 0.02 s. Values below 0
    /// clamp to 0.
    /// </summary>
    public override void setHP(int _value, bool _dmg = true, bool _armor = false)
    {

        TrackEntry _track = poisonAnim.AnimationState.GetCurrent(3);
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
    /// A lethal fireball grants 20 experience and queues card_close. A non-lethal one spends one
    /// fballsLeft.
    /// </summary>
    public override void ReceiveFireball(int _value)
    {
        TrackEntry _track = poisonAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            isFire = true;
            _value = 0;
            
            cardManager.ReceiveExp((20));
            
            
            poisonAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
            
        }
        else
        {
            cardManager.fballsLeft--;
        }

        _track.TrackTime = (_value + 0.6f) / 30f;


        


        value = _value;




    }
    
    
    /// <summary>
    /// A lethal bolt grants 20 experience and queues card_close, without changing fballsLeft.
    /// </summary>
    public override void ReceiveLightning(int _value)
    {
        TrackEntry _track = poisonAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            isLightning = true;
            _value = 0;
            
            
            cardManager.ReceiveExp((20));
            
            poisonAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
        }


        _track.TrackTime = (_value + 0.6f) / 30f;


        


        value = _value;




    }
    
    /// <summary>
    /// On death the card queues the next card at _targetX, _targetY, grants 20 experience, then
    /// starts KillCard.
    /// </summary>
    public override void ReceiveDamage(int _value, int _targetX, int _targetY)
    {
        TrackEntry _track = poisonAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            _value = 0;
            
            cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false);
            
            cardManager.ReceiveExp((20));
            
            
            KillCard();
        }


        _track.TrackTime = (_value + 0.6f) / 30f;


        

        value = _value;
    }


    /// <summary>
    /// needToKill and hit1 hand removal to the Complete handler. setHP(0) zeroes the display first.
    /// </summary>
    public override void KillCard()
    {
        if (cardManager.isReloading)
        {
            if (cardManager.currentHero == 3)
            {
                cardManager.curRegen--;
                if (cardManager.curRegen < 0)
                {
                    cardManager.curRegen = 0;
                }    
            }
            else
            {
                cardManager.curTraps--;
                if (cardManager.curTraps < 0)
                {
                    cardManager.curTraps = 0;
                }    
            }    
        }
        
        

        needToKill = true;
        
        setHP(0, true, false);

        poisonAnim.AnimationState.SetAnimation(2, "hit1", false);
    }
    
    /// <summary>
    /// Immediate removal with no animation. CheckMissions still settles the counters.
    /// </summary>
    public override void KillCard2()
    {
        cardManager.slotsState[curx, cury] = false;
        CheckMissions();

        Destroy(gameObject);
    }

    /// <summary>
    /// Eases into targetPos while the slot is free, then snaps and marks the slot occupied.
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
