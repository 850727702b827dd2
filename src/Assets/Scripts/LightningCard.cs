/*
 * Runs a lightning spell card with the same four-track scheme as the other cards, plus a specialFX
 * object. specialFX is shown once the card is open and hidden while blind or dying. Any kill
 * clears CardManager.isSpellAlive. Spell kills hand the slot to a dissolver. Hit kills queue the
 * replacement card themselves when hit1 completes, then set needNextMove.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Event = Spine.Event;


public class LightningCard: BaseCard
{
    /// <summary>
    /// needSpecialFX stays true until specialFX has been shown after the card's first open on track
    /// 2.
    /// </summary>
    bool needToKill, needSwitch1, needSwitch2, isFire, isLightning, needSpecialFX;
    private SkeletonAnimation fireAnim;
    public GameObject landFX, specialFX, dissolver;

    CardManager cardManager;
    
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

        fireAnim = GetComponent<SkeletonAnimation>();
        // Box cards open directly and show specialFX at once, so the handler never needs to.
        if (!fromBox)
        {
            fireAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
        }
        else
        {
            needSwitch1 = false;
            needSwitch2 = false;
            fireAnim.AnimationState.SetAnimation(0, "card_open", false).TimeScale = 1.5f;

            needSpecialFX = false;
            specialFX.SetActive(true);
        }
        // Offsets the idle loop by 0 to 50 frames, up to about 1.67 s, so cards are out of step.
        fireAnim.AnimationState.SetAnimation(1, "idle1", true).TrackTime = Random.Range(0f, 50f) /30f;
        fireAnim.AnimationState.SetAnimation(3, "numbers", false).TimeScale = 0f;
        setHP(value, false, false);

        fireAnim.AnimationState.Event += HandleEvent;
        // Only track-2 completions act for kills, and only track-0 completions act for opening.
        fireAnim.AnimationState.Complete += delegate(TrackEntry _track)
        {
          // A spell kill frees the slot and passes the coordinates and next card type to the
          // dissolver's DestroyCard. isFire is copied only for a fireball.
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
                    
                    Destroy(gameObject);
                }
            }

            if (needToKill && _track.TrackIndex == 2)
            {
                needToKill = false;
                
                cardManager.slotsState[curx, cury] = false;
                
                // The replacement is not queued during a reload.
                if (!cardManager.isReloading)
                {
                    cardManager.AddCardToList(curx, cury, cardManager.GetNextCardType(), false);
                }
                
                cardManager.needNextMove = true;
                
                
                // Destruction is delayed 0.1 s after the slot is freed and needNextMove is set.
                Destroy(gameObject, 0.1f);
            }
            else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0)
            {
                needSwitch2 = false;
                if (!cardManager.isBlind)
                {
                    fireAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;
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
    
    void HandleEvent(TrackEntry track, Event e) 
	{
		if (e.Data.Name == "startevent" && needSwitch1) 
		{
			needSwitch1 = false;

			Instantiate(landFX, transform.position,
				new Quaternion(0, 0, 0, 1));
		}
	}

    /// <summary>
    /// Hides specialFX with the blind close. EndBlind restores both.
    /// </summary>
    public override void SetBlind()
    {
        specialFX.SetActive(false);
        
        fireAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
        
               
            

        
        
    }
    
    public override void EndBlind()
    {
        specialFX.SetActive(true);
        
       fireAnim.AnimationState.SetAnimation(2, "card_open", false);
                
            

        
        
    }

    /// <summary>
    /// Shows the value on the frozen numbers track at (value + 0.6) / 30 s, for example 3 → 0.12 s.
    /// The value is clamped at 0.
    /// </summary>
    public override void setHP(int _value, bool _dmg = true, bool _armor = false)
    {

        TrackEntry _track = fireAnim.AnimationState.GetCurrent(3);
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
    /// At zero the card queues card_close, hides the effect and clears isSpellAlive. Otherwise one
    /// fireball is spent from fballsLeft.
    /// </summary>
    public override void ReceiveFireball(int _value)
    {
        TrackEntry _track = fireAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            isFire = true;
            _value = 0;
            fireAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
            specialFX.SetActive(false);
            cardManager.isSpellAlive = false;
        }
        else
        {
            cardManager.fballsLeft--;
        }

        _track.TrackTime = (_value + 0.6f) / 30f;


        


        value = _value;




    }
    
    
    /// <summary>
    /// Same as ReceiveFireball without touching fballsLeft, so the dissolver gets no isFire.
    /// </summary>
    public override void ReceiveLightning(int _value)
    {
        TrackEntry _track = fireAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            isLightning = true;
            _value = 0;
            fireAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
            specialFX.SetActive(false);
            cardManager.isSpellAlive = false;
        }


        _track.TrackTime = (_value + 0.6f) / 30f;


        


        value = _value;




    }
    
    /// <summary>
    /// Unlike HPCard, this queues no replacement here; the Complete handler does it after hit1.
    /// </summary>
    public override void ReceiveDamage(int _value, int _targetX, int _targetY)
    {
        TrackEntry _track = fireAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            _value = 0;
            KillCard();
        }


        _track.TrackTime = (_value + 0.6f) / 30f;


        

        value = _value;
    }

    /// <summary>
    /// Marks the card dead for the handler and starts hit1. The slot is freed when hit1 completes
    /// on track 2.
    /// </summary>
    public override void KillCard()
    {
        cardManager.isSpellAlive = false;
        specialFX.SetActive(false);

        needToKill = true;

        fireAnim.AnimationState.SetAnimation(2, "hit1", false);
    }
    
    /// <summary>
    /// Removes the card at once with no animation and no replacement.
    /// </summary>
    public override void KillCard2()
    {
        cardManager.isSpellAlive = false;
        specialFX.SetActive(false);
        

        
        cardManager.slotsState[curx, cury] = false;

        Destroy(gameObject);
    }

    /// <summary>
    /// Eases the card into its target only while the slot is marked free. It snaps within 0.01
    /// units and marks the slot taken.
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
