/*
 * Drives three kinds of grid cards (sheep, trap and the valkyrie hero) by layering Spine
 * animations on numbered tracks. Each card shows its number by freezing the "numbers" animation on
 * track 3 and setting its TrackTime to a frame index. Kill, close and open animations run on track
 * 2; when one completes, a Complete handler frees the card's cell in cardManager.slotsState and
 * destroys the object, sometimes after spawning a dissolver. A moving card waits in Update until
 * its cell is marked free, slides there and then marks the cell occupied again. When the valkyrie
 * arrives, it also runs its per-move effects: random strikes, boss drains, food, poison and
 * lifesteal healing.
 */
using UnityEngine;
using gw.kit;

public class SheepCard : BaseCard
{
    /// <summary>
    /// Set by KillCard, so that the next completion on track 2 frees the cell and destroys the
    /// card.
    /// </summary>
    private bool needToKill;
    /// <summary>
    /// Set when a fireball brings the value to zero. The track 2 Complete handler then spawns a
    /// dissolver flagged as fire.
    /// </summary>
    private bool isFire;
    /// <summary>
    /// Like isFire, but for lightning; the dissolver is spawned without the fire flag.
    /// </summary>
    private bool isLightning;

    private Spine.Unity.SkeletonAnimation sheepAnim;
    /// <summary>
    /// Prefab spawned at the card's position after a fire or lightning kill. It receives the cell
    /// coordinates and the next card type from cardManager.
    /// </summary>
    public GameObject dissolver;
    private CardManager cardManager;
    private GameValues values;

    void Start()
    {
        cardManager = CardManager.Instance;
        // GameValues holds the mission ids and progress counters that CheckMissions updates.
        values = SceneController.Instance.GetComponent<GameValues>();
        needMove = false;
        isFire = false;
        isLightning = false;
        needToKill = false;

        sheepAnim = GetComponent<Spine.Unity.SkeletonAnimation>();
        var track = sheepAnim.AnimationState.SetAnimation(0, "card_open", false);
        // Starts card_open about 0.587 s into the animation instead of at its beginning.
        track.TrackTime = 0.5866667f;
        var newTrack = sheepAnim.AnimationState.SetAnimation(1, "idle1", true);
        // A random offset of 0 to 30 frames (0 to 1 s) keeps sheep spawned together from idling in
        // lockstep.
        newTrack.TrackTime = UnityEngine.Random.Range(0f, 30f) / 30.0f;
        var newTrack2 = sheepAnim.AnimationState.SetAnimation(3, "numbers", false);
        // Frozen with TimeScale 0, so setHP can use its TrackTime purely as a frame selector for
        // the displayed value.
        newTrack2.TimeScale = 0.0f;

        // This must come after track 3 is set, because setHP returns without storing anything when
        // GetCurrent(3) is null.
        setHP(value, false, false);

        // Complete fires for every track, so each branch filters on TrackIndex 2, where close and
        // hit animations play.
        sheepAnim.AnimationState.Complete += delegate (Spine.TrackEntry _track)
        {
            if (isFire || isLightning)
            {
                if (_track.TrackIndex == 2)
                {
                    // Freeing the cell lets a card waiting in Update with needMove start sliding
                    // into it.
                    cardManager.slotsState[curx, cury] = false;
                    GameObject tempDissolver = Instantiate(dissolver, transform.position, Quaternion.identity);
                    var dCrd = tempDissolver.GetComponent<DestroyCard>();
                    dCrd.targetX = curx;
                    dCrd.targetY = cury;
                    dCrd.targetType = cardManager.GetNextCardType();
                    if (isFire)
                    {
                        dCrd.isFire = true;
                        isFire = false;
                    }
                    else
                    {
                        isLightning = false;
                    }
                    // Mission progress is counted before the object is destroyed.
                    CheckMissions();

                    Destroy(gameObject);
                }
            }

            //AfterKilled
            if (needToKill && _track.TrackIndex == 2)
            {
                // Cleared first, so a later completion on track 2 cannot run the removal a second
                // time.
                needToKill = false;
                cardManager.slotsState[curx, cury] = false;
                CheckMissions();
                Destroy(gameObject);
            }
        };
    }

