/*
 * Runs one enemy card on the board through Spine animation tracks. Track 0 plays the entry or
 * open-from-box animation, track 1 loops idle, and track 2 plays open, close, blind and hit
 * animations. Track 3 holds a frozen "numbers" animation whose time shows the card's value.
 * Damage, fireball and lightning calls lower that value; at zero they start a close or hit
 * animation and set a flag, and the Complete handler registered in Start finishes the removal once
 * track 2 ends. Removal frees the slot in cardManager.slotsState, updates enemy, mission and
 * spider counters shared through CardManager and GameValues, and destroys the object.
 */
using UnityEngine;
using Spine.Unity;

public class EnemyCard : BaseCard {
    /// <summary>
    /// needSwitch1 is cleared by the entry animation's startevent, and needSwitch2 by the first
    /// track 0 completion after that, so the card opens once. isFire and isLightning mark a spell
    /// kill waiting for track 2 to finish; needToKill marks a hit kill.
    /// </summary>
    bool needToKill, needSwitch1, needSwitch2, isFire, isLightning;
    SkeletonAnimation enemyAnim;
    public GameObject landFX, specialFX, dissolver;
    bool needSpecialFX;

    CardManager cardManager;
    GameValues values;

    /// <summary>
    /// Set only by KillCardZombie; it makes the hit-kill completion queue a new card in this card's
    /// own slot.
    /// </summary>
    bool t;

    public int turnCount;

