/*
 * Drives a hero card that has HP but no armor. Start poses frozen Spine tracks for the equipment
 * look, the HP digits and the HP bar, and chains the landing event to the card-open animation.
 * setHP clamps value and moves those tracks. setArmor and ReceiveLightning do nothing. Update
 * shows maxHP for one second after a tap, or glides the card into its free slot and then applies
 * landing effects in order: board checks, random artifacts, boss effects, food, poison, and the
 * lifest bonus.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class Hero4Card : BaseCard {

    /// <summary>
    /// needSwitch1 is cleared by "startevent" and needSwitch2 by the following track-0 completion,
    /// so card_open plays once, after the landing effect.
    /// </summary>
    bool needSwitch1;
    bool needSwitch2;
    bool isLightning;

    SkeletonAnimation heroAnim;
    public GameObject landFX;
    public GameObject dissolver;
    bool showNumbs;

    bool showPoisonNumbs;

    CardManager cardManager;

    bool canShowHP;
    bool backShowHP;
    float showHPCount;

    Vector3 midPos = new Vector3(0f, -1.6f, 0f);
    Vector3 rightPos = new Vector3(0.365f, -1.6f, 0f);
    Vector3 leftPos = new Vector3(-0.365f, -1.6f, 0f);

    public SkeletonAnimation foodBuff;
    public SkeletonAnimation poisonBuff;
    TrackEntry foodTrack;
    TrackEntry poisonTrack;

    bool isFoodBuff;
    bool isPoisonBuff;

    public bool needls;
    /// <summary>
    /// Landing counter for the boss-4 drain. It starts at 1, so with maxbosscount 2 the first drain
    /// happens on the second landing.
    /// </summary>
    int boss4count = 1;
    int maxbosscount = 2;

    // Use this for initialization
    void Start () {

        GameValues gV = SceneController.Instance.GetComponent<GameValues>();

        cardManager = CardManager.Instance;

        // Game mode 2 lowers the boss-4 interval to 1.
        if (cardManager.gameMode == 2) {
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

        heroAnim = GetComponent<SkeletonAnimation>();

        TrackEntry startCard = heroAnim.AnimationState.SetAnimation(0, "card_start2", false);
        startCard.TimeScale = 1.5f;

        TrackEntry idleHero = heroAnim.AnimationState.SetAnimation(9, "idle1", true);
        // The idle loop starts at a random point within frames 0 to 50.
        idleHero.TrackTime = Random.Range(0f, 50f) / 30.0f;

        // Tracks 10 to 12 are frozen and posed to select the axe, body and bracer looks: setting 2
        // gives frame 2, and any other value gives frame 0.
        TrackEntry weapon = heroAnim.AnimationState.SetAnimation(10, "idle_axe", false);
        weapon.TimeScale = 0.0f;

        if (gV.hero4CurAxe == 1) {
            weapon.TrackTime = 0.0f;
        } else if (gV.hero4CurAxe == 2) {
            weapon.TrackTime = 2.0f / 30.0f;
        }

        TrackEntry body = heroAnim.AnimationState.SetAnimation(11, "idle_body", false);
        body.TimeScale = 0.0f;

        if (gV.hero4CurBody == 1) {
            body.TrackTime = 0.0f;
        } else if (gV.hero4CurBody == 2) {
            body.TrackTime = 2.0f / 30.0f;
        }

        TrackEntry head = heroAnim.AnimationState.SetAnimation(12, "idle_bracer", false);
        head.TimeScale = 0.0f;

        if (gV.hero4CurBracer == 1) {
            head.TrackTime = 0.0f;
        } else if (gV.hero4CurBracer == 2) {
            head.TrackTime = 2.0f / 30.0f;
        }

        // Only the HP digit (3) and HP bar (5) tracks are created. setHP relies on track 3
        // existing and returns early without it.
        TrackEntry numbs = heroAnim.AnimationState.SetAnimation(3, "numbers", false);
        numbs.TimeScale = 0.0f;

        TrackEntry hpBarr = heroAnim.AnimationState.SetAnimation(5, "hpBar", false);
        hpBarr.TimeScale = 0.0f;
        // Bar frame is the HP percentage: for example 3 of 12 HP gives 25 frames, which is 25/30
        // s.
        hpBarr.TrackTime = value / (float)maxHP * 100f / 30f;

        setHP(value, false);

        heroAnim.AnimationState.Event += HandleEvent;
        heroAnim.AnimationState.Complete += delegate (
            TrackEntry _track){

            // When the lightning flag is set and track 2 completes, the slot is freed, a dissolver
            // is spawned with this slot and the next card type, and the hero is destroyed.
            if (isLightning && _track.TrackIndex == 2) {
                
                isLightning = false;
                cardManager.slotsState[curx, cury] = false;

                GameObject dissI = Instantiate(dissolver, transform.position, new Quaternion(0f, 0f, 0f, 1f));
                DestroyCard dc = dissI.GetComponent<DestroyCard>();
                dc.targetX = curx;
                dc.targetY = cury;
                dc.targetType = cardManager.GetNextCardType();

                Destroy(this.gameObject);
            }

            // Starts card_open when card_start2 finishes on track 0, provided the landing event
            // has already fired.
            if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0) {
                needSwitch2 = false;
                TrackEntry openCard = heroAnim.AnimationState.SetAnimation(2, "card_open", false);
                openCard.TimeScale = 1.5f;
            }
        };

    }

    /// <summary>
    /// Shows the food icon with its fill frozen at 0 s. If poison is also shown, the two icons are
    /// laid out side by side.
    /// </summary>
    public void ActivateFoodBuff() {

        foodBuff.gameObject.SetActive(true);
        isFoodBuff = true;

        foodTrack = foodBuff.AnimationState.SetAnimation(1, "food_fill", false);
        foodTrack.TimeScale = 0f;
        foodTrack.TrackTime = 0f;

        if (isPoisonBuff) {
            foodBuff.gameObject.transform.localPosition = leftPos;
            poisonBuff.gameObject.transform.localPosition = rightPos;
        } else {
            foodBuff.gameObject.transform.localPosition = midPos;
        }
    }

    /// <summary>
    /// Poison counterpart of ActivateFoodBuff. Its frame is moved by Update as poisonCount falls.
    /// </summary>
    public void ActivatePoisonBuff() {

        poisonBuff.gameObject.SetActive(true);
        isPoisonBuff = true;
        poisonTrack = poisonBuff.AnimationState.SetAnimation(1, "poison_fill", false);
        poisonTrack.TimeScale = 0f;
        poisonTrack.TrackTime = 0f;

        if (isFoodBuff) {
            foodBuff.gameObject.transform.localPosition = leftPos;
            poisonBuff.gameObject.transform.localPosition = rightPos;
        } else {
            poisonBuff.gameObject.transform.localPosition = midPos;
        }
    }

    void HandleEvent(TrackEntry _track, Spine.Event _event) {

        // Only the first "startevent" spawns landFX and allows card_open.
        if (_event.Data.Name == "startevent" && needSwitch1)
        {
            needSwitch1 = false;

            Instantiate(landFX, transform.position, new Quaternion(0f, 0f, 0f, 1f));
        }
    }

    public override void setHP(int _value, bool _dmg = true, bool _armor = true) {

        int subValue = this.value - _value;

        // Armor is cleared before the check, so for this card the armor branch below is skipped
        // and every change goes straight to HP.
        this.armor = 0;

        if (this.armor > 0 && _dmg && _armor) {

            int newArmor = this.armor - subValue;

            setArmor(newArmor);

            if (newArmor < 0) {

                this.setHP(this.value + newArmor, true, true);
            }

            return;
        }

        // One-shot label flags set by Update. Heal ticks pass false and poison ticks pass true,
        // each showing the size of the change.
        if (showNumbs)
        {
            showNumbs = false;

            cardManager.ShowLabels(Mathf.Abs(subValue), false, curx, cury);


        }

        if (showPoisonNumbs) {
            showPoisonNumbs = false;
            cardManager.ShowLabels(Mathf.Abs(subValue), true, curx, cury);
        }

        TrackEntry entry = heroAnim.AnimationState.GetCurrent(3);

        // Before Start has built the digit track, the call only consumes the label flags.
        if (entry == null) {
            return;
        }

        // 0 HP stops play and allows the game to end. Values above maxHP are clamped.
        if (_value <= 0) {
            _value = 0;
            cardManager.canPlay = false;
            cardManager.canEndGame = true;
        } else if (_value > maxHP) {
            _value = maxHP;
        }

        // The digit track is posed at frame value + 0.6. For example, 4 HP gives 4.6/30 s.
        entry.TrackTime = (_value + 0.6f) / 30f;
        this.value = _value;

        TrackEntry hpBarr = heroAnim.AnimationState.GetCurrent(5);
        hpBarr.TrackTime = value / (float)maxHP * 100f / 30f;
    }

    public override void setArmor(int _value) {

    }

    public override void ReceiveLightning(int _value) {
        
    }
	
	// Update is called once per frame
	void Update () {

        if (cardManager.isPaused) {
            return;
        }

        if (canShowHP)
        {
            // A tap that raycasts onto any "Player"-tagged collider empties the bar display and
            // shows maxHP on the digits for one second.
            if (MyInputManager.Instance.tap)
            {

                Vector3 mousePos_f = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
                Vector2 mousePos_2D = new Vector2(mousePos_f.x, mousePos_f.y);
                RaycastHit2D hitInfo = Physics2D.Raycast(mousePos_2D, Camera.main.transform.forward);
                if (hitInfo.collider != null)
                {
                    if (hitInfo.transform.tag == "Player")
                    {

                        TrackEntry hpBarr = heroAnim.AnimationState.GetCurrent(5);
                        hpBarr.TrackTime = 0f;

                        TrackEntry numbs = heroAnim.AnimationState.GetCurrent(3);
                        numbs.TrackTime = (maxHP + 0.6f) / 30f;

                        canShowHP = false;
                        backShowHP = true;
                    }
                }
            }
        }
        else if (backShowHP)
        {
            // Once the one-second countdown ends, the bar and digits are redrawn from the current
            // value.
            if (showHPCount <= 0f)
            {
                showHPCount = 1f;
                backShowHP = false;
                canShowHP = true;

                TrackEntry hpBarr = heroAnim.AnimationState.GetCurrent(5);
                hpBarr.TrackTime = value / (float)maxHP * 100f / 30f;

                setHP(value, false);
                setArmor(armor);

            }
            else {
                showHPCount -= Time.deltaTime;
            }
        }

        // Glides toward targetPos only while the slot is free (lerp factor 8 × deltaTime) and
        // snaps when within 0.01 units.
        if (needMove && !cardManager.slotsState[curx, cury]) {
            this.transform.position = Vector3.Lerp(this.transform.position, targetPos, 8.0f * Time.deltaTime);

            if (Vector3.Distance(this.transform.position, targetPos) < 0.01) {

                cardManager.needCheckEggs = true;
                
                if (cardManager.armageddonMode) {
                    cardManager.needArmCheck = true;
                }
                
                cardManager.CheckZombies();

                // Lightning and meteor share one 5% roll each, and only the first to fire counts.
                // Fire rolls 5% only if neither fired.
                bool zonid = false;

                if (cardManager.canLightning) {
                    int r = Random.Range(0, 100);
                    if (r < 5) {
                        zonid = true;
                        cardManager.AddRandomLight();
                    }
                }

                if (cardManager.canArtMeteor && !zonid) {
                    int r = Random.Range(0, 100);
                    if (r < 5) {
                        zonid = true;
                        cardManager.AddMeteor();
                    }
                }

                if (cardManager.canArtFire && !zonid) {
                    int r = Random.Range(0, 100);
                    if (r < 5) {
                        cardManager.AddPartFire();
                    }
                }

                if (cardManager.isBossAlive) {

                    // At each boss-4 interval, for each boss-4 card found, the hero loses 1 HP
                    // (floored at 1, skipped under poisonProtection) and the boss gains 1. Finding
                    // a boss resets boss4count to 0, so with limit 2 the next drains come every
                    // third landing.
                    if (cardManager.bossType == 4 && value > 0) {

                        if (boss4count >= maxbosscount) {

                            for (int i = 0; i < cardManager.maxi; i++) {
                                for (int j = 0; j < cardManager.maxj; j++) {
                                    if (cardManager.cards[i, j] != null) {
                                        BaseCard bc = cardManager.cards[i, j].GetComponent<BaseCard>();
                                        if (bc.type == CardManager.BOSS4_ID) {
                                            boss4count = 0;
                                            if (!cardManager.poisonProtection) {
                                                cardManager.ShowLabels(1, true, curx, cury);
                                                int r = value - 1;
                                                if (r <= 1) {
                                                    r = 1;
                                                }
                                                setHP(r, true, false);
                                            }
                                            bc.setHP(bc.value + 1, false, false);
                                            cardManager.ShowLabels(1, false, bc.curx, bc.cury);
                                        }
                                    }
                                }
                            }

                        } else {
                            boss4count++;
                        }
                    } else if (cardManager.bossType == 6) {
                        cardManager.DecreaseGold();
                    }

                }

                // Marks the slot occupied and ends the move, so this block runs once per landing.
                cardManager.slotsState[curx, cury] = true;

                needMove = false;
                transform.position = targetPos;

                // A dead hero skips food, poison and lifest.
                if (value <= 0) {
                    return;
                }

                // Food heals 1 HP per landing, or 2 with extraFood, clamped to maxHP in setHP, and
                // shows the heal label.
                if (cardManager.needHeal && cardManager.healCount > 0) {

                    showNumbs = true;

                    if (cardManager.extraFood) {
                        this.setHP(value + 2 , false);
                    } else {
                        this.setHP(value + 1, false);
                    }


                    cardManager.healCount--;

                    // The food icon frame tracks the remaining count: 2 moves it to 1.1 s, and 1
                    // moves it to about 2.33 s.
                    if (cardManager.healCount == 2) {
                        foodTrack.TrackTime = 1.1f;
                    } else if (cardManager.healCount == 1) {
                        foodTrack.TrackTime = 2.333333333333333f;
                    }

                    // When the count reaches 0, the food icon is hidden, the poison icon is
                    // re-centred if present, and extraFood is cleared.
                    if (cardManager.healCount <= 0) {
                        cardManager.healCount = 0;
                        cardManager.needHeal = false;
                        foodBuff.gameObject.SetActive(false);
                        isFoodBuff = false;
                        if (isPoisonBuff) {
                            poisonBuff.gameObject.transform.localPosition = midPos;
                        }

                        if (cardManager.extraFood) {
                            cardManager.extraFood = false;
                        }
                    }

                }

                if (cardManager.needPoison && cardManager.poisonCount > 0) {

                    // Poison removes poisonDamage HP with a floor of 1. The label is suppressed
                    // when the floor applies. For example, 2 HP with damage 3 becomes 1 HP with no
                    // label. Under poisonProtection, HP is unchanged but the count still ticks
                    // down.
                    if (!cardManager.poisonProtection) {
                        showPoisonNumbs = true;

                        int newValue = value - cardManager.poisonDamage;
                        if (newValue < 1) {
                            showPoisonNumbs = false;
                            newValue = 1;
                        }
                        this.setHP(newValue, true, false);
                    }

                    cardManager.poisonCount--;

                    if (cardManager.poisonCount == 2) {
                        poisonTrack.TrackTime = 1.1f;
                    } else if (cardManager.poisonCount == 1) {
                        poisonTrack.TrackTime = 2.333333333333333f;
                    }

                    // When poison runs out, its icon is hidden and the food icon, if present, is
                    // re-centred.
                    if (cardManager.poisonCount <= 0) {
                        cardManager.poisonCount = 0;
                        cardManager.needPoison = false;
                        poisonBuff.gameObject.SetActive(false);
                        isPoisonBuff = false;
                        if (isFoodBuff) {
                            foodBuff.gameObject.transform.localPosition = midPos;
                        }

                    }
                }

                if (value <= 0) {
                    return;
                }


                // One-shot lifest bonus: adds lifestCount when the hero is alive and below maxHP.
                // setHP clamps the value, and the label shows the full bonus.
                if (needls) {
                    needls = false;
                    if (value > 0 && value < maxHP && cardManager.lifestCount > 0) {
                        this.setHP(value + cardManager.lifestCount);
                        cardManager.ShowLabelsInst(cardManager.lifestCount, false, curx, cury);
                    }
                }
            }
        }
    }
}