    /// <summary>
    /// When any of the three mission slots equals 3, counts one more destroyed card, capped at
    /// maxEnemiesDes. For example, with a cap of 10 and a current count of 10, the count goes to 11
    /// and is clamped back to 10.
    /// </summary>
    void CheckMissions()
    {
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
    /// The _dmg and _armor flags are ignored here. A value of 7 gives (7 + 0.6) / 30 = 0.2533 s,
    /// which lands inside frame 7 of the numbers animation at 30 frames per second rather than on a
    /// frame boundary. Negative values show and store 0.
    /// </summary>
    public override void setHP(int _value, bool _dmg = true, bool _armor = false)
    {
        var track = sheepAnim.AnimationState.GetCurrent(3);
        // Returning here also leaves value unchanged, not just the display.
        if (track == null)
            return;

        if (_value <= 0)
        {
            _value = 0;
        }
        track.TrackTime = (_value + 0.6f) / 30.0f;
        value = _value;
    }

    /// <summary>
    /// A completion of card_close_blind on track 2 only removes the card if a kill flag is already
    /// set.
    /// </summary>
    public override void SetBlind()
    {
        var track = sheepAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
    }

    public override void EndBlind()
    {
        var track = sheepAnim.AnimationState.SetAnimation(2, "card_open", false);
    }

    /// <summary>
    /// A fireball that leaves the value at zero or below sets isFire and plays card_close at 1.5x
    /// speed, so the track 2 completion destroys the card. Only a surviving card decrements
    /// cardManager.fballsLeft.
    /// </summary>
    public override void ReceiveFireball(int _value)
    {
        var track = sheepAnim.AnimationState.GetCurrent(3);

        if (track == null)
            return;
        if (_value <= 0)
        {
            isFire = true;
            _value = 0;
            var track2 = sheepAnim.AnimationState.SetAnimation(2, "card_close", false);
            track2.TimeScale = 1.5f;
        }
        else
        {
            cardManager.fballsLeft--;
        }
        track.TrackTime = (_value + 0.6f) / 30.0f;
        value = _value;
    }

    /// <summary>
    /// Works the same way as ReceiveFireball, but sets isLightning and leaves fballsLeft untouched.
    /// </summary>
    public override void ReceiveLightning(int _value)
    {
        var track = sheepAnim.AnimationState.GetCurrent(3);

        if (track == null)
            return;
        if (_value <= 0)
        {
            isLightning = true;
            _value = 0;
            var track2 = sheepAnim.AnimationState.SetAnimation(2, "card_close", false);
            track2.TimeScale = 1.5f;
        }
        track.TrackTime = (_value + 0.6f) / 30.0f;
        value = _value;
    }

    /// <summary>
    /// On a fatal hit, queues a new card of the next type at the given target cell, then starts the
    /// kill animation. Non-fatal hits only update the displayed number.
    /// </summary>
    public override void ReceiveDamage(int _value, int _targetX, int _targetY)
    {
        var track = sheepAnim.AnimationState.GetCurrent(3);

        if (track == null)
            return;
        if (_value <= 0)
        {
			_value = 0;
            cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false);
			KillCard();
        }
        // After a kill, this writes 0 again, matching what KillCard's setHP(0) already set.
        track.TrackTime = (_value + 0.6f) / 30.0f;
        value = _value;
    }

    /// <summary>
    /// needToKill must be set before hit1 starts, so that the completion handler sees it when track
    /// 2 finishes.
    /// </summary>
    public override void KillCard()
    {
        needToKill = true;
        setHP(0, true, false);
        var track = sheepAnim.AnimationState.SetAnimation(2, "hit1", false);
    }

    /// <summary>
    /// Removes the card at once, without waiting for any animation, but still frees the cell and
    /// counts missions.
    /// </summary>
    public override void KillCard2()
    {
        cardManager.slotsState[curx, cury] = false;
        CheckMissions();
        Destroy(gameObject);
    }

    /// <summary>
    /// A move waits while the destination cell is marked occupied. Lerp with 8 * deltaTime covers
    /// about 13% of the remaining distance per frame at 60 fps. Within 0.01 units, the card snaps
    /// to targetPos and marks the cell occupied.
    /// </summary>
    private void Update()
    {
        if (needMove)
        {
            if (!cardManager.slotsState[curx, cury])
            {
                transform.position = Vector3.Lerp(transform.position, targetPos, 8.0f * Time.deltaTime);
                if (Vector3.Distance(transform.position, targetPos) < 0.01)
                {
                    cardManager.slotsState[curx, cury] = true;
                    needMove = false;
                    transform.position = targetPos;
                }
            }
        }
    }
}

public class TrapCard : BaseCard
{
    private bool needToKill;
    /// <summary>
    /// needSwitch1 is cleared by the "startevent" animation event, which spawns landFX. needSwitch2
    /// is cleared when track 0 completes after that, and that completion opens the card on track 2.
    /// </summary>
    private bool needSwitch1;
    private bool needSwitch2;
    private bool isFire;
    private bool isLightning;
    public bool isOpen = true;

    private Spine.Unity.SkeletonAnimation trapAnim;
    public GameObject landFX;
    public GameObject dissolver;
    public int prevValue;
    /// <summary>
    /// Cached singleton used for cell state, trap counters and reload or opening flags.
    /// </summary>
    private CardManager cardManager;
    private GameValues values;