	// Use this for initialization
	void Start () {
        cardManager = CardManager.Instance;
        values = SceneController.Instance.GetComponent<GameValues>();
        // Counted here on spawn; CheckMissions, KillCard and KillCard2 lower it again, never below
        // 0.
        cardManager.enemiesCount++;
        needSwitch1 = true;
        needSwitch2 = true;
        needMove = false;
        isFire = false;
        isLightning = false;
        needToKill = false;
        // Ice and pudge enemies show specialFX once the card is face up: at once for box cards,
        // otherwise after the track 2 open animation completes.
        if(type == CardManager.ICE_ENEMY_ID || type == CardManager.PUDGE_ENEMY_ID)
        {
            needSpecialFX = true;
        } else
        {
            needSpecialFX = false;
        }

        enemyAnim = gameObject.GetComponent<SkeletonAnimation>();
        // A card not from a box first plays card_start2, whose startevent and completion drive the
        // open sequence. A box card skips that sequence and opens at once, or shows the blind
        // close while cardManager.isBlind is set.
        if (!fromBox)
        {
            Spine.TrackEntry te = enemyAnim.AnimationState.SetAnimation(0, "card_start2", false);
            te.TimeScale = 1.5f;
        } else
        {
            needSwitch1 = false;
            needSwitch2 = false;
            if (cardManager.isBlind)
            {
                Spine.TrackEntry te = enemyAnim.AnimationState.SetAnimation(0, "card_close_blind", false);
                // Starts the blind close at a fixed time into the animation instead of from its
                // first frame.
                te.TrackTime = 0.58666666666666665f;
            }
            else
            {
                Spine.TrackEntry te = enemyAnim.AnimationState.SetAnimation(0, "card_open", false);
                te.TimeScale = 1.5f;
            }

            if(needSpecialFX)
            {
                needSpecialFX = false;
                specialFX.SetActive(true);
            }
        }

        Spine.TrackEntry te2 = enemyAnim.AnimationState.SetAnimation(1, "idle1", true);
        // Offsets each card's idle loop by 0 to 50 thirtieths of a second (up to about 1.67 s), so
        // neighbouring cards do not move in step.
        te2.TrackTime = Random.Range(0f, 50f) / 30f;

        // Frozen at time scale 0; setHP scrubs its time to pick the shown number, so this entry
        // must exist before setHP runs.
        Spine.TrackEntry te3 = enemyAnim.AnimationState.SetAnimation(3, "numbers", false);
        te3.TimeScale = 0f;

        setHP(value, false, false);

        enemyAnim.AnimationState.Event += HandleEvent;
        // Runs when an animation on any track completes, so each branch checks the track index.
        // Track 2 completions finish kills, and track 0 completions finish the entry.
        enemyAnim.AnimationState.Complete += delegate (Spine.TrackEntry _track) {
            if (isFire || isLightning)
            {
                // Spell kill: hands the slot to a dissolver object carrying the slot coordinates,
                // the next card type and the fire flag, then counts the kill and destroys this
                // card.
                if (_track.TrackIndex == 2)
                {
                    cardManager.slotsState[curx, cury] = false;
                    GameObject go = Instantiate(dissolver, transform.position, new Quaternion(0, 0, 0, 1));
                    DestroyCard dc = go.GetComponent<DestroyCard>();
                    dc.targetX = curx;
                    dc.targetY = cury;
                    dc.targetType = cardManager.GetNextCardType();
                    if(isFire)
                    {
                        dc.isFire = true;
                        isFire = false;
                    } else
                    {
                        isLightning = false;
                    }
                    CheckMissions();
                    // Spell kills count toward mission id 12 in any of the three mission slots,
                    // capped at maxSpellKills.
                    if (values.mission1 == 12 || values.mission2 == 12 || values.mission3 == 12)
                    {
                        values.curSpellKills++;
                        if(values.curSpellKills > values.maxSpellKills)
                        {
                            values.curSpellKills = values.maxSpellKills;
                        }
                    }
                    // Spider kills add to a_spiders, capped at 25; reaching 25 sets values.A14.
                    if(type == CardManager.SPIDER_ID)
                    {
                        cardManager.a_spiders++;
                        if(cardManager.a_spiders >= 25)
                        {
                            cardManager.a_spiders = 25;
                            if(!values.A14)
                            {
                                values.A14 = true;
                            }
                        }
                    }
                    Destroy(gameObject);
                }
            }

            // Hit kill started by KillCard. The slot is marked free before the card is destroyed,
            // and when t is set a replacement card is queued at this card's own position.
            if (needToKill && _track.TrackIndex == 2)
            {
                if(t)
                {
                    cardManager.AddCardToList(curx, cury, cardManager.GetNextCardType(), false);
                }
                needToKill = false;
                cardManager.slotsState[curx, cury] = false;
                CheckMissions();
                if (type == CardManager.SPIDER_ID)
                {
                    cardManager.a_spiders++;
                    if (cardManager.a_spiders >= 25)
                    {
                        cardManager.a_spiders = 25;
                        if (!values.A14)
                        {
                            values.A14 = true;
                        }
                    }
                }
                Destroy(gameObject);
            }
            else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0)
            {
                needSwitch2 = false;
                if (!cardManager.isBlind)
                {
                    Spine.TrackEntry te = enemyAnim.AnimationState.SetAnimation(2, "card_open", false);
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
            } else if(needSpecialFX && _track.TrackIndex == 2)
            {
                needSpecialFX = false;
                specialFX.SetActive(true);
            }
        };
    }

    /// <summary>
    /// Shared bookkeeping for animated kills. The enemy count drops only outside a reload, and
    /// KillCard does the drop during a reload, so one kill lowers it once either way as long as
    /// isReloading does not change between the two calls. Example: with enemiesCount at 1 and no
    /// reload, KillCard leaves it at 1 and this method lowers it to 0.
    /// </summary>
    void CheckMissions()
    {
        if (!cardManager.isReloading)
        {
            cardManager.enemiesCount--;
            if (cardManager.enemiesCount < 0)
            {
                cardManager.enemiesCount = 0;
            }
        }
        if (type == CardManager.SKELETON1_ID || type == CardManager.SKELETON2_ID)
        {
            if (values.mission1 == 1 || values.mission2 == 1 || values.mission3 == 1)
            {
                values.curSkeletons++;
                if (values.curSkeletons > values.maxSkeletons)
                {
                    values.curSkeletons = values.maxSkeletons;
                }
            }
        } else if(type == CardManager.CHESTENEMY_ID)
        {
            cardManager.canRandomChest = true;
            cardManager.isOpening = false;
            cardManager.needNextMove = true;
            cardManager.needRandomChest = true;
            if(!cardManager.isReloading)
                cardManager.AddCardToList(curx, cury, cardManager.GetNextCardType(), false);
        }
        // Any destroyed enemy counts toward mission id 3, capped at maxEnemiesDes.
        if (values.mission1 == 3 || values.mission2 == 3 || values.mission3 == 3)
        {
            values.curEnemiesDes++;
            if (values.curEnemiesDes > values.maxEnemiesDes)
            {
                values.curEnemiesDes = values.maxEnemiesDes;
            }
        }
    }

