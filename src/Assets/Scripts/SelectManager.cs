/*
 * Prepares the hero-select menu scene. Awake publishes the component as the static Instance and
 * initializes Unity Ads. Start restores normal time and menu music, fetches the shared GameValues
 * from SceneController and saves it, then freezes several Spine animations at chosen track times
 * so each one shows a still picture of the current hero, artefact or button. Start calls SetLang
 * and SetPositions before it reads the description strings and frame times, forces a saved hero
 * that is still locked back to hero 1, and ends with CheckNewItems. CheckNewItems compares saved
 * progress with fixed thresholds and switches on the "new" badges for the shop, missions,
 * achievements and skills buttons.
 */
using Spine;
using Spine.Unity;

using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public partial class SelectManager : MonoBehaviour
{

    /// <summary>
    /// Static handle assigned in Awake. If more than one SelectManager wakes, the last one to run
    /// Awake holds it.
    /// </summary>
    public static SelectManager Instance;

    /// <summary>
    /// Badge objects that CheckNewItems switches on when the matching need flag in GameValues is
    /// true. Nothing in this class hides them again.
    /// </summary>
    public GameObject newShopBtn;
    public GameObject newMissionsBtn;
    public GameObject newAchievementsBtn;
    public GameObject newSkillsBtn;

    public GameObject buybtn;
    public Text heroprice;

    public GameObject optionsMenu;

    /// <summary>
    /// Spine view that Start freezes on "knight_info". heroInfoTrack keeps the entry so the hero
    /// picture can be changed later by writing its TrackTime.
    /// </summary>
    public SkeletonAnimation heroInfo;
    TrackEntry heroInfoTrack;
    bool needScale;

    /// <summary>
    /// TrackTime values for heroInfoTrack, one per hero. They have no initializer, so each is 0f
    /// until assigned.
    /// </summary>
    float h_hero1Frame;
    float h_hero2Frame;
    float h_hero3Frame;
    float h_hero4Frame;
    float h_hero5Frame;

    /// <summary>
    /// Start fills these texts from the heroN description and perk strings. Only hero 3 writes
    /// perk3UI and moves all three perk texts.
    /// </summary>
    public Text heroInfoUI;
    public Text perk1UI;
    public Text perk2UI;
    public Text perk3UI;

    /// <summary>
    /// These strings have no initializer, so they are null until assigned. Start copies them into
    /// the UI texts unchanged.
    /// </summary>
    string hero1desc;
    string hero2desc;
    string hero3desc;
    string hero4desc;
    string hero5desc;

    string hero1perk1;
    string hero1perk2;

    string hero2perk1;
    string hero2perk2;

    string hero3perk1;
    string hero3perk2;
    string hero3perk3;

    string hero4perk1;
    string hero4perk2;

    string hero5perk1;
    string hero5perk2;

    public Text skill1UI;
    public Text skill2UI;
    public Text skill3UI;

    /// <summary>
    /// Skill descriptions, three per hero, laid out in the same hNsM pattern as the per-hero perk
    /// fields above.
    /// </summary>
    string h1s1desc;
    string h1s2desc;
    string h1s3desc;

    string h2s1desc;
    string h2s2desc;
    string h2s3desc;

    string h3s1desc;
    string h3s2desc;
    string h3s3desc;

    string h4s1desc;
    string h4s2desc;
    string h4s3desc;

    string h5s1desc;
    string h5s2desc;
    string h5s3desc;

    float h1SkillsFrame;
    float h2SkillsFrame;
    float h3SkillsFrame;
    float h4SkillsFrame;
    float h5SkillsFrame;

    /// <summary>
    /// Icon track times. Consecutive values step by about 0.0333, running from 0.0533 for a1onFrame
    /// up to 1.0533 for a16onFrame. a1offFrame has no initializer and is 0f. Start writes
    /// a_icon2Track using the aNonFrame that matches values.slot2art.
    /// </summary>
    float a1onFrame = 0.0533333346f;
    float a1offFrame;
    float a2offFrame = 0.0866666659f;
    float a2onFrame = 0.120000005f;
    float a3offFrame = 0.153333336f;
    float a3onFrame = 0.186666667f;
    float a4offFrame = 0.220000011f;
    float a4onFrame = 0.253333332f;
    float a5offFrame = 0.286666662f;
    float a5onFrame = 0.32000002f;
    float a6offFrame = 0.353333354f;
    float a6onFrame = 0.386666673f;
    float a7offFrame = 0.420000017f;
    float a7onFrame = 0.45333336f;
    float a8offFrame = 0.486666679f;
    float a8onFrame = 0.52000004f;
    float a9offFrame = 0.553333342f;
    float a9onFrame = 0.586666703f;
    float a10offFrame = 0.620000005f;
    float a10onFrame = 0.65333337f;
    float a11offFrame = 0.686666667f;
    float a11onFrame = 0.720000029f;
    float a12offFrame = 0.75333333f;
    float a12onFrame = 0.786666691f;
    float a13offFrame = 0.820000052f;
    float a13onFrame = 0.853333354f;
    float a14offFrame = 0.886666656f;
    float a14onFrame = 0.920000017f;
    float a15offFrame = 0.9533333f;
    float a15onFrame = 0.986666679f;
    float a16offFrame = 1.02000004f;
    float a16onFrame = 1.05333340f;

    /// <summary>
    /// Track entries for the three artefact icons. Start only writes a_icon2Track.TrackTime.
    /// </summary>
    TrackEntry a_icon1Track;
    TrackEntry a_icon2Track;
    TrackEntry a_icon3Track;

    /// <summary>
    /// Spine view that Start freezes on "a_labels". artInfoTrack is the frozen entry whose
    /// TrackTime selects the label shown.
    /// </summary>
    public SkeletonAnimation artInfoAnim;
    TrackEntry artInfoTrack;

    /// <summary>
    /// Three sets of eight track times. Within a set, each value is about 0.0333 after the previous
    /// one; the sets start at 0f, 0.2867 and 0.5533. art_a1_en has no initializer and so is 0f.
    /// </summary>
    float art_a1_en;
    float art_a2_en = 0.0533333346f;
    float art_a3_en = 0.0866666659f;
    float art_a4_en = 0.120000005f;
    float art_a5_en = 0.153333336f;
    float art_a6_en = 0.186666667f;
    float art_a7_en = 0.220000011f;
    float art_a8_en = 0.253333332f;

    float art_a1_ua = 0.2866667f;
    float art_a2_ua = 0.32000002f;
    float art_a3_ua = 0.35333335f;
    float art_a4_ua = 0.3866667f;
    float art_a5_ua = 0.42000002f;
    float art_a6_ua = 0.45333335f;
    float art_a7_ua = 0.48666668f;
    float art_a8_ua = 0.52000004f;

    float art_a1_ru = 0.55333334f;
    float art_a2_ru = 0.5866667f;
    float art_a3_ru = 0.62f;
    float art_a4_ru = 0.65333337f;
    float art_a5_ru = 0.68666667f;
    float art_a6_ru = 0.72f;
    float art_a7_ru = 0.75333333f;
    float art_a8_ru = 0.7866667f;

    /// <summary>
    /// Per-artefact label times that Start reads for slot2art values 1 to 16. They have no
    /// initializer, so each is 0f until assigned.
    /// </summary>
    float art_a1_frame;

    float art_a2_frame;
    float art_a3_frame;
    float art_a4_frame;
    float art_a5_frame;
    float art_a6_frame;
    float art_a7_frame;
    float art_a8_frame;

    float art_a9_frame;
    float art_a10_frame;
    float art_a11_frame;
    float art_a12_frame;
    float art_a13_frame;
    float art_a14_frame;
    float art_a15_frame;
    float art_a16_frame;
    float art_emptyFrame = 0.820000052f;

    /// <summary>
    /// Starts at 2, the same slot number whose artefact Start displays.
    /// </summary>
    int a_curSelected = 2;

    public SkeletonAnimation skillsInfo;
    TrackEntry skillsInfoTrack;

    public SkeletonAnimation i_skillsBtn;
    public SkeletonAnimation i_infoBtn;
    public SkeletonAnimation i_exitBtn;

    public GameObject scoreInfo;

    public Text s_labels;
    public Text s_maxLvl;
    public Text s_maxScore;
    public Text s_bossesKilled;
    public Text s_totalDeaths;
    public Text s_goldEarned;
    public Text s_crystalsEarned;

    public GameObject missionsMenu;
    public GameObject passivesMenu;
    public GameObject achievementsMenu;

    public GameObject shopItem1;
    public GameObject shopItem2;
    public GameObject shopItem3;
    public Text coins;
    public Text crystals;
    public Text coins2;
    public Text crystals2;

    /// <summary>
    /// Public menu state starting at 1. canChange and swipeModesCount hold initial values for the
    /// state-change and mode-swipe gating fields beside them.
    /// </summary>
    public int curState = 1;
    bool canChange = true;
    float changeCount = 0.3f;
    bool canSwipeModes = true;
    float swipeModesCount = 0.5f;

    public int selectedArtefact;
    public bool slot1Price;
    public bool slot2Price;
    public bool slot3Price;

    /// <summary>
    /// These three positions share x 0 and z -10 and differ only in y (-12.81, 0 and 1.28). The
    /// gold pair differs by 1.2 in y. The back and options pairs have no initializer, so they start
    /// at Vector3.zero.
    /// </summary>
    Vector3 downPositon = new Vector3(0, -12.81f, -10);
    Vector3 upPosition = new Vector3(0, 0, -10);
    Vector3 shopUpPosition = new Vector3(0, 1.28f, -10);

    Vector3 goldUpPos = new Vector3(0f, 7.1f, 0.2f);
    Vector3 goldDwPos = new Vector3(0f, 5.9f, 0.2f);
    Vector3 backUpPos;
    Vector3 backDwPos;
    Vector3 optUpPos;
    Vector3 optDwPos;

    public SkeletonAnimation hero1anim;
    public SkeletonAnimation hero2anim;
    public SkeletonAnimation hero3anim;
    public SkeletonAnimation hero4anim;
    public SkeletonAnimation hero5anim;
    public SkeletonAnimation comingSoonAnim;

    int i_curState = 1;

    GameValues values;

    public GameObject upButton;
    public GameObject backButton;
    public GameObject dungeonButton;
    public GameObject options1Btn;
    public GameObject options2Btn;
    public GameObject rerollButton;

    public GameObject artefactBtn1;
    public GameObject artefactBtn2;
    public GameObject artefactBtn3;

    public GameObject artefact1icon;
    public GameObject artefact2icon;
    public GameObject artefact3icon;

    public GameObject questBtn;
    public GameObject shopBtn;
    public GameObject passivesBtn;
    public GameObject achievementsBtn;

    public GameObject heroRightBtn;
    public GameObject heroLeftBtn;
    public GameObject startBtn;

    public Text slot1Text;
    public Text slot2Text;
    public Text slot3Text;

    public int slot1p;
    public int slot2p;
    public int slot3p;

    /// <summary>
    /// Public flags that record which overlay menu is open; other scripts can read or set them.
    /// </summary>
    public bool isMissionsActive = false;
    public bool isPassivesActive = false;
    public bool isShopActive = false;
    public bool isAchievementsActive = false;
    public bool isOptionsActive;

    float offoptcount = 0.3f;
    bool needoffopt;

    public bool needDown;
    public bool needUp;

    Camera camera1;

    bool slot1AD;
    bool slot2AD;
    bool slot3AD;

    public bool needShopUp;
    public bool needShopDown;

    public GameObject goldcryUI;
    public GameObject goldcryUI2;


    public GameObject modeRightBtn;
    public GameObject modeLeftBtn;


    /// <summary>
    /// Runs before any Start, so other components can use Instance from their own Start.
    /// </summary>
    void Awake()
    {
        Instance = this;
        // Starts Unity Ads each time this component wakes, using the identifier string exactly as
        // written.
        Advertisement.Initialize("YOUR_GAME_ID");
    }

    void Start()
    {
        // Resets the global time scale so that time-scaled updates and animations run at normal
        // speed, whatever value the previous scene left.
        Time.timeScale = 1;
        // Stops the in-game song and clears the pause flag. The menu theme starts only if it is
        // neither playing nor paused, so coming back to the menu does not restart a running theme.
        AudioManager.instance.StopMusic(AudioManager.instance.curGameSong);
        AudioManager.instance.isGamePaused = false;
        if (!AudioManager.instance.isThemePlaying && !AudioManager.instance.isThemePaused)
        {
            AudioManager.instance.PlayMusic("MenuTheme");
        }

        // values must be assigned before anything below reads slot2art, curHero or the other
        // progress fields.
        values = SceneController.Instance.GetComponent<GameValues>();
        // Saves progress as soon as the menu opens, before any menu action changes it.
        values.SaveData();

        SetLang();

        // Creates the label track and sets TimeScale to 0, so it never advances. Its TrackTime
        // then acts as a frame selector. This must happen before the slot2art branch below writes
        // TrackTime.
        artInfoTrack = artInfoAnim.AnimationState.SetAnimation(0, "a_labels", false);
        artInfoTrack.TimeScale = 0;

        SetPositions();

        // Chooses the icon and label times for the artefact in slot 2. For example, slot2art 3
        // sets a_icon2Track to a3onFrame (0.1533) and artInfoTrack to art_a3_frame. A value
        // outside 1 to 16 matches no branch and leaves both tracks unchanged.
        if (values.slot2art == 1)
        {
            a_icon2Track.TrackTime = a1onFrame;
            artInfoTrack.TrackTime = art_a1_frame;
        }
        else if (values.slot2art == 2)
        {
            a_icon2Track.TrackTime = a2onFrame;
            artInfoTrack.TrackTime = art_a2_frame;
        }
        else if (values.slot2art == 3)
        {
            a_icon2Track.TrackTime = a3onFrame;
            artInfoTrack.TrackTime = art_a3_frame;
        }
        else if (values.slot2art == 4)
        {
            a_icon2Track.TrackTime = a4onFrame;
            artInfoTrack.TrackTime = art_a4_frame;
        }
        else if (values.slot2art == 5)
        {
            a_icon2Track.TrackTime = a5onFrame;
            artInfoTrack.TrackTime = art_a5_frame;
        }
        else if (values.slot2art == 6)
        {
            a_icon2Track.TrackTime = a6onFrame;
            artInfoTrack.TrackTime = art_a6_frame;
        }
        else if (values.slot2art == 7)
        {
            a_icon2Track.TrackTime = a7onFrame;
            artInfoTrack.TrackTime = art_a7_frame;
        }
        else if (values.slot2art == 8)
        {
            a_icon2Track.TrackTime = a8onFrame;
            artInfoTrack.TrackTime = art_a8_frame;
        }
        else if (values.slot2art == 9)
        {
            a_icon2Track.TrackTime = a9onFrame;
            artInfoTrack.TrackTime = art_a9_frame;
        }
        else if (values.slot2art == 10)
        {
            a_icon2Track.TrackTime = a10onFrame;
            artInfoTrack.TrackTime = art_a10_frame;
        }
        else if (values.slot2art == 11)
        {
            a_icon2Track.TrackTime = a11onFrame;
            artInfoTrack.TrackTime = art_a11_frame;
        }
        else if (values.slot2art == 12)
        {
            a_icon2Track.TrackTime = a12onFrame;
            artInfoTrack.TrackTime = art_a12_frame;
        }
        else if (values.slot2art == 13)
        {
            a_icon2Track.TrackTime = a13onFrame;
            artInfoTrack.TrackTime = art_a13_frame;
        }
        else if (values.slot2art == 14)
        {
            a_icon2Track.TrackTime = a14onFrame;
            artInfoTrack.TrackTime = art_a14_frame;
        }
        else if (values.slot2art == 15)
        {
            a_icon2Track.TrackTime = a15onFrame;
            artInfoTrack.TrackTime = art_a15_frame;
        }
        else if (values.slot2art == 16)
        {
            a_icon2Track.TrackTime = a16onFrame;
            artInfoTrack.TrackTime = art_a16_frame;
        }


        camera1 = Camera.main;

        // The three info buttons share the "info_idle" animation. Each is frozen at its own time
        // (0.12, 0.0533 and 0) so that each shows a different still image.
        TrackEntry iskillstrack = i_skillsBtn.AnimationState.SetAnimation(0, "info_idle", false);
        iskillstrack.TimeScale = 0;
        iskillstrack.TrackTime = 0.12f;

        TrackEntry infotrack = i_infoBtn.AnimationState.SetAnimation(0, "info_idle", false);
        infotrack.TimeScale = 0;
        infotrack.TrackTime = 0.053333335f;

        TrackEntry exittrack = i_exitBtn.AnimationState.SetAnimation(0, "info_idle", false);
        exittrack.TimeScale = 0;
        exittrack.TrackTime = 0f;
        // The exit button starts hidden, while the skills and info buttons stay visible.
        i_exitBtn.gameObject.SetActive(false);



        // Frozen like the other tracks. The curHero branch below picks the picture by setting
        // TrackTime to one of the h_heroNFrame values.
        heroInfoTrack = heroInfo.AnimationState.SetAnimation(0, "knight_info", false);
        heroInfoTrack.TimeScale = 0;

        // The skills panel is prepared frozen on "skills_idle" and then hidden until it is needed.
        skillsInfoTrack = skillsInfo.AnimationState.SetAnimation(0, "skills_idle", false);
        skillsInfoTrack.TimeScale = 0;
        skillsInfo.gameObject.SetActive(false);

        // A saved hero that is not unlocked falls back to hero 1. For example, curHero 4 with
        // hero4unlock false becomes 1. Hero 1 is never checked, and a value outside 1 to 5 passes
        // through unchanged.
        if (values.curHero == 5 && !values.hero5unlock)
        {
            values.curHero = 1;
        }
        else if (values.curHero == 4 && !values.hero4unlock)
        {
            values.curHero = 1;
        }
        else if (values.curHero == 3 && !values.hero3unlock)
        {
            values.curHero = 1;
        }
        else if (values.curHero == 2 && !values.hero2unlock)
        {
            values.curHero = 1;
        }

        // Plays the "menustart" animation only on the selected hero, points the info picture at
        // that hero's frame, fills the description and perk texts, and plays that hero's sound. A
        // curHero outside 1 to 5 matches no branch, so none of this happens.
        if (values.curHero == 1)
        {
            hero1anim.AnimationState.SetAnimation(0, "menustart", false);


            heroInfoTrack.TrackTime = h_hero1Frame;
            heroInfoUI.text = hero1desc;
            perk1UI.text = hero1perk1;
            perk2UI.text = hero1perk2;

            AudioManager.instance.PlaySound("Whoosh");
        }
        else if (values.curHero == 2)
        {
            hero2anim.AnimationState.SetAnimation(0, "menustart", false);


            heroInfoTrack.TrackTime = h_hero2Frame;
            heroInfoUI.text = hero2desc;
            perk1UI.text = hero2perk1;
            perk2UI.text = hero2perk2;

            AudioManager.instance.PlaySound("Wolf");
        }
        else if (values.curHero == 3)
        {
            hero3anim.AnimationState.SetAnimation(0, "menustart", false);


            heroInfoTrack.TrackTime = h_hero3Frame;
            heroInfoUI.text = hero3desc;
            perk1UI.text = hero3perk1;
            perk2UI.text = hero3perk2;
            perk3UI.text = hero3perk3;
            // Hero 3 is the only one with three perks, so its perk texts are placed at fixed world
            // positions 0.4 apart in y.
            perk1UI.transform.position = new Vector3(0.4f, 3.2f, -0.8f);
            perk2UI.transform.position = new Vector3(0.4f, 2.8f, -0.8f);
            perk3UI.transform.position = new Vector3(0.4f, 2.4f, -0.8f);

            AudioManager.instance.PlaySound("Rush");
        }
        else if (values.curHero == 4)
        {
            hero4anim.AnimationState.SetAnimation(0, "menustart", false);


            heroInfoTrack.TrackTime = h_hero4Frame;
            heroInfoUI.text = hero4desc;
            perk1UI.text = hero4perk1;
            perk2UI.text = hero4perk2;

            AudioManager.instance.PlaySound("Berserker");
        }
        else if (values.curHero == 5)
        {
            hero5anim.AnimationState.SetAnimation(0, "menustart", false);


            heroInfoTrack.TrackTime = h_hero5Frame;
            heroInfoUI.text = hero5desc;
            perk1UI.text = hero5perk1;
            perk2UI.text = hero5perk2;

            AudioManager.instance.PlaySound("Whoosh");
            // Hero 5 plays two sounds at once, "Whoosh" and "valkSound".
            AudioManager.instance.PlaySound("valkSound");
        }

        // Runs last, after curHero has been corrected and the texts are set, so the badges reflect
        // the saved data as it was loaded.
        CheckNewItems();
    }

    /// <summary>
    /// Sets need flags in GameValues from the current progress, then shows a badge for each flag
    /// that is true. It only ever sets flags to true and activates badges; it never clears or hides
    /// them. Flags already set earlier therefore still show their badge.
    /// </summary>
    void CheckNewItems()
    {
        // The first item of each hero needs 300 crystals. Hero 1 needs no unlock check, while
        // heroes 2 to 5 must also be unlocked.
        if (!values.hero1item1 && values.curCrystals >= 300)
        {
            values.needNewShop = true;
        }

        if (!values.hero2item1 && values.curCrystals >= 300 && values.hero2unlock)
        {
            values.needNewShop = true;
        }
        if (!values.hero3item1 && values.curCrystals >= 300 && values.hero3unlock)
        {
            values.needNewShop = true;
        }
        if (!values.hero4item1 && values.curCrystals >= 300 && values.hero4unlock)
        {
            values.needNewShop = true;
        }
        if (!values.hero5item1 && values.curCrystals >= 300 && values.hero5unlock)
        {
            values.needNewShop = true;
        }

        // The second item needs its own open flag, must not be owned yet, and needs 600 crystals.
        // For example, hero3item2open true, hero3item2 false and 650 crystals raises needNewShop.
        if (values.hero1item2open && !values.hero1item2 && values.curCrystals >= 600)
        {
            values.needNewShop = true;
        }
        if (values.hero2item2open && !values.hero2item2 && values.curCrystals >= 600)
        {
            values.needNewShop = true;
        }
        if (values.hero3item2open && !values.hero3item2 && values.curCrystals >= 600)
        {
            values.needNewShop = true;
        }
        if (values.hero4item2open && !values.hero4item2 && values.curCrystals >= 600)
        {
            values.needNewShop = true;
        }
        if (values.hero5item2open && !values.hero5item2 && values.curCrystals >= 600)
        {
            values.needNewShop = true;
        }

        // The third item follows the same rule with a 1000-crystal threshold.
        if (values.hero1item3open && !values.hero1item3 && values.curCrystals >= 1000)
        {
            values.needNewShop = true;
        }
        if (values.hero2item3open && !values.hero2item3 && values.curCrystals >= 1000)
        {
            values.needNewShop = true;
        }
        if (values.hero3item3open && !values.hero3item3 && values.curCrystals >= 1000)
        {
            values.needNewShop = true;
        }
        if (values.hero4item3open && !values.hero4item3 && values.curCrystals >= 1000)
        {
            values.needNewShop = true;
        }
        if (values.hero5item3open && !values.hero5item3 && values.curCrystals >= 1000)
        {
            values.needNewShop = true;
        }

        // Mission types 1 to 20 are matched against all three mission slots. Each type has its own
        // current and maximum counters. Every branch sets the same flag, so the else-if chain
        // stops at the first finished mission; the result is the same as checking all of them.
        if ((values.mission1 == 1 || values.mission2 == 1 || values.mission3 == 1) && values.curSkeletons >= values.maxSkeletons)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 2 || values.mission2 == 2 || values.mission3 == 2) && values.curEggs >= values.maxEggs)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 3 || values.mission2 == 3 || values.mission3 == 3) && values.curEnemiesDes >= values.maxEnemiesDes)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 4 || values.mission2 == 4 || values.mission3 == 4) && values.curNestOpened >= values.maxNestOpened)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 5 || values.mission2 == 5 || values.mission3 == 5) && values.curTraps >= values.maxTraps)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 6 || values.mission2 == 6 || values.mission3 == 6) && values.curBlind >= values.maxBlind)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 7 || values.mission2 == 7 || values.mission3 == 7) && values.curBosses >= values.maxBosses)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 8 || values.mission2 == 8 || values.mission3 == 8) && values.curLvlUP >= values.maxLvlUP)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 9 || values.mission2 == 9 || values.mission3 == 9) && values.curChestsOpened >= values.maxChestsOpened)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 10 || values.mission2 == 10 || values.mission3 == 10) && values.curCoinsCol >= values.maxCoinsCol)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 11 || values.mission2 == 11 || values.mission3 == 11) && values.curCrystalsCol >= values.maxCrystalsCol)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 12 || values.mission2 == 12 || values.mission3 == 12) && values.curSpellKills >= values.maxSpellKills)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13) && values.curSkillUsed >= values.maxSkillUsed)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) && values.curArtFind >= values.maxArtFind)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 15 || values.mission2 == 15 || values.mission3 == 15) && values.curMimicKill >= values.maxMimicKill)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 16 || values.mission2 == 16 || values.mission3 == 16) && values.curBarrelOpened >= values.maxBarrelOpened)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 17 || values.mission2 == 17 || values.mission3 == 17) && values.curHPregen >= values.maxHPregen)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 18 || values.mission2 == 18 || values.mission3 == 18) && values.curBomb >= values.maxBomb)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 19 || values.mission2 == 19 || values.mission3 == 19) && values.curExpUsed >= values.maxExpUsed)
        {
            values.needNewMission = true;
        }
        else if ((values.mission1 == 20 || values.mission2 == 20 || values.mission3 == 20) && values.curZombiesBlow >= values.maxZombiesBlow)
        {
            values.needNewMission = true;
        }

        // Each f_An flag records that achievement n has already raised the badge. A newly earned
        // achievement flips its f_An flag to true, so it raises needNewAchievements only once
        // across visits.
        if (!values.f_A1 && values.A1)
        {
            values.f_A1 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A2 && values.A2)
        {
            values.f_A2 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A3 && values.A3)
        {
            values.f_A3 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A4 && values.A4)
        {
            values.f_A4 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A5 && values.A5)
        {
            values.f_A5 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A6 && values.A6)
        {
            values.f_A6 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A7 && values.A7)
        {
            values.f_A7 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A8 && values.A8)
        {
            values.f_A8 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A9 && values.A9)
        {
            values.f_A9 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A10 && values.A10)
        {
            values.f_A10 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A11 && values.A11)
        {
            values.f_A11 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A12 && values.A12)
        {
            values.f_A12 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A13 && values.A13)
        {
            values.f_A13 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A14 && values.A14)
        {
            values.f_A14 = true;
            values.needNewAchievements = true;
        }
        if (!values.f_A15 && values.A15)
        {
            values.f_A15 = true;
            values.needNewAchievements = true;
        }

        // Each skill level has a coin threshold: 1500 at level 0, then 4000, 10000, 15000, 20000,
        // 25000, 30000, 40000, 50000, and 100000 at level 9. The flag is raised if any of the six
        // skills is at a level whose threshold curCoins reaches. For example, pSkill3 at 2 with
        // 12000 coins meets the 10000 threshold. A skill level outside 0 to 9 raises nothing.
        if (values.pSkill1 == 0|| values.pSkill2 == 0 || values.pSkill3 == 0 || values.pSkill4 == 0 || values.pSkill5 == 0 || values.pSkill6 == 0)
        {
            if (values.curCoins >= 1500)
            {
                values.needNewSkills = true;
            }
        }
        if(values.pSkill1 == 1 || values.pSkill2 == 1 || values.pSkill3 == 1 || values.pSkill4 == 1 || values.pSkill5 == 1 || values.pSkill6 == 1)
        {
            if (values.curCoins >= 4000)
            {
                values.needNewSkills = true;
            }
        }
        if(values.pSkill1 == 2 || values.pSkill2 == 2 || values.pSkill3 == 2 || values.pSkill4 == 2 || values.pSkill5 == 2 || values.pSkill6 == 2)
        {
            if (values.curCoins >= 10000)
            {
                values.needNewSkills = true;
            }
        }
        if(values.pSkill1 == 3 || values.pSkill2 == 3 || values.pSkill3 == 3 || values.pSkill4 == 3 || values.pSkill5 == 3 || values.pSkill6 == 3)
        {
            if (values.curCoins >= 15000)
            {
                values.needNewSkills = true;
            }
        }
        if(values.pSkill1 == 4 || values.pSkill2 == 4 || values.pSkill3 == 4 || values.pSkill4 == 4 || values.pSkill5 == 4 || values.pSkill6 == 4)
        {
            if (values.curCoins >= 20000)
            {
                values.needNewSkills = true;
            }
        }
        if (values.pSkill1 == 5 || values.pSkill2 == 5 || values.pSkill3 == 5 || values.pSkill4 == 5 || values.pSkill5 == 5 || values.pSkill6 == 5)
        {
            if (values.curCoins >= 25000)
            {
                values.needNewSkills = true;
            }
        }
        if (values.pSkill1 == 6 || values.pSkill2 == 6 || values.pSkill3 == 6 || values.pSkill4 == 6 || values.pSkill5 == 6 || values.pSkill6 == 6)
        {
            if (values.curCoins >= 30000)
            {
                values.needNewSkills = true;
            }
        }
        if(values.pSkill1 == 7 || values.pSkill2 == 7 || values.pSkill3 == 7 || values.pSkill4 == 7 || values.pSkill5 == 7 || values.pSkill6 == 7)
        {
            if (values.curCoins >= 40000)
            {
                values.needNewSkills = true;
            }
        }
        if(values.pSkill1 == 8 || values.pSkill2 == 8 || values.pSkill3 == 8 || values.pSkill4 == 8 || values.pSkill5 == 8 || values.pSkill6 == 8)
        {
            if (values.curCoins >= 50000)
            {
                values.needNewSkills = true;
            }
        }
        if (values.pSkill1 == 9 || values.pSkill2 == 9 || values.pSkill3 == 9 || values.pSkill4 == 9 || values.pSkill5 == 9 || values.pSkill6 == 9)
        {
            if (values.curCoins >= 100000)
            {
                values.needNewSkills = true;
            }
        }

        // Each flag maps to exactly one badge. Flags that came in already true from GameValues
        // also show their badge here.
        if (values.needNewShop)
        {
            newShopBtn.SetActive(true);
        }
        if (values.needNewAchievements)
        {
            newAchievementsBtn.SetActive(true);
        }
        if (values.needNewMission)
        {
            newMissionsBtn.SetActive(true);
        }
        if (values.needNewSkills)
        {
            newSkillsBtn.SetActive(true);
        }
    }

}