    void Start()
    {
        cardManager = CardManager.Instance;
        values = SceneController.Instance.GetComponent<GameValues>();
        needSwitch2 = true;
        needMove = false;
        isFire = false;
        isLightning = false;
        needToKill = false;


        // curTraps counts only non-INF_TRAP traps. CheckMissions and KillCard decrement it,
        // depending on cardManager.isReloading.
        if (type != (int)CardType.INF_TRAP)
        {
            cardManager.curTraps++;
        }

        trapAnim = GetComponent<Spine.Unity.SkeletonAnimation>();
        // Cards not from a box play the landing entry, which fires startevent. Box cards open
        // directly and clear both switches, so they get no landFX and no second open.
        if (!fromBox)
        {
            var track = trapAnim.AnimationState.SetAnimation(0, "card_start2", false);
            track.TimeScale = 1.5f;
        }
        else
        {
            needSwitch1 = false;
            needSwitch2 = false;
            var track = trapAnim.AnimationState.SetAnimation(0, "card_open", false);
            track.TimeScale = 1.5f;
        }

        if (type != (int)CardType.INF_TRAP)
        {
            var ntrack = trapAnim.AnimationState.SetAnimation(1, "idle1", false);
            ntrack.TimeScale = 0.0f;
            // For normal traps, idle1 is frozen like the numbers track and shows the same frame
            // for the value.
            ntrack.TrackTime = (value + 0.6f) / 30.0f;
        }
        else
        {
            var ntrack = trapAnim.AnimationState.SetAnimation(1, "idle1", true);
            // INF_TRAP loops idle1 from a random point between frames 25 and 150 (about 0.83 to 5
            // s).
            ntrack.TrackTime = UnityEngine.Random.Range(25f, 150f) / 30.0f;
        }
        var newTrack2 = trapAnim.AnimationState.SetAnimation(3, "numbers", false);
        newTrack2.TimeScale = 0.0f;

        setHP(value, false, false);

        // Subscribed after the animations are set, in the same frame, so the landing animation's
        // startevent is still caught.
        trapAnim.AnimationState.Event += HandleEvent;

        trapAnim.AnimationState.Complete += delegate (Spine.TrackEntry _track)
        {
            if (isFire || isLightning)
            {
                if (_track.TrackIndex == 2)
                {
                    cardManager.slotsState[curx, cury] = false;
                    GameObject tempDissolver = Instantiate(dissolver, transform.position, Quaternion.identity);
                    var dCrd = tempDissolver.GetComponent<DestroyCard>();
                    dCrd.targetX = curx;
                    dCrd.targetY = cury;
                    dCrd.targetType = cardManager.GetNextCardType();
                    if(isFire)
                    {
                        dCrd.isFire = true;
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

            //AfterKilled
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
                // While the board is blind, the trap stays closed after landing.
                if (!cardManager.isBlind)
                {
                    var track = trapAnim.AnimationState.SetAnimation(2, "card_open", false);
                    track.TimeScale = 1.5f;
                }

                // During a reload, each trap that finishes its entry counts down reloadLeft once.
                if(cardManager.isReloading)
                {
                    cardManager.reloadLeft--;
                }
            }
            else if(fromBox && _track.TrackIndex == 0 && cardManager.isOpening)
            {
                cardManager.isOpening = false;
            }
        };
    }

    /// <summary>
    /// INF_TRAP never affects the counters. Outside a reload, curTraps drops by one, floored at 0.
    /// During a reload, KillCard does the decrement instead. Mission id 5 counts traps, capped at
    /// maxTraps.
    /// </summary>
    void CheckMissions()
    {
        if (type == (int)CardType.INF_TRAP)
            return;

        if (!cardManager.isReloading)
        {
            cardManager.curTraps--;
            if (cardManager.curTraps < 0)
            {
                cardManager.curTraps = 0;
            }
        }
        if(values.mission1 == 5 || values.mission2 == 5 || values.mission3 == 5)
        {
            values.curTraps++;
            if (values.curTraps > values.maxTraps)
            {
                values.curTraps = values.maxTraps;
            }
        }
    }

    /// <summary>
    /// Reacts only while needSwitch1 is still set, so landFX spawns at most once per card.
    /// </summary>
    void HandleEvent(Spine.TrackEntry _track, Spine.Event _event)
    {
        if (_event.Data.Name == "startevent" && needSwitch1)
        {
            needSwitch1 = false;
            Instantiate(landFX, transform.position, Quaternion.identity);
        }
    }

    public override void SetBlind()
    {
        var track = trapAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
    }

    public override void EndBlind()
    {
        var track = trapAnim.AnimationState.SetAnimation(2, "card_open", false);
    }

    /// <summary>
    /// Besides the numbers track, this re-sets idle1 on track 1 for normal traps. That keeps the
    /// frozen idle frame showing the same value, for example 3 giving 3.6 / 30 = 0.12 s.
    /// </summary>
    public override void setHP(int _value, bool _dmg = true, bool _armor = false)
    {
        var track = trapAnim.AnimationState.GetCurrent(3);
        if (track == null)
            return;

        if (_value <= 0)
        {
            _value = 0;
        }
        track.TrackTime = (_value + 0.6f) / 30.0f;
        value = _value;

        if (type != (int)CardType.INF_TRAP)
        {
            var ntrack = trapAnim.AnimationState.SetAnimation(1, "idle1", false);
            ntrack.TimeScale = 0.0f;
            ntrack.TrackTime = (value + 0.6f) / 30.0f;
        }
    }

    //Fireball
    public override void ReceiveFireball(int _value)
    {
        var track = trapAnim.AnimationState.GetCurrent(3);

        if (track == null)
            return;
        if (_value <= 0)
        {
            isFire = true;
            _value = 0;
            cardManager.ReceiveExp(20);
            var track2 = trapAnim.AnimationState.SetAnimation(2, "card_close", false);
            track2.TimeScale = 1.5f;
        }
        else
        {
            cardManager.fballsLeft--;
        }
        track.TrackTime = (_value + 0.6f) / 30.0f;
        value = _value;
    }

    /// <summary>
    /// A fatal lightning strike grants the same 20 experience; a non-fatal one only updates the
    /// display.
    /// </summary>
    public override void ReceiveLightning(int _value)
    {
        var track = trapAnim.AnimationState.GetCurrent(3);

        if (track == null)
            return;
        if (_value <= 0)
        {
            isLightning = true;
            _value = 0;
            cardManager.ReceiveExp(20);
            var track2 = trapAnim.AnimationState.SetAnimation(2, "card_close", false);
            track2.TimeScale = 1.5f;
        }
        track.TrackTime = (_value + 0.6f) / 30.0f;
        value = _value;
    }

	/// <summary>
	/// The damage amount is ignored, so any hit destroys the trap. It queues the next card type at
	/// the target cell, grants 20 experience and starts the kill.
	/// </summary>
	public override void ReceiveDamage(int _value, int _targetX, int _targetY)
	{
		cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false);
		cardManager.ReceiveExp(20);
		KillCard();
    }

    /// <summary>
    /// During a reload, CheckMissions skips the curTraps decrement, so it is done here instead,
    /// floored at 0.
    /// </summary>
    public override void KillCard()
    {
        if (type != (int)CardType.INF_TRAP && cardManager.isReloading)
        {
            cardManager.curTraps--;
            if (cardManager.curTraps < 0)
            {
                cardManager.curTraps = 0;
            }
        }
        needToKill = true;
        setHP(0, true, false);
        var track = trapAnim.AnimationState.SetAnimation(2, "hit1", false);
    }

    public override void KillCard2()
    {
        cardManager.slotsState[curx, cury] = false;
        CheckMissions();
        Destroy(gameObject);
    }

    /// <summary>
    /// Uses the same wait-slide-snap movement as SheepCard.
    /// </summary>
    private void Update()
    {
        if (needMove)
        {
            if (!cardManager.slotsState[curx, cury])
            {
                transform.position = Vector3.Lerp(transform.position, targetPos, 8.0f * Time.deltaTime);
                if (Vector3.Distance(transform.position, targetPos) < 0.01)
                {
                    cardManager.slotsState[curx, cury] = true;
                    needMove = false;
                    transform.position = targetPos;
                }
            }
        }
    }
}

public class ValkyrieCard : BaseCard
{
    private bool needSwitch1;
    private bool needSwitch2;
    private bool isLightning;