    /// <summary>
    /// Only the first startevent after spawn creates landFX. Clearing needSwitch1 also arms the
    /// track 0 branch of the Complete handler.
    /// </summary>
    void HandleEvent(Spine.TrackEntry _track, Spine.Event _event)
    {
        if (_event.Data.Name == "startevent" && needSwitch1)
        {
            needSwitch1 = false;
            Instantiate(landFX, transform.position, new Quaternion(0, 0, 0, 1));
        }
    }

    /// <summary>
    /// Shows _value on the numbers track at time (_value + 0.6) / 30 and stores it; negatives
    /// become 0. Example: 7 gives 7.6 / 30, about 0.253 s, inside the eighth 1/30 s step. If track
    /// 3 has no current entry, the method returns before storing, so value keeps its old number.
    /// </summary>
    public override void setHP(int _value, bool _dmg = true, bool _damage = false)
    {
        Spine.TrackEntry te3 = enemyAnim.AnimationState.GetCurrent(3);
        if (te3 == null)
            return;
        if (_value <= 0)
        {
            _value = 0;
        }
        te3.TrackTime = (_value + 0.6f) / 30f;
        value = _value;
    }

    /// <summary>
    /// _value is the new remaining value, not the damage. A fireball reaching 0 on a normal enemy
    /// gives 20 exp and plays card_close, leaving removal to the track 2 completion; a chest enemy
    /// goes through KillCard instead. fballsLeft drops for a surviving target and for a chest
    /// enemy, but not for a normal enemy killed here.
    /// </summary>
    public override void ReceiveFireball(int _value)
    {
        Spine.TrackEntry te3 = enemyAnim.AnimationState.GetCurrent(3);
        if (te3 == null)
            return;
        if (_value <= 0)
        {
            _value = 0;
            if(type != CardManager.CHESTENEMY_ID)
            {
                isFire = true;
                cardManager.ReceiveExp(20);
                Spine.TrackEntry te = enemyAnim.AnimationState.SetAnimation(2, "card_close", false);
                te.TimeScale = 1.5f;
            } else
            {
                cardManager.fballsLeft--;
                KillCard();
            }
            
        }
        else
        {
            cardManager.fballsLeft--;
        }
        te3.TrackTime = (_value + 0.6f) / 30f;
        value = _value;
    }

    /// <summary>
    /// Same as ReceiveFireball but without fballsLeft: reaching 0 on a normal enemy marks a
    /// lightning kill, and on a chest enemy it calls KillCard.
    /// </summary>
    public override void ReceiveLightning(int _value)
    {
        Spine.TrackEntry te3 = enemyAnim.AnimationState.GetCurrent(3);
        if (te3 == null)
            return;
        if (_value <= 0)
        {
            _value = 0;
            if (type != CardManager.CHESTENEMY_ID)
            {
                isLightning = true;
                cardManager.ReceiveExp(20);
                Spine.TrackEntry te = enemyAnim.AnimationState.SetAnimation(2, "card_close", false);
                te.TimeScale = 1.5f;
            }
            else
            {
                KillCard();
            }
        }
        te3.TrackTime = (_value + 0.6f) / 30f;
        value = _value;
    }

