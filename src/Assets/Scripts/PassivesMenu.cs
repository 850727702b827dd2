/*
 * Shows and sells six passive upgrades, each with a level in GameValues that purchases raise from
 * 0 up to 10. Start builds one Spine track per visual element and freezes each with TimeScale 0,
 * so setting TrackTime later only picks a pose. SelectSkill then redraws icons, level markers,
 * price, buy-button state and the localized description for the chosen skill. Update routes taps
 * to SelectSkill or to BuyClick, which spends coins, raises the level, writes the derived bonus
 * back to GameValues and calls SelectSkill again. The coin prices are written in both SelectSkill
 * and BuyClick and must agree.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.UI;

public class PassivesMenu : MonoBehaviour {

    public GameObject back1;
    /// <summary>
    /// Guards the close button so that its branch runs at most once before the object is destroyed.
    /// </summary>
    private bool canClose = true;

    private SkeletonAnimation skanim;
    private GameValues values;
    /// <summary>
    /// Track entries are held so SelectSkill can move their frozen poses; the track numbers are
    /// fixed in Start.
    /// </summary>
    private TrackEntry buttonPrice;
    private TrackEntry buttonState;
    private TrackEntry curSelect;
    private TrackEntry icon1Track;
    private TrackEntry icon2Track;
    private TrackEntry icon3Track;
    private TrackEntry icon4Track;
    private TrackEntry icon5Track;
    private TrackEntry icon6Track;
    private TrackEntry icon1Curlvl;
    private TrackEntry icon2Curlvl;
    private TrackEntry icon3Curlvl;
    private TrackEntry icon4Curlvl;
    private TrackEntry icon5Curlvl;
    private TrackEntry icon6Curlvl;
    private TrackEntry labelTrack;

    /// <summary>
    /// Selected skill, 1 to 6; BuyClick reads it to decide which level to raise.
    /// </summary>
    private int curSkill = 1;

    /// <summary>
    /// Never assigned, so English uses the label track's start pose; btnMax_en below works the same
    /// way.
    /// </summary>
    private float labelFrame_en;
    private float labelFrame_ua=0.053333335f;
    private float labelFrame_ru=0.086666666f;
    private float labelFrame;

    /// <summary>
    /// Pose of the price track shown at level 10. Only ua and ru set a value here; every other
    /// language uses btnMax_en.
    /// </summary>
    private float btnMax_en;
    private float btnMax_ua=0.3866667f;
    private float btnMax_ru=0.3866667f;
    private float btnMaxFrame;

    public Text infoText;
    /// <summary>
    /// Description text for each skill in the current language, appended after the numeric value in
    /// infoText.
    /// </summary>
    private string s1Frame;
    private string s2Frame;
    private string s3Frame;
    private string s4Frame;
    private string s5Frame;
    private string s6Frame;

    /// <summary>
    /// Fills labelFrame, btnMaxFrame and the six descriptions from values.cur_lang; an unrecognised
    /// code leaves them all as they were. It must run before Start positions labelTrack and before
    /// any SelectSkill call, since both read these fields.
    /// </summary>
    void SetLang()
    {
        if (values.cur_lang == "en")
        {
            labelFrame = labelFrame_en;
            btnMaxFrame = btnMax_en;

            s1Frame = "more gold from monsters";
            s2Frame = "bonus exp";
            s3Frame = "hp on start";
            s4Frame = "faster skill cooldown";
            s5Frame = "more drop chance of artifacts";
            s6Frame = "chance to ressurect";
        }
        else if (values.cur_lang == "ua")
        {
            labelFrame = labelFrame_ua;
            btnMaxFrame = btnMax_ua;

            s1Frame = "більше золота з монстрів";
            s2Frame = "бонусного досвіду";
            s3Frame = "ОЗ на старті";
            s4Frame = "швидше відновлення навичок";
            s5Frame = "більше шансів знайти артефакт";
            s6Frame = "шанс воскреснути";

        }
        else if (values.cur_lang == "ru")
        {
            labelFrame = labelFrame_ru;
            btnMaxFrame = btnMax_ru;

            s1Frame = "больше золота с монстров";
            s2Frame = "бонусного опыта";
            s3Frame = "ОЗ на старте";
            s4Frame = "быстрее откат навыков";
            s5Frame = "больше шансов найти артефакт";
            s6Frame = "шанс воскреснуть";
        }
        else if (values.cur_lang == "pl")
        {
            labelFrame = 0.12f;
            btnMaxFrame = btnMax_en;

            s1Frame = "więcej złota od potworów";
            s2Frame = "bonusowego doświadczenia";
            s3Frame = "hp na początek";
            s4Frame = "szybszego odnowienia umiejętności";
            s5Frame = "więcej szansy na znalezienie artefaktów";
            s6Frame = "szansy na wskrzeszenie";
        }
        else if (values.cur_lang == "sp")
        {
            labelFrame = 0.15333334f;
            btnMaxFrame = btnMax_en;

            s1Frame = "más de oro de los monstruos";
            s2Frame = "de bonificación exp";
            s3Frame = "PV al inicio";
            s4Frame = "más rápidos tiempos de reutilización de habilidades";
            s5Frame = "más de probabilidad de conseguir artefactos";
            s6Frame = "de probabilidad de resucitar";
        }
        else if (values.cur_lang == "sb")
        {
            labelFrame = 0.18666667f;
            btnMaxFrame = btnMax_en;

            s1Frame = "за злато од чудовишта";
            s2Frame = "додатних искуствених поена";
            s3Frame = "животних поена на почетку";
            s4Frame = "за хлађење вештина";
            s5Frame = "на шансу да добијеш артифакт";
            s6Frame = "шансу за регенерацију";
        }
        else if (values.cur_lang == "fn")
        {
            labelFrame = 0.22f;
            btnMaxFrame = btnMax_en;
            s1Frame = "d'or en plus de la part des monstres";
            s2Frame = "de bonus d'expérience";
            s3Frame = "Points de Vie au départ";
            s4Frame = "de rapidité de rechargement des compétences";
            s5Frame = "de chance en plus de trouver des artefact";
            s6Frame = "de chance de ressuciter";
        }
        else if (values.cur_lang == "pt")
        {
            labelFrame = 0.25333333f;
            btnMaxFrame = btnMax_en;
            s1Frame = "mais outro de monstros";
            s2Frame = "bônus de experiência";
            s3Frame = "pontos de vida no início";
            s4Frame = "recarregamentos mais rápidos de habilidades";
            s5Frame = "mais chance de largar artefatos";
            s6Frame = "chance de ressucitar";
        }
        else if (values.cur_lang == "ro")
        {
            labelFrame = 0.2866667f;
            btnMaxFrame = btnMax_en;
            s1Frame = "mai mulți bani de la monștrii";
            s2Frame = "experiență bonus";
            s3Frame = "HP la start";
            s4Frame = "mai rapid cooldown la abilități";
            s5Frame = "șansă de a primi artefacte";
            s6Frame = "șansă de a reînvia";
        }
        else if (values.cur_lang == "it")
        {
            labelFrame = 0.32000002f;
            btnMaxFrame = btnMax_en;

            s1Frame = "Oro Bonus dai mostri";
            s2Frame = "Esperienza Bonus";
            s3Frame = "Hp all'inizio della partita";
            s4Frame = "di velocità Bonus dei tempi di ricarica delle Abilità";
            s5Frame = "probabilità Bonus di scovare Artefatti";
            s6Frame = "probabilità di Resuscitare";
        }
    }

    // Use this for initialization
    void Start () {
        // values must be fetched before SetLang and SelectSkill, both of which read it.
        values = SceneController.Instance.GetComponent<GameValues>();
        SetLang();
        // Init Anim
        skanim = GetComponent<SkeletonAnimation>();
        // Track layout: 1 is the price, 5 the selection marker, 6–11 the icon states, 12–17 the
        // level markers, 18 the buy-button state and 20 the label. Track 19 is left for the
        // one-shot button_click played by BuyClick. All of these must exist before SelectSkill
        // writes TrackTime on them.
        buttonPrice = skanim.AnimationState.SetAnimation(1, "button_price", false);
        buttonPrice.TimeScale = 0;
        curSelect = skanim.AnimationState.SetAnimation(5, "cur_select", false);
        curSelect.TimeScale = 0;
        icon1Track = skanim.AnimationState.SetAnimation(6, "icon1_state", false);
        icon2Track = skanim.AnimationState.SetAnimation(7, "icon2_state", false);
        icon3Track = skanim.AnimationState.SetAnimation(8, "icon3_state", false);
        icon4Track = skanim.AnimationState.SetAnimation(9, "icon4_state", false);
        icon5Track = skanim.AnimationState.SetAnimation(10, "icon5_state", false);
        icon6Track = skanim.AnimationState.SetAnimation(11, "icon6_state", false);
        icon1Track.TimeScale = 0;
        icon2Track.TimeScale = 0;
        icon3Track.TimeScale = 0;
        icon4Track.TimeScale = 0;
        icon5Track.TimeScale = 0;
        icon6Track.TimeScale = 0;

        icon1Curlvl = skanim.AnimationState.SetAnimation(12, "icon1_curlvl", false);
        icon1Curlvl.TimeScale = 0;
        icon2Curlvl = skanim.AnimationState.SetAnimation(13, "icon2_curlvl", false);
        icon2Curlvl.TimeScale = 0;
        icon3Curlvl = skanim.AnimationState.SetAnimation(14, "icon3_curlvl", false);
        icon3Curlvl.TimeScale = 0;
        icon4Curlvl = skanim.AnimationState.SetAnimation(15, "icon4_curlvl", false);
        icon4Curlvl.TimeScale = 0;
        icon5Curlvl = skanim.AnimationState.SetAnimation(16, "icon5_curlvl", false);
        icon5Curlvl.TimeScale = 0;
        icon6Curlvl = skanim.AnimationState.SetAnimation(17, "icon6_curlvl", false);
        icon6Curlvl.TimeScale = 0;
        buttonState = skanim.AnimationState.SetAnimation(18, "button_state", false);
        buttonState.TimeScale = 0;
        labelTrack = skanim.AnimationState.SetAnimation(20, "label_idle", false);
        labelTrack.TimeScale = 0;
        labelTrack.TrackTime = labelFrame;
        // Draws the initial selection for skill 1 once every track exists.
        SelectSkill(curSkill);
    }

    /// <summary>
    /// Redraws the whole panel for one skill. Every icon is first reset to the unselected pose and
    /// then the chosen one is raised, so only one icon shows as selected. The level markers for all
    /// six skills are refreshed each time, because a purchase may have changed any of them.
    /// </summary>
    void SelectSkill(int _skill)
    {
        icon1Track.TrackTime = 0.053333335f;
        icon2Track.TrackTime = 0.053333335f;
        icon3Track.TrackTime = 0.053333335f;
        icon4Track.TrackTime = 0.053333335f;
        icon5Track.TrackTime = 0.053333335f;
        icon6Track.TrackTime = 0.053333335f;


        // A level maps to a marker time as (level + 0.6) / 30; level 3 gives 3.6 / 30 = 0.12 s.
        icon1Curlvl.TrackTime = (values.pSkill1 + 0.6f) / 30f;
        icon2Curlvl.TrackTime = (values.pSkill2 + 0.6f) / 30f;
        icon3Curlvl.TrackTime = (values.pSkill3 + 0.6f) / 30f;
        icon4Curlvl.TrackTime = (values.pSkill4 + 0.6f) / 30f;
        icon5Curlvl.TrackTime = (values.pSkill5 + 0.6f) / 30f;
        icon6Curlvl.TrackTime = (values.pSkill6 + 0.6f) / 30f;
        // Track 4 is emptied on every refresh.
        skanim.AnimationState.ClearTrack(4);
        int curlvl;

        // The displayed value uses the same multipliers that BuyClick writes into GameValues.
        // Skills 1 and 2 show level × 5 %, skills 4 and 5 show level × 2 %, skill 3 shows +level
        // and skill 6 shows level %. At level 3, skill 1 reads "15% more gold from monsters" in
        // English, with the number coloured white by rich-text markup.
        if (_skill==1)
        {
            curlvl = values.pSkill1;
            int tsum = curlvl * 5;
            infoText.text= "<color=white>" + tsum.ToString() + "%</color> "+ s1Frame;

            icon1Track.TrackTime = 0.086666666f;
        }
        else if(_skill == 2)
        {
            curlvl = values.pSkill2;
            int tsum = curlvl * 5;
            infoText.text = "<color=white>" + tsum.ToString() + "%</color> "+ s2Frame;
            icon2Track.TrackTime = 0.086666666f;
        }
        else if (_skill == 3)
        {
            curlvl = values.pSkill3;
            int tsum = curlvl;
            infoText.text = "<color=white>+" + tsum.ToString() + "</color> "+ s3Frame;
            icon3Track.TrackTime = 0.086666666f;
        }
        else if (_skill == 4)
        {
            curlvl = values.pSkill4;
            int tsum = curlvl * 2;
            infoText.text = "<color=white>" + tsum.ToString() + "%</color> "+s4Frame;
            icon4Track.TrackTime = 0.086666666f;
        }
        else if (_skill == 5)
        {
            curlvl = values.pSkill5;
            int tsum = curlvl * 2;
            infoText.text = "<color=white>" + tsum.ToString() + "%</color> "+s5Frame;
            icon5Track.TrackTime = 0.086666666f;
        }
        else
        {
            // Any value other than 1 to 5 falls here and is treated as skill 6.
            curlvl = values.pSkill6;
            int tsum = curlvl;
            infoText.text = "<color=white>" + tsum.ToString() + "%</color> "+s6Frame;
            icon6Track.TrackTime = 0.086666666f;
        }

        // The button state starts at pose 0 and moves off it only when the coins are below the
        // price for the next level.
        buttonState.TrackTime = 0;
        // Each level selects a price pose and its cost: 0→1500, 1→4000, 2→10000, 3→15000, 4→20000,
        // 5→25000, 6→30000, 7→40000, 8→50000, 9→100000. For example, at level 2 with 8000 coins
        // the 10000 price pose shows and buttonState moves off 0.
        if (curlvl == 0)
        {
            buttonPrice.TrackTime = 0.053333335f;
            if(values.curCoins<1500)
            {
                buttonState.TrackTime = 0.053333335f;
            }
        }

        else if (curlvl ==1)
        {
            buttonPrice.TrackTime = 0.086666666f;
            if (values.curCoins < 4000)
            {
                buttonState.TrackTime = 0.053333335f;
            }
        }
        else if (curlvl ==2)
        {
            buttonPrice.TrackTime = 0.12f;
            if (values.curCoins < 10000)
            {
                buttonState.TrackTime = 0.053333335f;
            }
        }
        else if (curlvl ==3)
        {
            buttonPrice.TrackTime = 0.15333334f;
            if (values.curCoins < 15000)
            {
                buttonState.TrackTime = 0.053333335f;
            }
        }
        else if (curlvl ==4)
        {
            buttonPrice.TrackTime = 0.18666667f;
            if (values.curCoins < 20000)
            {
                buttonState.TrackTime = 0.053333335f;
            }
        }
        else if (curlvl ==5)
        {
            buttonPrice.TrackTime = 0.22f;
            if (values.curCoins < 25000)
            {
                buttonState.TrackTime = 0.053333335f;
            }
        }
        else if (curlvl ==6)
        {
            buttonPrice.TrackTime = 0.25333333f;
            if (values.curCoins < 30000)
            {
                buttonState.TrackTime = 0.053333335f;
            }
        }
        else if (curlvl ==7)
        {
            buttonPrice.TrackTime = 0.2866667f;
            if (values.curCoins < 40000)
            {
                buttonState.TrackTime = 0.053333335f;
            }
        }
        else if (curlvl ==8)
        {
            buttonPrice.TrackTime = 0.32000002f;
            if (values.curCoins < 50000)
            {
                buttonState.TrackTime = 0.053333335f;
            }
        } else if (curlvl == 9)
        {
            buttonPrice.TrackTime = 0.35333335f;
            if (values.curCoins < 100000)
            {
                buttonState.TrackTime = 0.053333335f;
            }
        }
        else if (curlvl == 10)
        {
            // Level 10 has no next price, so the price track shows btnMaxFrame for the language
            // and buttonState stays 0. A level outside 0–10 leaves the price pose from the
            // previous call.
            buttonPrice.TrackTime = btnMaxFrame;
        }

        // The selection marker time is (skill − 0.4) / 30, so skill 1 gives 0.02 s and skill 6
        // about 0.187 s.
        curSelect.TrackTime =(_skill-0.4f)/30;
    }

    /// <summary>
    /// Buys the next level of curSkill when the coins allow. Every affordable tier runs the same
    /// steps with its own price: deduct the coins, play the cash sound, refresh SelectManager's
    /// text, raise the level, play button_click on track 19 and count one more upgrade. Too few
    /// coins, or a level of 10 or above, leaves the level unchanged, but the write-back below still
    /// runs.
    /// </summary>
    void BuyClick()
    {
        int curLvl;

        if(curSkill==1)
        {
            curLvl = values.pSkill1;
        }
        else if(curSkill==2)
        {
            curLvl = values.pSkill2;
        }
        else if (curSkill == 3)
        {
            curLvl = values.pSkill3;
        }
        else if (curSkill == 4)
        {
            curLvl = values.pSkill4;
        }
        else if (curSkill == 5)
        {
            curLvl = values.pSkill5;
        }
        else
        {
            curLvl = values.pSkill6;
        }
        if (curLvl == 0)
        {
            if (values.curCoins >= 1500)
            {
                AudioManager.instance.PlaySound("Cash");
                values.curCoins -= 1500;
                SelectManager.Instance.SetUItext();
                curLvl++;
                skanim.AnimationState.SetAnimation(19, "button_click", false);

                // a_upgrade counts purchases across all skills and is capped at 20. Reaching the
                // cap sets A13, which this code never clears.
                values.a_upgrade += 1;
                if (values.a_upgrade >= 20)
                {
                    values.a_upgrade = 20;
                    if (!values.A13)
                    {
                        values.A13 = true;

                    }
                }
            }

        }

        else if (curLvl == 1)
        {
            // Same steps as level 0 with a price of 4000, and the later tiers follow this pattern;
            // a price changed here must also be changed in SelectSkill.
            if (values.curCoins >= 4000)
            {
                values.curCoins -= 4000;
                AudioManager.instance.PlaySound("Cash");
                SelectManager.Instance.SetUItext();
                curLvl++;
                skanim.AnimationState.SetAnimation(19, "button_click", false);

                values.a_upgrade += 1;
                if (values.a_upgrade >= 20)
                {
                    values.a_upgrade = 20;
                    if (!values.A13)
                    {
                        values.A13 = true;
                    }
                }
            }

        }
        else if (curLvl == 2)
        {
            if (values.curCoins >= 10000)
            {
                values.curCoins -= 10000;
                AudioManager.instance.PlaySound("Cash");
                SelectManager.Instance.SetUItext();
                curLvl++;
                skanim.AnimationState.SetAnimation(19, "button_click", false);

                values.a_upgrade += 1;
                if (values.a_upgrade >= 20)
                {
                    values.a_upgrade = 20;
                    if (!values.A13)
                    {
                        values.A13 = true;
                    }
                }
            }


        }
        else if (curLvl == 3)
        {
            if (values.curCoins >= 15000)
            {
                values.curCoins -= 15000;
                AudioManager.instance.PlaySound("Cash");
                SelectManager.Instance.SetUItext();
                curLvl++;
                skanim.AnimationState.SetAnimation(19, "button_click", false);

                values.a_upgrade += 1;
                if (values.a_upgrade >= 20)
                {
                    values.a_upgrade = 20;
                    if (!values.A13)
                    {
                        values.A13 = true;
                    }
                }
            }


        }
        else if (curLvl == 4)
        {
            if (values.curCoins >= 20000)
            {
                values.curCoins -= 20000;
                AudioManager.instance.PlaySound("Cash");
                SelectManager.Instance.SetUItext();
                curLvl++;
                skanim.AnimationState.SetAnimation(19, "button_click", false);

                values.a_upgrade += 1;
                if (values.a_upgrade >= 20)
                {
                    values.a_upgrade = 20;
                    if (!values.A13)
                    {
                        values.A13 = true;
                    }
                }
            }

        }
        else if (curLvl == 5)
        {
            if (values.curCoins >= 25000)
            {
                values.curCoins -= 25000;
                AudioManager.instance.PlaySound("Cash");
                SelectManager.Instance.SetUItext();
                curLvl++;
                skanim.AnimationState.SetAnimation(19, "button_click", false);

                values.a_upgrade += 1;
                if (values.a_upgrade >= 20)
                {
                    values.a_upgrade = 20;
                    if (!values.A13)
                    {
                        values.A13 = true;
                    }
                }
            }


        }
        else if (curLvl == 6)
        {
            if (values.curCoins >= 30000)
            {
                values.curCoins -= 30000;
                AudioManager.instance.PlaySound("Cash");
                SelectManager.Instance.SetUItext();
                curLvl++;
                skanim.AnimationState.SetAnimation(19, "button_click", false);

                values.a_upgrade += 1;
                if (values.a_upgrade >= 20)
                {
                    values.a_upgrade = 20;
                    if (!values.A13)
                    {
                        values.A13 = true;

                    }
                }
            }


        }
        else if (curLvl == 7)
        {
            if (values.curCoins >= 40000)
            {
                values.curCoins -= 40000;
                AudioManager.instance.PlaySound("Cash");
                SelectManager.Instance.SetUItext();
                curLvl++;
                skanim.AnimationState.SetAnimation(19, "button_click", false);

                values.a_upgrade += 1;
                if (values.a_upgrade >= 20)
                {
                    values.a_upgrade = 20;
                    if (!values.A13)
                    {
                        values.A13 = true;

                    }
                }
            }


        }
        else if (curLvl == 8)
        {
            if (values.curCoins >= 50000)
            {
                values.curCoins -= 50000;
                AudioManager.instance.PlaySound("Cash");
                SelectManager.Instance.SetUItext();
                curLvl++;
                skanim.AnimationState.SetAnimation(19, "button_click", false);

                values.a_upgrade += 1;
                if (values.a_upgrade >= 20)
                {
                    values.a_upgrade = 20;
                    if (!values.A13)
                    {
                        values.A13 = true;

                    }
                }
            }

        }
        else if (curLvl == 9)
        {
            // Final tier: after this purchase the level is 10, and no branch matches on later
            // calls.
            if (values.curCoins >= 100000)
            {
                values.curCoins -= 100000;
                AudioManager.instance.PlaySound("Cash");
                SelectManager.Instance.SetUItext();
                curLvl++;
                skanim.AnimationState.SetAnimation(19, "button_click", false);

                values.a_upgrade += 1;
                if (values.a_upgrade >= 20)
                {
                    values.a_upgrade = 20;
                    if (!values.A13)
                    {
                        values.A13 = true;

                    }
                }
            }
        }

        // Writes the level back and recomputes the derived bonus from it. Gold and exp become
        // level × 5, hp on start equals the level, skill cooldown and artifact drop become level ×
        // 2, and the resurrection chance equals the level. For skill 4 at level 3, bonusSkill
        // becomes 6.
        if (curSkill == 1)
        {
            values.pSkill1 = curLvl;
            values.bonusGold = values.pSkill1*5;
        }
        else if (curSkill == 2)
        {
            values.pSkill2 = curLvl;
            values.bonusExp = values.pSkill2*5;
        }
        else if (curSkill == 3)
        {
            values.pSkill3 = curLvl;
            values.hpOnStart = values.pSkill3;
        }
        else if (curSkill == 4)
        {
            values.pSkill4 = curLvl;
            values.bonusSkill = values.pSkill4 * 2;
        }
        else if (curSkill == 5)
        {
            values.pSkill5 = curLvl;
            values.dropArtefacts = values.pSkill5 * 2;
        }
        else
        {
            values.pSkill6 = curLvl;
            values.chanceToRes = values.pSkill6;
        }
        // Redraws the panel so the new level, price and button state appear at once.
        SelectSkill(curSkill);

    }


    // Update is called once per frame
    void Update () {
		// A tap is resolved by converting startTouch to world space and casting a 2D ray along the
		// camera's forward axis; the name of the object hit chooses the action.
		if(MyInputManager.Instance.tap2)
        {
            Vector3 wp = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
            Vector2 touchPos = new Vector2(wp.x, wp.y);

            RaycastHit2D hit = Physics2D.Raycast(touchPos, Camera.main.transform.forward);
            if (hit.collider != null)
            {
                // Close hides back1, destroys the panel and tells SelectManager. Destroy takes
                // effect at the end of the frame, so the call after it still runs.
                if(hit.transform.name=="close"&&canClose)
                {
                    AudioManager.instance.PlaySound("Click");
                    canClose = false;
                    back1.SetActive(false);
                    Destroy(gameObject);
                    SelectManager.Instance.ClosePassives();
                }
                else if(hit.transform.name == "icon1" && curSkill!=1)
                {
                    // Icon taps are ignored for the skill already selected, so neither the click
                    // sound nor the redraw repeats.
                    AudioManager.instance.PlaySound("Click");
                    curSkill = 1;
                    SelectSkill(curSkill);
                }
                else if(hit.transform.name == "icon2" && curSkill!=2)
                {
                    AudioManager.instance.PlaySound("Click");
                    curSkill = 2;
                    SelectSkill(curSkill);
                }
                else if (hit.transform.name == "icon3" && curSkill != 3)
                {
                    AudioManager.instance.PlaySound("Click");
                    curSkill = 3;
                    SelectSkill(curSkill);
                }
                else if (hit.transform.name == "icon4" && curSkill != 4)
                {
                    AudioManager.instance.PlaySound("Click");
                    curSkill = 4;
                    SelectSkill(curSkill);
                }
                else if (hit.transform.name == "icon5" && curSkill != 5)
                {
                    AudioManager.instance.PlaySound("Click");
                    curSkill = 5;
                    SelectSkill(curSkill);
                }
                else if (hit.transform.name == "icon6" && curSkill != 6)
                {
                    AudioManager.instance.PlaySound("Click");
                    curSkill = 6;
                    SelectSkill(curSkill);
                }

                else if (hit.transform.name == "buybtn" )
                {
                    // The buy button has no guard: BuyClick decides whether anything changes, and
                    // the click sound plays even when nothing does.
                    AudioManager.instance.PlaySound("Click");
                    BuyClick();
                }
            }
        }
		
	}
}