    private Spine.Unity.SkeletonAnimation heroAnim;
    public GameObject landFX;
    public GameObject dissolver;
    /// <summary>
    /// Overlay shown by ActivateFoodBuff. Its food_fill frame tracks how many heals remain.
    /// </summary>
    public Spine.Unity.SkeletonAnimation foodBuff;
    /// <summary>
    /// Overlay shown by ActivatePoisonBuff. Its poison_fill frame tracks how many poison ticks
    /// remain.
    /// </summary>
    public Spine.Unity.SkeletonAnimation poisonBuff;
    Spine.TrackEntry foodTrack;
    Spine.TrackEntry poisonTrack;
    bool isFoodBuff;
    bool isPoisonBuff;
    /// <summary>
    /// One-shot flags read and cleared by setHP. They make the next HP change show a heal label or
    /// a poison label.
    /// </summary>
    bool showNumbs;
    bool showPoisonNumbs;

    private CardManager cardManager;
    /// <summary>
    /// Set from outside this class. The next completed move then heals by cardManager.lifestCount.
    /// </summary>
    public bool needls;

    //Calculating hp&armor
    bool canShowHP;
    /// <summary>
    /// backShowHP and showHPCount run the tap preview: after the maxima are shown, showHPCount
    /// counts down 1 s before the real values are restored.
    /// </summary>
    bool backShowHP;
    float showHPCount;