    /// <summary>
    /// At 0, a non-chest enemy queues the next card at (_targetX, _targetY), 20 exp is awarded for
    /// any type, and KillCard starts the hit animation.
    /// </summary>
    public override void ReceiveDamage(int _value, int _targetX, int _targetY)
    {
        Spine.TrackEntry te3 = enemyAnim.AnimationState.GetCurrent(3);
        if (te3 == null)
            return;
        if (_value <= 0)
        {
            _value = 0;
            if (type != CardManager.CHESTENEMY_ID)
            {
                cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false);
            }
            cardManager.ReceiveExp(20);
            KillCard();
        }
        te3.TrackTime = (_value + 0.6f) / 30f;
        value = _value;
    }

    /// <summary>
    /// Starts a hit kill. During a reload it lowers enemiesCount here; otherwise it marks
    /// needCrystals for a crystal enemy. It then zeroes the shown value and plays hit1 on track 2,
    /// whose completion runs the needToKill branch in Start.
    /// </summary>
    public override void KillCard()
    {
        if (cardManager.isReloading)
        {
            cardManager.enemiesCount--;
            if(cardManager.enemiesCount < 0)
            {
                cardManager.enemiesCount = 0;
            }
        } else if(type == CardManager.CRYSTAL_ENEMY_ID && !cardManager.needCrystals)
        {
            cardManager.needCrystals = true;
        }
        needToKill = true;
        setHP(0, true, false);
        Spine.TrackEntry te = enemyAnim.AnimationState.SetAnimation(2, "hit1", false);
    }

    /// <summary>
    /// Hit kill that also counts toward mission id 20 and, through t, refills this card's own slot
    /// when the animation ends.
    /// </summary>
    public void KillCardZombie()
    {
        t = true;
        if (values.mission1 == 20 || values.mission2 == 20 || values.mission3 == 20)
        {
            values.curZombiesBlow++;
            if(values.curZombiesBlow > values.maxZombiesBlow)
            {
                values.curZombiesBlow = values.maxZombiesBlow;
            }
        }
        KillCard();
    }

    /// <summary>
    /// Ice and pudge enemies hide specialFX while blind; EndBlind shows it again and reopens the
    /// card on track 2.
    /// </summary>
    public override void SetBlind()
    {
        if (type == CardManager.ICE_ENEMY_ID || type == CardManager.PUDGE_ENEMY_ID)
        {
            specialFX.SetActive(false);
        }
        Spine.TrackEntry te = enemyAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
    }

    public override void EndBlind()
    {
        if (type == CardManager.ICE_ENEMY_ID || type == CardManager.PUDGE_ENEMY_ID)
        {
            specialFX.SetActive(true);
        }
        Spine.TrackEntry te = enemyAnim.AnimationState.SetAnimation(2, "card_open", false);
    }

    /// <summary>
    /// Removes the card at once, with no animation and no CheckMissions. It frees the slot, lowers
    /// enemiesCount whether or not a reload is running, and applies the crystal and spider
    /// bookkeeping.
    /// </summary>
    public override void KillCard2()
    {
        cardManager.slotsState[curx, cury] = false;
        cardManager.enemiesCount--;
        if(cardManager.enemiesCount < 0)
        {
            cardManager.enemiesCount = 0;
        }
        if(!cardManager.isReloading && type == CardManager.CRYSTAL_ENEMY_ID && !cardManager.needCrystals)
        {
            cardManager.needCrystals = true;
        }
        if (type == CardManager.SPIDER_ID)
        {
            cardManager.a_spiders++;
            if (cardManager.a_spiders >= 25)
            {
                cardManager.a_spiders = 25;
                if (!values.A14)
                {
                    values.A14 = true;
                }
            }
        }
        Destroy(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
		// Moves only while the slot flag is false. Each frame covers 8 × deltaTime of the
		// remaining distance, about 13% at 60 fps, so the card eases in; within 0.01 units it
		// snaps to targetPos and marks the slot true.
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
