/*
 * Controls a hero card that can switch between a human and a wolf form and shows its HP and armor
 * through paused Spine tracks, where the TrackTime chooses which frame, and so which number or
 * fill level, is visible. Start sets up all tracks and hooks Complete and Event handlers. Flags
 * set in ChangeToWolf, ChangeToHuman and HandleEvent then decide which animation follows when a
 * track finishes. setHP sends damage through armor first, clamps the result and turns a wolf back
 * into a human at zero HP. Update shows the maximum values for one second after a tap. Once the
 * card slides into its slot, Update runs the per-move effects kept on CardManager: howl countdown,
 * random hazards, boss effects, food, poison and lifesteal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

/// <summary>
/// Track map: 0 card transitions, 1 idle loop, 2 card_open, 3 and 4 HP and armor digits, 5 and 6 HP
/// and armor bars, 10 to 12 equipment; the setters look tracks up by these indices.
/// </summary>
public class Hero2Card : BaseCard {

    /// <summary>
    /// needSwitch1 is cleared by the first "startevent"; needSwitch2 then lets the next completion
    /// of track 0 start card_open on track 2, once only.
    /// </summary>
    bool needSwitch1;
    bool needSwitch2;

    bool isLightning = false; // true - если на героя ударила молния

    SkeletonAnimation heroAnim; // аниматор героя

    public GameObject landFX;
    public GameObject dissolver;

    bool showNumbs;
    bool showPoisonNumbs;
    CardManager cardManager;

    /// <summary>
    /// canShowHP and backShowHP toggle a tap-triggered display of max values; showHPCount is its
    /// remaining time in seconds.
    /// </summary>
    bool canShowHP;
    bool backShowHP = false;
    float showHPCount = 1f;

    /// <summary>
    /// true while the hero is in human form and can still turn into a wolf; false during wolf form.
    /// </summary>
    public bool switchWolf;
    bool humanToWolf = false;
    bool wolfToHuman = false;
    /// <summary>
    /// Buff icon positions: a single active buff sits at midPos, two active buffs go to leftPos
    /// (food) and rightPos (poison).
    /// </summary>
    Vector3 midPos = new Vector3(0, -1.6f, 0);
    Vector3 rightPos = new Vector3(0.365f, -1.6f, 0);
    Vector3 leftPos = new Vector3(-0.365f, -1.6f, 0);

    GameValues values;

    public SkeletonAnimation foodBuff;
    public SkeletonAnimation poisonBuff;

    TrackEntry foodTrack;
    TrackEntry poisonTrack;

    bool isFoodBuff=false;
    bool isPoisonBuff=false;
    /// <summary>
    /// Boss 4 drain spacing: with maxbosscount 2 and boss4count starting at 1, the first drain
    /// comes on the second arrival and then every third (0→1→2→drain).
    /// </summary>
    int maxbosscount=2;
    int boss4count=1;

    /// <summary>
    /// tempMaxHp holds the howl bonus so EndHaul can take it off maxHP again; haulCount counts the
    /// arrivals left.
    /// </summary>
    int tempMaxHp;
    int haulCount;
    bool isHaul;

    /// <summary>
    /// When set, the next arrival in a slot grants lifestCount HP once.
    /// </summary>
    public bool needls=false;
    // Use this for initialization
    void Start () {
        // Both singletons must exist before Start, because the track setup and setHP below read
        // values and cardManager.
        values = SceneController.Instance.GetComponent<GameValues>();
        cardManager = CardManager.Instance;
        if(cardManager.gameMode==2){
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
        showHPCount = 1f;

        switchWolf = true;
        humanToWolf = false;
        wolfToHuman = false;

        heroAnim = GetComponent<SkeletonAnimation>(); // скелет героя (спайн)

        // Completion of this track 0 animation, after startevent has fired, triggers card_open in
        // the Complete handler.
        heroAnim.AnimationState.SetAnimation(0,"card_start2",false).TimeScale = 1.5f; // анимация появления на поле

        // Starts the idle loop at a random frame between 0 and 50 at 30 fps.
        heroAnim.AnimationState.SetAnimation(1,"idle1",true).TrackTime = UnityEngine.Random.Range(0f,50f)/30f; // анимация покоя

        // Digit tracks are frozen (TimeScale 0); setHP and setArmor later set TrackTime to (n +
        // 0.6)/30 to show frame n.
        heroAnim.AnimationState.SetAnimation(3,"numbers",false).TimeScale = 0; // обнуляем анимации кол-ва hp
        heroAnim.AnimationState.SetAnimation(4,"numbers2",false).TimeScale = 0; // обнуляем анимации кол-ва брони

        TrackEntry clawsTrack = heroAnim.AnimationState.SetAnimation(10, "idle_claws", false); // устанавливаем анимацию брони перчаток
        clawsTrack.TimeScale = 0;
        // Level 1 shows frame 0 and level 2 shows frame 1.6; any other level keeps the track's
        // starting time.
        if(values.hero2CurClaws==1){
            clawsTrack.TrackTime = 0f;
        }else if(values.hero2CurClaws==2){
            clawsTrack.TrackTime = 1.6f/30f;
        }
        TrackEntry beltTrack = heroAnim.AnimationState.SetAnimation(11, "idle_belt", false); // устанавливаем анимацию брони ремня
        beltTrack.TimeScale = 0;
        if(values.hero2CurBelt==1){
            beltTrack.TrackTime = 0f;
        }else if(values.hero2CurBelt==2){
           beltTrack.TrackTime = 1.6f/30f;
        }
        TrackEntry capeTrack = heroAnim.AnimationState.SetAnimation(12, "idle_cape", false); //устанавливаем анимацию брони плаща
        capeTrack.TimeScale = 0;
        if(values.hero2CurCape==1){
            capeTrack.TrackTime = 0f;
        }else if(values.hero2CurCape==2){
            capeTrack.TrackTime = 1.6f/30f;
        }

        TrackEntry hpTrack = heroAnim.AnimationState.SetAnimation(5, "hpBar", false); // обновление иконы сердца
        hpTrack.TimeScale = 0;
        // Bar frame equals the percent filled, e.g. value 15 of maxHP 20 gives 75 → TrackTime
        // 75/30.
        hpTrack.TrackTime = value * 100f/maxHP/30f;
        TrackEntry arTrack = heroAnim.AnimationState.SetAnimation(6, "arBar", false); // обновление иконы брони
        arTrack.TimeScale = 0;
        arTrack.TrackTime = armor * 100f/maxArmor/30f;

        // Track 3 must already exist here, because setHP returns early without touching anything
        // when it is missing; _dmg false skips armor absorption.
        setHP(value, false);
        setArmor(armor);

        /*
         отслеживаем анимации героя
        если он был поражен молнией то после проигрывания анимации - уничтожить.
        после начальной анимации включить анимацию проявления формы
        после смены формы включить анимацию новой формы
       */
        heroAnim.AnimationState.Event += HandleEvent;
        // Called for every track that finishes; each branch checks its flag and the track index,
        // so only the intended transition reacts.
        heroAnim.AnimationState.Complete += delegate(TrackEntry _track){
            if(isLightning){
                if(_track.TrackIndex==2){ // если проигралась анимация проявления формы и нас поразила молния - то уничтожить героя
                    isLightning = false;
                    // The slot is freed before the dissolver is spawned, and the dissolver then
                    // places the next card type at the same coordinates.
                    cardManager.slotsState[curx,cury] = false; // освобождаем позицию
                    // спавним dissolver на месте героя
                    GameObject rip = Instantiate(dissolver, transform.position, new Quaternion(0.0f,0.0f,0.0f,1));
                    DestroyCard d = rip.GetComponent<DestroyCard>(); // получили класс dissolver-а
                    d.targetX = curx; // задали ему положение, в которое нужно заспавнить тип
                    d.targetY = cury;
                    d.targetType = cardManager.GetNextCardType();
                    Destroy(gameObject); // уничтожаем кота
                }
            }

            // Only after the landing event (needSwitch1 false) and only once (needSwitch2).
            if(needSwitch2 && !needSwitch1){
                if(_track.TrackIndex==0){
                    needSwitch2 = false;
                    heroAnim.AnimationState.SetAnimation(2,"card_open",false).TimeScale = 1.5f;
                }
            }
            // After card_close2 ends, the wolf opening and the wolf idle loop replace the human
            // ones; equipment tracks stay empty in wolf form.
            if(humanToWolf){
                if(_track.TrackIndex==0){
                    humanToWolf = false;
                    heroAnim.AnimationState.SetAnimation(0,"card_open2",false).TimeScale = 1.5f;
                    heroAnim.AnimationState.SetAnimation(1,"idle2",true);
                }
            }
            // ChangeToWolf cleared tracks 10–12, so the human form rebuilds them from the current
            // equipment levels in GameValues.
            if(wolfToHuman){
                if(_track.TrackIndex==0){
                    wolfToHuman = false;
                    heroAnim.AnimationState.SetAnimation(0,"card_open",false).TimeScale = 1.5f;
                    heroAnim.AnimationState.SetAnimation(1,"idle1",true);
                    clawsTrack = heroAnim.AnimationState.SetAnimation(10, "idle_claws", false); // устанавливаем анимацию брони перчаток
                    clawsTrack.TimeScale = 0;
                    if(values.hero2CurClaws==1){
                        clawsTrack.TrackTime = 0f;
                    }else if(values.hero2CurClaws==2){
                        clawsTrack.TrackTime = 1.6f/30f;
                    }
                    beltTrack = heroAnim.AnimationState.SetAnimation(11, "idle_belt", false); // устанавливаем анимацию брони ремня
                    beltTrack.TimeScale = 0;
                    if(values.hero2CurBelt==1){
                        beltTrack.TrackTime = 0f;
                    }else if(values.hero2CurBelt==2){
                       beltTrack.TrackTime = 1.6f/30f;
                    }
                    capeTrack = heroAnim.AnimationState.SetAnimation(12, "idle_cape", false); //устанавливаем анимацию брони плаща
                    capeTrack.TimeScale = 0;
                    if(values.hero2CurCape==1){
                        capeTrack.TrackTime = 0f;
                    }else if(values.hero2CurCape==2){
                        capeTrack.TrackTime = 1.6f/30f;
                    }
                }
            }
        };
    }

    /// <summary>
    /// Howl works only in human form and only when no howl is active. Bonus = 40% of maxHP
    /// (truncated) + l_howlBonus, added to both max and current HP. Example: maxHP 20, bonus 3 → 8
    /// + 3 = 11, maxHP 31. It lasts 5 arrivals, counted in Update.
    /// </summary>
    public void Haul(){
        if(!isHaul && switchWolf){
            int temphp = (int)(maxHP*0.4f);
            tempMaxHp = cardManager.l_howlBonus;
            tempMaxHp += temphp;
            maxHP += tempMaxHp ;
            // _dmg false, so armor is left out and the gain goes straight to HP.
            setHP(value + tempMaxHp,false,false);
            haulCount=5;
            isHaul=true;
        }
    }

    /// <summary>
    /// Re-applying the same value lets setHP clamp it to the reduced maximum while in human form.
    /// </summary>
    void EndHaul(){
        isHaul=false;
        maxHP -= tempMaxHp;
        setHP(value,false,false);
    }
     /// <summary>
     /// The food icon starts at frame 0 and is advanced per heal in Update; when poison is also
     /// shown, the icons split left and right.
     /// </summary>
     public void ActivateFoodBuff(){
        foodBuff.gameObject.SetActive(true);
        isFoodBuff = true;
        foodTrack = foodBuff.AnimationState.SetAnimation(1,"food_fill",false);
        foodTrack.TimeScale = 0;
        foodTrack.TrackTime = 0;
        if(isPoisonBuff){
            foodBuff.gameObject.transform.localPosition = leftPos;
            poisonBuff.gameObject.transform.localPosition = rightPos;
        }else{
            foodBuff.gameObject.transform.localPosition = midPos;
        }
    }

    /// <summary>
    /// Mirrors ActivateFoodBuff for the poison icon.
    /// </summary>
    public void ActivatePoisonBuff(){
        poisonBuff.gameObject.SetActive(true);
        isPoisonBuff = true;
        poisonTrack = poisonBuff.AnimationState.SetAnimation(1,"poison_fill",false);
        poisonTrack.TimeScale = 0;
        poisonTrack.TrackTime = 0;
        if(isFoodBuff){
            foodBuff.gameObject.transform.localPosition = leftPos;
            poisonBuff.gameObject.transform.localPosition = rightPos;
        }else{
            poisonBuff.gameObject.transform.localPosition = midPos;
        }
    }

    /// <summary>
    /// Blocks skills, clears the human tracks (equipment included) and plays card_close2; the
    /// Complete handler then opens the wolf form.
    /// </summary>
    public void ChangeToWolf(){
        if(switchWolf){
            cardManager.BlockSkills();
            switchWolf = false;
            humanToWolf = true;
            heroAnim.AnimationState.ClearTrack(0);
            heroAnim.AnimationState.ClearTrack(1);
            heroAnim.AnimationState.ClearTrack(2);
            heroAnim.AnimationState.ClearTrack(10);
            heroAnim.AnimationState.ClearTrack(11);
            heroAnim.AnimationState.ClearTrack(12);
            heroAnim.AnimationState.SetAnimation(0,"card_close2",false).TimeScale = 1.5f;

            // Belt level 2 adds 10 max HP for the wolf; ChangeToHuman takes it back.
            if(values.hero2CurBelt==2){
                //если надет плохой ремень - нам дается бонус хп
                maxHP+=10;
            }
            // HP is refilled, then armor is turned into extra HP. switchWolf is already false, so
            // setHP does not clamp: maxHP 20 with armor 5 gives 25 HP.
            value = maxHP;
            setHP(value+armor, false);
            armor = 0;
            setArmor(armor);
        }
    }

    /// <summary>
    /// Reached from setHP and Update when wolf HP drops to zero; the Complete handler finishes the
    /// visual switch and restores equipment.
    /// </summary>
    void ChangeToHuman(){
        if(!switchWolf){
            cardManager.UnblockSkills();
            switchWolf = true;
            wolfToHuman = true;
            heroAnim.AnimationState.ClearTrack(0);
            heroAnim.AnimationState.ClearTrack(1);
            heroAnim.AnimationState.ClearTrack(2);
            heroAnim.AnimationState.SetAnimation(0,"card_close3",false).TimeScale = 1.5f;

            if(values.hero2CurBelt==2){
                maxHP-=10;
            }
        }
    }

    /// <summary>
    /// Reacts only to "startevent": its first occurrence spawns landFX and clears needSwitch1,
    /// which enables the card_open step.
    /// </summary>
    void HandleEvent(TrackEntry _track, Spine.Event _event) {
        if (_event.Data.Name=="startevent"){
             if(needSwitch1){
                needSwitch1 = false;
                // спавним пыль на месте героя
                GameObject dust = Instantiate(landFX, transform.position, new Quaternion(0.0f,0.0f,0.0f,1));
            }
        }
    }

    /// <summary>
    /// d is the HP loss (old minus new). With armor and both flags set, the loss goes to armor
    /// first and only the overflow reaches HP through a recursive call, which then takes the else
    /// branch because armor is 0. Example: value 10, armor 3, setHP(5) → d 5, armor 0, setHP(8).
    /// </summary>
    public override void setHP(int _value, bool _dmg= true,  bool _armor= true){
        int d = value-_value;
        if(armor>0 && _dmg && _armor){
           int tempArmor = armor - d;
           setArmor(tempArmor);
           if(tempArmor<0){
               setHP(value + tempArmor, true, true);
           }
        }else{
            // Each flag shows one label of |d| and is cleared, so it affects only the next HP
            // change.
            if(showNumbs){
                showNumbs=false;
                cardManager.ShowLabels(Mathf.Abs(d),false,curx,cury);
            }
            if(showPoisonNumbs){
                showPoisonNumbs=false;
                cardManager.ShowLabels(Mathf.Abs(d),true,curx,cury);
            }
            TrackEntry hpTrack = heroAnim.AnimationState.GetCurrent(3);
            // Before Start has set up track 3, the call changes nothing, not even value.
            if(hpTrack==null) return;

            // At zero a human stays at 0 and the game is allowed to end; a wolf turns back into a
            // human and is refilled to maxHP, after the belt bonus has been removed.
            if(_value<=0){
                if(switchWolf){
                    _value = 0;
                    cardManager.canPlay = false;
                    cardManager.canEndGame = true;
                }else{
                    ChangeToHuman();
                    _value = maxHP;
                }
            }else if(_value > maxHP){
                if(switchWolf){
                    _value = maxHP;
                }
            }

            hpTrack.TrackTime = (_value + 0.6f)/30f;
            value = _value;

            TrackEntry _track = heroAnim.AnimationState.GetCurrent(5);
            
            _track.TrackTime =  value * 100f/maxHP/30f;
        }
    }
    /// <summary>
    /// Clamps armor to 0..maxArmor and updates the digit track 4 and the bar track 6; it returns
    /// early if track 4 is not set up yet.
    /// </summary>
    public override void setArmor(int _value){
        int d = armor-_value;
        if(d > armor){
            d = armor;
        };

        TrackEntry arTrack = heroAnim.AnimationState.GetCurrent(4);
        if(arTrack==null) return;

        if(_value<=0){
            _value = 0;
        }else if(_value > maxArmor){
            _value = maxArmor;
        }

        arTrack.TrackTime = (_value + 0.6f) / 30f;
        armor = _value;

        TrackEntry _track = heroAnim.AnimationState.GetCurrent(6);
        _track.TrackTime =  armor * 100f/maxArmor/30f;
    }
    /// <summary>
    /// Empty body: a lightning hit changes nothing on this card.
    /// </summary>
    public override void ReceiveLightning(int _value){
    }

    void Update () {
        if(cardManager.isPaused){
            return;
        }
        // Any tap on a collider tagged Player empties both bars and shows maxHP and maxArmor as
        // digits for one second.
        if(canShowHP){
            if(MyInputManager.Instance.tap){
                Vector3 newPos = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
                Vector2 worldPoint = new Vector2(newPos.x, newPos.y);
                RaycastHit2D hit = Physics2D.Raycast(worldPoint, Camera.main.transform.forward);
                if (hit.collider != null) {
                    if(hit.transform.tag=="Player"){
                        TrackEntry _track = heroAnim.AnimationState.GetCurrent(5);
                        _track.TrackTime = 0;
                        TrackEntry _track2 = heroAnim.AnimationState.GetCurrent(6);
                        _track2.TrackTime = 0;
                        TrackEntry hpTrack = heroAnim.AnimationState.GetCurrent(3);
                        hpTrack.TrackTime = (maxHP + 0.6f)/30f;
                        TrackEntry arTrack = heroAnim.AnimationState.GetCurrent(4);
                        arTrack.TrackTime = (maxArmor + 0.6f)/30f;
                        canShowHP = false;
                        backShowHP = true;
                    }
                }
            }
        }else if(backShowHP){
            // When the second has passed, the bars and digits are rebuilt from the current value
            // and armor.
            if(showHPCount<=0){
                showHPCount = 1f;
                backShowHP = false;
                canShowHP = true;
                TrackEntry _track = heroAnim.AnimationState.GetCurrent(5);
                
                _track.TrackTime =  value * 100f/maxHP/30f;
                TrackEntry _track2 = heroAnim.AnimationState.GetCurrent(6);
                _track2.TrackTime =  armor * 100f/maxArmor/30f;
                
                setHP(value, false);
                setArmor(armor);
            }else{
                showHPCount -= Time.deltaTime;
            }
        }
        // Movement runs while the target slot is still marked empty; Lerp with 8·deltaTime closes
        // a fixed share of the gap each frame, and the card snaps once it is within 0.01.
        if(needMove && !cardManager.slotsState[curx,cury]){
            transform.position = Vector3.Lerp(transform.position, targetPos, 8f*Time.deltaTime); // плавно двигаемся в нужную точку
            if(Vector3.Distance(transform.position, targetPos)<0.01){
                // Each arrival counts down the howl; the fifth ends it.
                if(isHaul){
                    haulCount--;
                    if(haulCount<=0){
                        EndHaul();
                    }
                }
                cardManager.needCheckEggs=true;

                if(cardManager.armageddonMode){
                    cardManager.needArmCheck = true;
                }
                cardManager.CheckZombies();
                // Each roll is 5%: lightning first, meteor only if no lightning, fire only if
                // neither; the fire branch does not set the flag.
                bool isNextLightning = false;
                if(cardManager.canLightning){
                    int rndChance = UnityEngine.Random.Range(0,100);
                    if(rndChance<5){
                        isNextLightning = true;
                        cardManager.AddRandomLight();
                    }
                }
                if(cardManager.canArtMeteor && !isNextLightning){
                    int rnd = UnityEngine.Random.Range(0,100);
                    if(rnd<5){
                        isNextLightning = true;
                        cardManager.AddMeteor();
                    }
                }
                if(cardManager.canArtFire && !isNextLightning){
                    int rnd = UnityEngine.Random.Range(0,100);
                    if(rnd<5){
                        cardManager.AddPartFire();
                    }
                }
                if(cardManager.isBossAlive){
                    // Every BOSS4 card on the board moves 1 HP from hero to itself. The hero's
                    // loss skips armor and leaves at least 1 HP, and poisonProtection cancels it.
                    if(cardManager.bossType==4 && value > 0){// за каждую карту типа 39 герой теряет 1 hp, а карта получает +1
                        if(boss4count>=maxbosscount){
                            for(int x=0; x < cardManager.maxi; x++){
                                for(int y=0; y < cardManager.maxj; y++){
                                    if(cardManager.cards[x,y]!=null){
                                        BaseCard _a = cardManager.cards[x,y].GetComponent<BaseCard>();
                                        if(_a.type==CardManager.BOSS4_ID){
                                            boss4count=0;
                                            if(!cardManager.poisonProtection){
                                                cardManager.ShowLabels(1,true, curx, cury);
                                                int eff3dmg = value-1;
                                                if(eff3dmg<=1){
                                                    eff3dmg=1;
                                                }
                                                setHP(eff3dmg,true, false);
                                            }
                                            _a.setHP(_a.value + 1,false);
                                            cardManager.ShowLabels(1,false, _a.curx, _a.cury);
                                        }
                                    }
                                }
                            }
                        }else{
                            boss4count++;
                        }
                    }else if(cardManager.bossType==6){ // хк каждый ход снимает 2 золота игроку.
                        cardManager.DecreaseGold();
                    }
                }
                // Marking the slot occupied makes the movement condition false, so this block runs
                // once per arrival.
                cardManager.slotsState[curx,cury] = true; // на этом месте-слоте теперь есть карта.
                needMove=false; // мы на месте
                transform.position = targetPos;
                // A human at 0 HP returns here and skips heal, poison and lifesteal.
                if(value<=0){ // если здоровье кошки <= 0
                    if(switchWolf){
                        return;
                    }else{
                        ChangeToHuman();
                        value = maxHP;
                        setHP(value,false);
                    }
                }
                // Heals 2 per arrival, or 3 with extraFood. The icon frame is 100 minus the
                // remaining percent: foodBuffDuration 5 with 3 heals left → 60 → frame 40.
                if(cardManager.needHeal){
                    if(cardManager.healCount>0){
                        showNumbs=true;
                        if(cardManager.extraFood){
                            setHP(value + 3,false);
                        }else{
                            setHP(value + 2,false);
                        }
                        cardManager.healCount--;
                        float trackPos = cardManager.healCount*1f/cardManager.foodBuffDuration*100f;
                        foodTrack.TrackTime = (100f - trackPos)/30f; 
                        // When the last heal is used, the food icon is hidden, poison is recentred
                        // and extraFood is cleared.
                        if(cardManager.healCount<=0){
                            cardManager.healCount=0;
                            cardManager.needHeal = false;
                            foodBuff.gameObject.SetActive(false);
                            isFoodBuff=false;
                            if(isPoisonBuff){
                                poisonBuff.gameObject.transform.localPosition = midPos;
                            }
                            if(cardManager.extraFood){
                                cardManager.extraFood = false;
                            }
                        }
                    }
                }
                // Poison skips armor and never drops HP below 1, and no label is shown when the
                // floor applies. The counter goes down even under poisonProtection, and the icon
                // is set to frames 33 and 70 at 2 and 1 remaining.
                if(cardManager.needPoison){
                    if(cardManager.poisonCount>0){
                        if(!cardManager.poisonProtection){
                            showPoisonNumbs=true;
                            int minus = value - cardManager.poisonDamage;
                            if(minus<1){
                                showPoisonNumbs=false;
                                minus = 1;
                            }
                            setHP(minus, true, false);
                        }
                        cardManager.poisonCount--;
                        if(cardManager.poisonCount==2){
                                poisonTrack.TrackTime = 33f/30f;
                        }else if(cardManager.poisonCount==1){
                                poisonTrack.TrackTime = 70f/30f;
                        }
                        if(cardManager.poisonCount<=0){
                            cardManager.poisonCount = 0;
                            cardManager.needPoison = false;
                            poisonBuff.gameObject.SetActive(false);
                            isPoisonBuff=false;
                            if(isFoodBuff){
                                foodBuff.gameObject.transform.localPosition = midPos;
                            }
                        }
                    }
                }
                // Repeats the zero-HP handling after the heal and poison steps.
                if(value<=0){ // если здоровье кошки <= о
                    if(switchWolf){
                        return;
                    }else{
                        ChangeToHuman();
                        value = maxHP;
                        setHP(value,false);
                    }
                }
                // needls is used up even when no HP is given; it heals only a living human below
                // maxHP, and setHP caps the result.
                if(needls){
                    needls = false;
                    if(value>0){
                        if(value<maxHP){
                            if(switchWolf){
                                if(cardManager.lifestCount>0){
                                    setHP(value + cardManager.lifestCount,false);
                                    cardManager.ShowLabelsInst(cardManager.lifestCount, false, curx, cury);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