    private Vector3 midPos = new Vector3(0f, -1.6f, 0f);
    private Vector3 rightPos = new Vector3(0.365f, -1.6f, 0f);
    private Vector3 leftPos = new Vector3(-0.365f, -1.6f, 0f);

    /// <summary>
    /// With boss4count starting at 1 and a limit of 2, the BOSS4 drain happens on the 2nd arriving
    /// move and then every 3rd. With a limit of 1 (gameMode 2), it happens on the 1st move and then
    /// every 2nd.
    /// </summary>
    private int maxbosscount = 2;
    private int boss4count = 1;

    void Start()
    {
        GameValues values = SceneController.Instance.GetComponent<GameValues>();
        cardManager = CardManager.Instance;
        if(cardManager.gameMode == 2)
        {
            maxbosscount = 1;
        }
        needSwitch1 = true;
        needSwitch2 = true;
        needMove = false;
        isLightning = false;
        showNumbs = false;
        showPoisonNumbs = false;

        canShowHP = true;
        backShowHP = false;
        showHPCount = 1.0f;

        heroAnim = GetComponent<Spine.Unity.SkeletonAnimation>();
			var track0 = heroAnim.AnimationState.SetAnimation(0, "card_start2", false);
        track0.TimeScale = 1.5f;
        var track1 = heroAnim.AnimationState.SetAnimation(9, "idle1", true);
        track1.TrackTime = UnityEngine.Random.Range(0f, 50f) / 30.0f;

        var track2 = heroAnim.AnimationState.SetAnimation(10, "idle_spear", false);
        track2.TimeScale = 0.0f;
        // hero5CurSpear 1 shows frame 0 and 2 shows frame 1.6 of the frozen idle_spear track.
        // Other values leave TrackTime at its default. Body and helm below follow the same rule.
        if (values.hero5CurSpear == 1)
        {
            track2.TrackTime = 0.0f;
        }
        else if (values.hero5CurSpear == 2)
        {
            track2.TrackTime = 1.6f / 30.0f;
        }
        var track3 = heroAnim.AnimationState.SetAnimation(11, "idle_body", false);
        track3.TimeScale = 0.0f;
        if (values.hero5CurBody == 1)
        {
            track3.TrackTime = 0.0f;
        }
        else if (values.hero5CurBody == 2)
        {
            track3.TrackTime = 1.6f / 30.0f;
        }
        var track4 = heroAnim.AnimationState.SetAnimation(12, "idle_helm", false);
        track4.TimeScale = 0.0f;
        if (values.hero5CurHelm == 1)
        {
            track4.TrackTime = 0.0f;
        }
        else if (values.hero5CurHelm == 2)
        {
            track4.TrackTime = 1.6f / 30.0f;
        }
        var newTrack3 = heroAnim.AnimationState.SetAnimation(3, "numbers", false);
        newTrack3.TimeScale = 0.0f;
        var newTrack4 = heroAnim.AnimationState.SetAnimation(4, "numbers2", false);
        newTrack4.TimeScale = 0.0f;
        var newTrack5 = heroAnim.AnimationState.SetAnimation(5, "hpBar", false);
        newTrack5.TimeScale = 0.0f;
        // The bar is treated as a 100-frame animation set to the HP percentage. For example, 15 of
        // 20 HP gives 75 / 30 = 2.5 s.
        newTrack5.TrackTime = (value / (float)maxHP) * 100 / 30.0f;
        var newTrack6 = heroAnim.AnimationState.SetAnimation(6, "arBar", false);
        newTrack6.TimeScale = 0.0f;
        newTrack6.TrackTime = (armor / (float)maxArmor) * 100 / 30.0f;

        // With _dmg false the armor branch is skipped, so this only refreshes the HP number and
        // bar; setArmor(armor) does the same for armor.
        setHP(value, false, true);
        setArmor(armor); //To correct bar

        heroAnim.AnimationState.Event += HandleEvent;

        heroAnim.AnimationState.Complete += delegate (Spine.TrackEntry _track)
        {
            if (isLightning && _track.TrackIndex == 2)
            {
                isLightning = false;
                cardManager.slotsState[curx, cury] = false;
                GameObject tempDissolver = Instantiate(dissolver, transform.position, Quaternion.identity);
                var dCrd = tempDissolver.GetComponent<DestroyCard>();
                dCrd.targetX = curx;
                dCrd.targetY = cury;
                dCrd.targetType = cardManager.GetNextCardType();
                Destroy(gameObject);
            }
            // After the entry animation on track 0 finishes and the landing event has fired, the
            // card opens on track 2.
            if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0)
            {
                needSwitch2 = false;
                var track = heroAnim.AnimationState.SetAnimation(2, "card_open", false);
                track.TimeScale = 1.5f;
            }
        };
    }

