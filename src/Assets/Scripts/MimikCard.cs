/*
 * Runs a mimic enemy card on the shared four-track animation scheme. Start counts it into
 * CardManager.enemiesCount, and CheckMissions removes it again on every death. Any death, by spell
 * or hit, puts a random loot card into the freed slot via AddCardToList, except a hit death during
 * a reload. Spell deaths also raise curSpellKills when a mission slot holds 12. CheckMissions also
 * advances the enemy and mimic kill counters stored on GameValues.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Event = Spine.Event;


public class MimikCard: BaseCard
{
    bool needToKill, needSwitch1, needSwitch2, isFire, isLightning;
    private SkeletonAnimation enemyAnim;
    public GameObject landFX, dissolver;
    public int mimicType;

    CardManager cardManager;
    /// <summary>
    /// GameValues lives on the SceneController instance and holds the mission ids and progress
    /// counters.
    /// </summary>
    GameValues values;
    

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

        enemyAnim = GetComponent<SkeletonAnimation>();
        if (!fromBox)
        {
            enemyAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
            
            
        }
        else
        {
            needSwitch1 = false;
            needSwitch2 = false;
            // Box mimics start card_open at a fixed offset instead of its start, and skip the
            // switch steps.
            TrackEntry _track =
                enemyAnim.AnimationState.SetAnimation(0, "card_open", false);
            _track.TrackTime = 0.5866667f;
        }
        // The idle phase is randomized over 0 to 50 frames, up to about 1.67 s.
        enemyAnim.AnimationState.SetAnimation(1, "idle1", true).TrackTime = Random.Range(0f, 50f) /30f;
        enemyAnim.AnimationState.SetAnimation(3, "numbers", false).TimeScale = 0f;
        setHP(value, false, false);


        enemyAnim.AnimationState.Event += HandleEvent;
        enemyAnim.AnimationState.Complete += delegate(TrackEntry _track)
        {
            if (isFire || isLightning)
            {
                // On a spell kill the slot is freed and refilled straight from GetRandomDrop, with
                // no dissolver. A fireball kill spends one fballsLeft here, on top of
                // ReceiveFireball's spend for non-lethal hits.
                if (_track.TrackIndex == 2)
                {
                    cardManager.slotsState[curx, cury] = false;
                    
                    
                    CardManager.Instance.AddCardToList(curx, cury, GetRandomDrop(), true);

                    if (isFire)
                    {
                        isFire = false;
                        cardManager.fballsLeft--;
                    }
                    else
                    {
                        isLightning = false;
                    }
                    
                    
                    
                    CheckMissions();
                    
                    
                    
                    // The spell kill counter is capped at maxSpellKills, so extra kills beyond the
                    // goal are not counted.
                    if (values.mission1 == 12 || values.mission2 == 12 || values.mission3 == 12)
                    {
                        values.curSpellKills++ ;
                        if (values.curSpellKills > values.maxSpellKills)
                        {
                            values.curSpellKills = values.maxSpellKills;
                        }
                    }
                    
                    
                    // The 0.1 s delay runs after the slot is freed and the drop is queued.
                    Destroy(gameObject, 0.1f);
                }
            }

            // A hit kill waits for the track-2 animation started by KillCard. During a reload no
            // loot is queued, but needNextMove is set either way.
            if (needToKill && _track.TrackIndex == 2)
            {
                needToKill = false;
                
                cardManager.slotsState[curx, cury] = false;

                if (!cardManager.isReloading)
                {
                    CardManager.Instance.AddCardToList(curx, cury, GetRandomDrop(), true);  
                }
                
                CardManager.Instance.needNextMove = true;
                
                CheckMissions();
                Destroy(gameObject, 0.1f);
            }
            else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0)
            {
                needSwitch2 = false;

                if (!cardManager.isBlind)
                {
                    enemyAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;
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
    /// Drops enemiesCount without a floor. Each mission counter rises only while one of the three
    /// mission slots holds its id, and is capped at its maximum.
    /// </summary>
    void CheckMissions()
    {
        
        
        cardManager.enemiesCount--;
        if (values.mission1 == 3 || values.mission2 == 3 || values.mission3 == 3)
        {
            values.curEnemiesDes++ ;
            if (values.curEnemiesDes > values.maxEnemiesDes)
            {
                values.curEnemiesDes = values.maxEnemiesDes;
            }
        }
        
        if (values.mission1 == 15 || values.mission2 == 15 || values.mission3 == 15)
        {
            values.curMimicKill++;
            if (values.curMimicKill > values.maxMimicKill)
            {
                values.curMimicKill = values.maxMimicKill;
            }
        }
        
        
        
    }

    /// <summary>
    /// Random.Range with ints returns 0 to 99. For CHEST_MIMIK_ID the drop is 0–29 full armor
    /// (30%), 30–69 three coins (40%), 70–79 one crystal (10%), 80–89 three crystals (10%) and
    /// 90–99 book (10%). Any other type gives 0–29 coins (30%), 30–69 HP potion (40%), 70–84 three
    /// coins (15%), 85–94 one crystal (10%) and 95–99 book (5%).
    /// </summary>
    int GetRandomDrop()
    {


        int _randomInt = Random.Range(0, 100);

        if (type == CardManager.CHEST_MIMIK_ID)
        {
            if (_randomInt < 30)
            {
                return CardManager.FULL_ARMOR_ID;
            }
            else if (_randomInt < 70)
            {
                return CardManager.COINS3_ID;
            }
            else if (_randomInt < 80)
            {
                return CardManager.CRYSTALS1_ID;
            }
            else if (_randomInt < 90)
            {
                return CardManager.CRYSTALS3_ID;
            }

            return CardManager.BOOK_ID;
        }

        if (_randomInt < 30)
        {
            return CardManager.COINS_ID;
        }
        else if (_randomInt < 70)
        {
            return CardManager.HP_POTION2_ID;
        }
        else if (_randomInt < 85)
        {
            return CardManager.COINS3_ID;
        }
        else if (_randomInt < 95)
        {
            return CardManager.CRYSTALS1_ID;
        }



        return CardManager.BOOK_ID;
    }
    
    /// <summary>
    /// Spawns the landing effect once, at the first startevent of the dealt entry.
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

    public override void SetBlind()
    {
            enemyAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
    }
    
    public override void EndBlind()
    {
        enemyAnim.AnimationState.SetAnimation(2, "card_open", false);
    }

    /// <summary>
    /// Seeks the frozen numbers track to (value + 0.6) / 30 s, so 4 shows at 0.153 s. Values below
    /// 0 show 0.
    /// </summary>
    public override void setHP(int _value, bool _dmg = true, bool _damage = false)
    {

        TrackEntry _track = enemyAnim.AnimationState.GetCurrent(3);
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
    /// At zero the card flags isFire and queues card_close for the handler. A non-lethal hit spends
    /// one fballsLeft.
    /// </summary>
    public override void ReceiveFireball(int _value)
    {
        TrackEntry _track = enemyAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            isFire = true;
            _value = 0;
            enemyAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
            
        }
        else
        {
            cardManager.fballsLeft--;
        }

        _track.TrackTime = (_value + 0.6f) / 30f;


        


        value = _value;




    }
    
    
    /// <summary>
    /// At zero the card flags isLightning and queues card_close. No fireball count is changed.
    /// </summary>
    public override void ReceiveLightning(int _value)
    {
        TrackEntry _track = enemyAnim.AnimationState.GetCurrent(3);
        if (_track == null)
        {
            return;
        }

        if (_value <= 0)
        {
            isLightning = true;
            _value = 0;
            enemyAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
        }


        _track.TrackTime = (_value + 0.6f) / 30f;


        


        value = _value;




    }
    
    
    /// <summary>
    /// This queues no drop itself; the handler picks it from GetRandomDrop after the kill
    /// animation.
    /// </summary>
    public override void ReceiveDamage(int _value, int _targetX, int _targetY)
    {
        TrackEntry _track = enemyAnim.AnimationState.GetCurrent(3);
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
    /// Zeroes the display, then picks the track-2 animation the handler waits on. The second
    /// SetAnimation replaces the first hit1, so outside a reload the card closes instead.
    /// </summary>
    public override void KillCard()
    {
        
        setHP(0, true, false);
        
        enemyAnim.AnimationState.SetAnimation(2, "hit1", false);

        if (cardManager.isReloading)
        {
            enemyAnim.AnimationState.SetAnimation(2, "hit1", false);
        }
        else
        {
            enemyAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
        }
        
        needToKill = true;
    }
    
    /// <summary>
    /// Removes the card immediately. The mission and enemy counters still update, but no loot is
    /// queued.
    /// </summary>
    public override void KillCard2()
    {
        cardManager.slotsState[curx, cury] = false;
        CheckMissions();

        Destroy(gameObject);
    }
    
    
    /// <summary>
    /// Slides toward targetPos while the slot is free, then snaps and marks it occupied.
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