    /// <summary>
    /// Freezes food_fill at frame 0 (full). If poison is also active, food moves left and poison
    /// right; otherwise food is centered.
    /// </summary>
    public void ActivateFoodBuff()
    {
        foodBuff.gameObject.SetActive(true);
        isFoodBuff = true;
        foodTrack = foodBuff.AnimationState.SetAnimation(1, "food_fill", false);
        foodTrack.TimeScale = 0;
        foodTrack.TrackTime = 0;
        if (isPoisonBuff)
        {
            foodBuff.gameObject.transform.localPosition = new Vector3(-0.365f, -1.6f, 0f);
            poisonBuff.gameObject.transform.localPosition = new Vector3(0.365f, -1.6f, 0f);
        }
        else
        {
            foodBuff.gameObject.transform.localPosition = new Vector3(0f, -1.6f, 0f);
        }
    }

    /// <summary>
    /// Mirrors ActivateFoodBuff: poison is centered when alone, or placed right of food when both
    /// are shown.
    /// </summary>
    public void ActivatePoisonBuff()
    {
        poisonBuff.gameObject.SetActive(true);
        isPoisonBuff = true;
        poisonTrack = poisonBuff.AnimationState.SetAnimation(1, "poison_fill", false);
        poisonTrack.TimeScale = 0;
        poisonTrack.TrackTime = 0;
        if (isFoodBuff)
        {
            foodBuff.gameObject.transform.localPosition = new Vector3(-0.365f, -1.6f, 0f);
            poisonBuff.gameObject.transform.localPosition = new Vector3(0.365f, -1.6f, 0f);
        }
        else
        {
            poisonBuff.gameObject.transform.localPosition = new Vector3(0f, -1.6f, 0f);
        }
    }

    void HandleEvent(Spine.TrackEntry _track, Spine.Event _event)
    {
        if (_event.Data.Name == "startevent" && needSwitch1)
        {
            needSwitch1 = false;
            Instantiate(landFX, transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// dmg is old minus new HP, so heals give a negative dmg. When armor is up and both flags are
    /// true, armor absorbs the loss first and any overflow is applied to HP. For example, HP 10,
    /// armor 3 and setHP(6) give dmg 4: armor becomes 0 and setHP(9) runs, now skipping the armor
    /// branch. Heals pass _dmg false to stay out of this branch.
    /// </summary>
    public override void setHP(int _value, bool _dmg = true, bool _armor = true)
    {
        int dmg = value - _value;
        if (armor > 0 && _dmg && _armor)
        {
			
            int newArmor = armor - dmg;
            setArmor(newArmor);
            if (newArmor < 0)
                setHP(value + newArmor);
            return;
        }
		
        // The label uses |dmg|, computed before clamping. A +2 heal at full HP still shows 2.
        if (showNumbs)
        {
            showNumbs = false;
            cardManager.ShowLabels(Mathf.Abs(dmg), false, curx, cury, false);
        }

        if (showPoisonNumbs)
        {
            showPoisonNumbs = false;
            cardManager.ShowLabels(Mathf.Abs(dmg), true, curx, cury, false);
        }

        var track = heroAnim.AnimationState.GetCurrent(3);
        if (track == null)
            return;

        // Zero HP stops play and allows the game to end. Values above maxHP are clamped.
        if (_value <= 0)
        {
            _value = 0;
            cardManager.canPlay = false;
            cardManager.canEndGame = true;
        }
        else if (_value > maxHP)
        {
            _value = maxHP;
        }
        track.TrackTime = (_value + 0.6f) / 30.0f;
        value = _value;

        //Update bar
        var track5 = heroAnim.AnimationState.GetCurrent(5);
        track5.TrackTime = (value / (float)maxHP) * 100 / 30.0f;
    }

    /// <summary>
    /// Clamps armor to the range 0..maxArmor. It shows the value on the frozen numbers2 track and
    /// the percentage on arBar, the same way HP uses track 3 and hpBar.
    /// </summary>
    public override void setArmor(int _value)
    {
        int dmg = armor - _value;
        if (dmg > armor)
        {
            dmg = armor;
        }

        var track = heroAnim.AnimationState.GetCurrent(4);

        if (track == null)
            return;

        if (_value <= 0)
        {
            _value = 0;
        }
        else if (_value > maxArmor)
        {
            _value = maxArmor;
        }
        track.TrackTime = (_value + 0.6f) / 30.0f;

        armor = _value;

        //Update bar
        var track6 = heroAnim.AnimationState.GetCurrent(6);
        track6.TrackTime = (armor / (float)maxArmor) * 100 / 30.0f;

    }

    /// <summary>
    /// The valkyrie ignores lightning entirely, so its isLightning removal path is never triggered
    /// from here.
    /// </summary>
    public override void ReceiveLightning(int _value)
    {
        return;
    }

    private void Update()
    {
        // While paused, the HP preview and movement both stop.
        if (cardManager.isPaused)
            return;

        if (canShowHP && cardManager.canPlay)
        {
            // A tap on any collider tagged Player empties both bars and shows maxHP and maxArmor
            // on the number tracks, until the countdown below restores them.
            if (MyInputManager.Instance.tap)
            {
                Vector3 wp = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
                Vector2 touchPos = new Vector2(wp.x, wp.y);
                var hit = Physics2D.Raycast(touchPos, Camera.main.transform.forward);
                if (hit.collider != null)
                {
                    if (hit.transform.tag == "Player")
                    {
                        var track2 = heroAnim.AnimationState.GetCurrent(5);
                        track2.TrackTime = 0.0f;

                        var track3 = heroAnim.AnimationState.GetCurrent(6);
                        track3.TrackTime = 0.0f;

                        var track = heroAnim.AnimationState.GetCurrent(3);
                        track.TrackTime = (maxHP + 0.6f) / 30.0f;
                        var track1 = heroAnim.AnimationState.GetCurrent(4);
                        track1.TrackTime = (maxArmor + 0.6f) / 30.0f;

                        canShowHP = false;
                        backShowHP = true;
                    }
                }
            }
        }
        else if (backShowHP)
        {
            // The countdown runs on deltaTime, so the preview lasts about 1 s. Afterwards the bars
            // and numbers are rebuilt from the current value and armor.
            if (showHPCount <= 0)
            {
                showHPCount = 1.0f;
                backShowHP = false;
                canShowHP = true;

                var track2 = heroAnim.AnimationState.GetCurrent(5);
                track2.TrackTime = (value / (float)maxHP) * 100 / 30.0f;

                var track3 = heroAnim.AnimationState.GetCurrent(6);
                track3.TrackTime = (armor / (float)maxArmor) * 100 / 30.0f;


                setHP(value, false, true);
                setArmor(armor); //To correct bar
            }
            else
            {
                showHPCount -= Time.deltaTime;
            }
        }

        if (needMove)
        {
            if (!cardManager.slotsState[curx, cury])
            {
                transform.position = Vector3.Lerp(transform.position, targetPos, 8.0f * Time.deltaTime);
                // Arrival at the target cell triggers the per-move effects below, in this fixed
                // order.
                if (Vector3.Distance(transform.position, targetPos) < 0.01)
                {
                    if(cardManager.armageddonMode)
                    {
                        cardManager.needArmCheck = true;
                    }
                    cardManager.needCheckEggs = true;
                    cardManager.CheckZombies();

                    // zig allows at most one random strike per move. Each roll of Random.Range(0,
                    // 100) below 5 is a 5% chance, tried in order: lightning, then meteor, then
                    // fire.
                    bool zig = false;

                    if(cardManager.canLightning)
                    {
                        int chance = Random.Range(0, 100);
                        if(chance < 5)
                        {
                            zig = true;
                            cardManager.AddRandomLight();
                        }
                    }

                    if(cardManager.canArtMeteor && !zig)
                    {
                        int chance = Random.Range(0, 100);
                        if(chance < 5)
                        {
                            zig = true;
                            cardManager.AddMeteor();
                        }
                    }

                    if(cardManager.canArtFire && !zig)
                    {
                        int chance = Random.Range(0, 100);
                        if(chance < 5)
                        {
                            cardManager.AddPartFire();
                        }
                    }

                    //Check if Boss4
                    if (cardManager.isBossAlive)
                    {
                        if (cardManager.bossType == (int)EnemyType.BOSS4 && value > 0)
                        {
                            // If no BOSS4 card is found on the grid, boss4count is not reset, so
                            // the drain is attempted again on every following move.
                            if (boss4count >= maxbosscount)
                            {
                                for (int i = 0; i < cardManager.maxi; i++)
                                {
                                    for (int j = 0; j < cardManager.maxj; j++)
                                    {
                                        if (cardManager.cards[i, j] != null)
                                        {
                                            BaseCard bCrd = cardManager.cards[i, j].GetComponent<BaseCard>();
                                            if (bCrd.type == (int)CardType.BOSS4)
                                            {
                                                boss4count = 0;
                                                // poisonProtection blocks the 1 HP drain, but the
                                                // boss still gains 1.
                                                if (!cardManager.poisonProtection)
                                                {
                                                    cardManager.ShowLabels(1, true, curx, cury, false);
                                                    int _value = value - 1;
                                                    // The drain never drops HP below 1; a hero already
                                                    // at 1 HP stays there.
                                                    if (_value <= 1)
                                                    {
                                                        _value = 1;
                                                    }
                                                    // _armor false sends the drain straight to HP,
                                                    // bypassing armor.
                                                    setHP(_value, true, false);
                                                }
                                                bCrd.setHP(bCrd.value + 1, false, false);
                                                cardManager.ShowLabels(1, false, bCrd.curx, bCrd.cury, false);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                boss4count++;
                            }
                        }
                        else if (cardManager.bossType == (int)EnemyType.BOSS6)
                        {
                            // While a BOSS6 is alive, every arriving move decreases gold.
                            cardManager.DecreaseGold();
                        }
                    }

                    // The cell is marked occupied only after the boss effects, and before healing
                    // and poison.
                    cardManager.slotsState[curx, cury] = true;
                    needMove = false;
                    transform.position = targetPos;

                    //If hero dead then stop playing other stuff
                    if (value <= 0)
                        return;

                    //Food last Healing
                    if (cardManager.needHeal && cardManager.healCount > 0)
                    {
                        showNumbs = true;
                        if(cardManager.extraFood)
                        {
                            setHP(value + 2, false, true);
                        }
                        else
                        {
                            setHP(value + 1, false, true);
                        }
                        cardManager.healCount--;
                        // After the decrement, 2 and 1 remaining heals move the frozen food_fill
                        // to 1.1 s and about 2.33 s.
                        if (cardManager.healCount == 2)
                        {
                            foodTrack.TrackTime = 1.1f;
                        }
                        else if (cardManager.healCount == 1)
                        {
                            foodTrack.TrackTime = 2.3333333f;
                        }

                        //Last heal
                        if (cardManager.healCount <= 0)
                        {
                            // When the last heal is used, the food overlay is removed, poison is
                            // recentered if it is still active, and the extraFood bonus ends.
                            cardManager.healCount = 0;
                            cardManager.needHeal = false;
                            foodBuff.gameObject.SetActive(false);
                            isFoodBuff = false;
                            if (isPoisonBuff)
                            {
                                poisonBuff.gameObject.transform.localPosition = new Vector3(0f, -1.6f, 0f);
                            }
                            if(cardManager.extraFood)
                            {
                                cardManager.extraFood = false;
                            }
                        }
                    }

                    //Poison last Healing
                    if (cardManager.needPoison && cardManager.poisonCount > 0)
                    {
                        // poisonProtection skips the damage, but poisonCount still ticks down.
                        if(!cardManager.poisonProtection)
                        {
                            showPoisonNumbs = true;
                            // Poison never kills: HP is floored at 1, and the label is suppressed
                            // when the floor applies. For example, HP 3 with poisonDamage 4 gives
                            // -1, which becomes 1 with no label.
                            int _value = value - cardManager.poisonDamage;
                            if (_value < 1)
                            {
                                showPoisonNumbs = false;
                                _value = 1;
                            }
                            // _armor false makes poison bypass armor.
                            setHP(_value, true, false);
                        }
                        cardManager.poisonCount--;
                        if (cardManager.poisonCount == 2)
                        {
                            poisonTrack.TrackTime = 1.1f;
                        }
                        else if (cardManager.poisonCount == 1)
                        {
                            poisonTrack.TrackTime = 2.3333333f;
                        }

                        //Last heal
                        if (cardManager.poisonCount <= 0)
                        {
                            // When the last tick is done, the poison overlay is removed and food
                            // is recentered if it is still active.
                            cardManager.poisonCount = 0;
                            cardManager.needPoison = false;
                            poisonBuff.gameObject.SetActive(false);
                            isPoisonBuff = false;
                            if (isFoodBuff)
                            {
                                foodBuff.gameObject.transform.localPosition = new Vector3(0f, -1.6f, 0f);
                            }
                        }
                    }

                    //If hero dead then stop playing other stuff
                    if (value <= 0)
                        return;

                    //Healing after move to hero
                    if(needls)
                    {
                        needls = false;
                        // Lifesteal applies only to a living hero below maxHP. setHP clamps the
                        // result, but the label shows the full lifestCount.
                        if(value > 0 && value < maxHP && cardManager.lifestCount > 0)
                        {
                            setHP(value + cardManager.lifestCount, false, true);
                            cardManager.ShowLabelsInst(cardManager.lifestCount, false, curx, cury, false);
                        }
                    }
                }
            }
        }
    }
}
