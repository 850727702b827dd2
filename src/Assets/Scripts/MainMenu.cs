/*
 * Runs the main menu scene: it slides the menu buttons into place, opens and closes overlays for
 * credits, the no-ads purchase, leaderboards, an on-screen name keyboard and a daily reward, and
 * starts the game scene. All input arrives in Update, which raycasts each tap into the 2D scene
 * and dispatches on the name of the GameObject that was hit. Most screen changes run as chains: a
 * click animation finishes on Spine track 1, a Complete handler sets a flag, and Update then moves
 * buttons frame by frame until a snap threshold ends the move. State shared with the rest of the
 * game lives in the GameValues component on SceneController. Leaderboard requests go out through
 * GameValues, and their results come back through the public DisplayScore, which unlocks further
 * requests.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.UI;

/// <summary>
/// Update animates positions every frame, and Start hooks Spine Complete events that hand control
/// back to Update through the bool flags below.
/// </summary>
public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Spine-animated start button; when its click animation on track 1 completes while switchMenu
    /// is set, the Start handler loads scene 4.
    /// </summary>
    public SkeletonAnimation startBtn;
    public SkeletonAnimation adsBtn;
    public SkeletonAnimation creditsBtn;
    /// <summary>
    /// The daily and rate-us buttons are plain GameObjects, so they are moved and toggled through
    /// their own transforms rather than through a SkeletonAnimation.
    /// </summary>
    public GameObject dailyBtn;
    public GameObject rateUsBtn;

    public SkeletonAnimation creditsXbtn;
    public SkeletonAnimation creditsInfo;

    /// <summary>
    /// The ads overlay shows a frozen pose of "ads_info" picked by adsFrame, so one skeleton serves
    /// every language.
    /// </summary>
    public SkeletonAnimation adsInfo;
    public SkeletonAnimation adsXbtn;
    public SkeletonAnimation adsBuyBtn;

    public SkeletonAnimation fbBtn;
    public SkeletonAnimation scoreBtn;
    public GameObject backnotitle;

    /// <summary>
    /// Track time into the frozen "ads_info" animation, chosen by SetLang from the current language
    /// code; it stays 0 for "en" and for any code SetLang does not list.
    /// </summary>
    private float adsFrame = 0f;
    /// <summary>
    /// Becomes true once the start button is pressed; from then on start, credits and ads taps are
    /// ignored, and the start click completion changes the scene.
    /// </summary>
    private bool switchMenu = false;

    /// <summary>
    /// Last leaderboard page handed to DisplayScore; may be null, in which case nothing is drawn.
    /// </summary>
    public List<PlayerLeaderboardEntry> curScore;

    private GameValues values;
    private IAPManager iapManager;

    /// <summary>
    /// canExit stays false for exitCount seconds after load, so an Escape press in that first
    /// second cannot quit the app.
    /// </summary>
    private bool canExit = false;
    private float exitCount = 1;
    /// <summary>
    /// Seconds counted down in Update before values.canStartPlay is set back to true; the start
    /// button is ignored while that flag is false.
    /// </summary>
    private float startCount = 2;

    public GameObject l_scores;
    /// <summary>
    /// Three parallel arrays of row texts; ClearScore and DisplayScore index 15 rows, so each needs
    /// at least 15 entries.
    /// </summary>
    public Text[] playerNumbs;
    public Text[] playerName;
    public Text[] playerScore;
    public Text txt_username;

    public GameObject l_rightmode;
    public GameObject l_leftmode;
    public SkeletonAnimation scoremode;
    public GameObject l_scoreright;
    public GameObject l_scoreleft;

    /// <summary>
    /// Short key of the leaderboard mode on screen; the mode buttons cycle it and map each key to a
    /// statistic name (for example "wolf" requests "werewolfTop").
    /// </summary>
    string curscoremode = "3x3_daily";

    public GameObject k_keyboardMenu;
    public SkeletonAnimation keyboard_sk;
    /// <summary>
    /// Created on the first ShowKeyboard and reused afterwards; the "abc" key checks it for null
    /// because it is unset until the keyboard has been opened.
    /// </summary>
    private Spine.TrackEntry keyboardTrack;
    public GameObject closeKeyboard;
    public Text username_input;

    public GameObject dailyMenu;
    public SkeletonAnimation daily_sk;
    public Text description_txt;

    /// <summary>
    /// Zero-based start offset into the current leaderboard; the arrow buttons move it in steps of
    /// 15, and closing the board resets it to 0.
    /// </summary>
    private int cur_page = 0;
    /// <summary>
    /// Set when the daily screen was opened by the start button, so CloseDaily goes straight to the
    /// game scene instead of back to the menu.
    /// </summary>
    private bool needStartGame = false;

    /// <summary>
    /// Update waits startMenuCount seconds (0.5) before the buttons start sliding in.
    /// </summary>
    private bool canStartMenu = false;
    private float startMenuCount = 0.5f;

    /// <summary>
    /// True while the start, ads and score buttons are sliding to their target positions; it is set
    /// again when the leaderboard closes, so the slide replays.
    /// </summary>
    private bool needScoreStart = true;
    /// <summary>
    /// Bottom-row targets share y -5.17, with the score and ads buttons mirrored at x ±2.1 around
    /// the centred start button.
    /// </summary>
    private Vector3 scoreTargetPos = new Vector3(2.1f, -5.17f, 0);
    private Vector3 adsTargetPos = new Vector3(-2.1f, -5.17f, 0);
    private Vector3 startTargetPos = new Vector3(0, -5.17f, 0);

    /// <summary>
    /// Track 0 of the score button, frozen at time 0 until values.canLeaderboards first becomes
    /// true, then let play.
    /// </summary>
    private Spine.TrackEntry scoreTrack;

    /// <summary>
    /// One slide-in flag per side button; each is cleared when its button snaps to its target.
    /// </summary>
    private bool needFbStart = true;
    private bool needCredStart = true;
    private bool needDailyStart = true;
    private bool needRateUsStart = true;

    /// <summary>
    /// Extra delays before each side button starts moving, 0.15 s apart (credits 0.15, daily 0.3,
    /// rate us 0.45), so the column arrives one after another; Update resets them when the
    /// leaderboard closes.
    /// </summary>
    private float credCount = 0.15f;
    private float dailyCount = 0.3f;
    private float rateUsCount = 0.45f;

    /// <summary>
    /// Side-button targets are left unset here and filled by SetRatio in Start, because their x
    /// depends on the camera aspect.
    /// </summary>
    private Vector3 fbTargetPos;
    private Vector3 credTargetPos;
    private Vector3 dailyTargetPos;
    private Vector3 rateUsTargetPos;

    /// <summary>
    /// Makes Update slide all seven menu buttons back to their begin positions; the score button's
    /// Complete handler sets it.
    /// </summary>
    private bool needHideStart = false;

    /// <summary>
    /// gotoScore marks a leaderboard open in progress and fromScore a close in progress; Complete
    /// handlers and Update read them to pick the next step.
    /// </summary>
    private bool gotoScore = false;
    private bool fromScore = false;

    public GameObject changeNameBtn;
    public GameObject findMeBtn;
    public GameObject scoreCloseBtn;

    /// <summary>
    /// Slide-in flags for the leaderboard controls, set together once ShowScore has run.
    /// </summary>
    private bool needChangeStart = false;
    private bool needFindStart = false;
    private bool needScoreCloseStart = false;

    public GameObject leftModeBtn;
    public GameObject rightModeBtn;
    public GameObject modesBtn;

    /// <summary>
    /// Makes Update slide the leaderboard controls back out; CloseScore runs once they arrive.
    /// </summary>
    private bool needHideScore = false;

    /// <summary>
    /// Positions the menu buttons slide back to when hidden; Update snaps them there exactly once
    /// the start button is within 0.01.
    /// </summary>
    private Vector3 scoreBeginPos = new Vector3(5.67f, -5.17f, 0);
    private Vector3 adsBeginPos = new Vector3(-5.67f, -5.17f, 0);
    private Vector3 startBeginPos = new Vector3(0, -7.25f, 0);

    private Vector3 fbBeginPos = new Vector3(5.43f, 5.448f, 0);
    private Vector3 credBeginPos = new Vector3(5.43f, 4.333f, 0);
    private Vector3 dailyBeginPos = new Vector3(5.43f, 3.237f, 0);
    private Vector3 rateUsBeginPos = new Vector3(5.43f, 2.13f, 0);

    /// <summary>
    /// Targets for the leaderboard's bottom row (change name, find me, close), all at y -5.2.
    /// </summary>
    private Vector3 changeTargetPos = new Vector3(-1.8f, -5.2f, 0);
    private Vector3 findTargetPos = new Vector3(0.2f, -5.2f, 0);
    private Vector3 scoreCloseTargetPos = new Vector3(2f, -5.2f, 0);

    /// <summary>
    /// Delays before the find and close buttons follow the change-name button; Update counts them
    /// down to 0 and leaves them there.
    /// </summary>
    float findCount = 0.15f;
    float scoreCloseCount = 0.3f;

    /// <summary>
    /// Targets for the mode row at the top of the leaderboard, with the mode label centred between
    /// the two arrows.
    /// </summary>
    private Vector3 leftModeTargetPos = new Vector3(-1.8f, 4.6f, 0);
    private Vector3 rightModeTargetPos = new Vector3(1.7f, 4.6f, 0);
    private Vector3 modesTargetPos = new Vector3(0, 4.6f, 0);

    /// <summary>
    /// Positions the leaderboard controls slide out to, 2 units below their targets for the bottom
    /// row and to the sides or above for the mode row.
    /// </summary>
    private Vector3 changeBeginPos = new Vector3(-1.8f, -7.2f, 0);
    private Vector3 findBeginPos = new Vector3(0.2f, -7.2f, 0);
    private Vector3 scoreCloseBeginPos = new Vector3(2f, -7.2f, 0);

    private Vector3 leftBeginPos = new Vector3(-5.5f, 4.6f, 0);
    private Vector3 rightBeginPos = new Vector3(5.5f, 4.6f, 0);
    private Vector3 modesBeginPos = new Vector3(0, 7.4f, 0);

    /// <summary>
    /// Blocks a second open or close of the leaderboard while a slide is still running; it is set
    /// again when the rate-us button or the score close button reaches its target.
    /// </summary>
    bool cangoto = true;

    /// <summary>
    /// 1 selects letters on the name keyboard and 2 selects digits and symbols; the "abc" key
    /// toggles it.
    /// </summary>
    private int keyboardMode = 1;

    public GameObject scoreback;
    public GameObject nameback;
    public GameObject scoredark;

    /// <summary>
    /// Only its click animation is started here; the restore itself goes through IAPManager.
    /// </summary>
    public GameObject restoreBtn;

    void Start()
    {
        // IAPManager is looked up on this same GameObject and must be attached there for ads
        // purchase and restore to work.
        iapManager = GetComponent<IAPManager>();
        // Must run before the first slide-in in Update, because it fills the side-button target
        // positions.
        SetRatio();

        // The theme is started only when it is neither playing nor paused, so returning to the
        // menu does not restart or overlap it.
        if (AudioManager.instance.isThemePlaying == false && AudioManager.instance.isThemePaused == false)
        {
            AudioManager.instance.PlayMusic("MenuTheme");
        }

        // values must be assigned before SetLang, which reads values.cur_lang.
        values = SceneController.Instance.GetComponent<GameValues>();
        SetLang();

        // Frozen at time 0; Update raises TimeScale to 1 once values.canLeaderboards is true, so
        // the idle animation plays only when leaderboards are usable.
        scoreTrack = scoreBtn.AnimationState.SetAnimation(0, "gpg_idle", false);
        scoreTrack.TimeScale = 0.0f;

        // Click animations are always set on track 1, so filtering on TrackIndex 1 reacts only to
        // a finished click and ignores the idle animation on track 0.
        startBtn.AnimationState.Complete += delegate (Spine.TrackEntry trackEntry)
        {
            if (trackEntry.TrackIndex == 1)
            {
                if (switchMenu)
                {
                    SceneController.Instance.ChangeScene(4);
                }
            }
        };

        // When the score click finishes and an open was requested, the menu starts sliding out;
        // ShowScore runs once that slide ends.
        scoreBtn.AnimationState.Complete += delegate (Spine.TrackEntry trackEntry)
        {
            if (trackEntry.TrackIndex == 1)
            {
                if (gotoScore)
                {
                    needHideStart = true;
                }
            }
        };
    }

    /// <summary>
    /// Picks the x of the right-hand button column from the camera aspect (width over height), so
    /// the column hugs the right edge on narrower screens.
    /// </summary>
    void SetRatio()
    {
        float aspect = Camera.main.aspect;
        // Cuts the aspect to two decimals; for example a 9:16 screen gives 0.5625, then 56.25,
        // then (int) 56, then 0.56, which lands in the ≤0.56 branch and places the column at x
        // 2.93.
        aspect = ((int)(aspect * 100)) / 100f;

        // Only the narrowest screens also shrink the side buttons, because the column moves
        // furthest left there.
        if (aspect <= 0.52f)
        {
            fbTargetPos = new Vector3(2.66f, 5.448f, 0);
            fbBtn.gameObject.transform.localScale = new Vector3(0.5675855f, 0.5675855f, 0.5675855f);

            credTargetPos = new Vector3(2.66f, 4.333f, 0);
            creditsBtn.gameObject.transform.localScale = new Vector3(0.4413322f, 0.4413322f, 0.4413322f);

            dailyTargetPos = new Vector3(2.66f, 3.237f, 0);
            dailyBtn.transform.localScale = new Vector3(0.5543976f, 0.5543976f, 0.5543976f);

            rateUsTargetPos = new Vector3(2.66f, 2.13f, 0);
            rateUsBtn.transform.localScale = new Vector3(0.5543976f, 0.5543976f, 0.5543976f);
        }
        else if (aspect <= 0.56f)
        {
            fbTargetPos = new Vector3(2.93f, 5.448f, 0);
            credTargetPos = new Vector3(2.93f, 4.333f, 0);
            dailyTargetPos = new Vector3(2.93f, 3.237f, 0);
            rateUsTargetPos = new Vector3(2.93f, 2.13f, 0);
        }
        else if (aspect <= 0.58f)
        {
            fbTargetPos = new Vector3(3.12f, 5.448f, 0);
            credTargetPos = new Vector3(3.12f, 4.333f, 0);
            dailyTargetPos = new Vector3(3.12f, 3.237f, 0);
            rateUsTargetPos = new Vector3(3.12f, 2.13f, 0);
        }
        else if (aspect <= 0.6f)
        {
            fbTargetPos = new Vector3(3.17f, 5.448f, 0);
            credTargetPos = new Vector3(3.17f, 4.333f, 0);
            dailyTargetPos = new Vector3(3.17f, 3.237f, 0);
            rateUsTargetPos = new Vector3(3.17f, 2.13f, 0);
        }
        else if (aspect <= 0.62f)
        {
            fbTargetPos = new Vector3(3.28f, 5.448f, 0);
            credTargetPos = new Vector3(3.28f, 4.333f, 0);
            dailyTargetPos = new Vector3(3.28f, 3.237f, 0);
            rateUsTargetPos = new Vector3(3.28f, 2.13f, 0);
        }
        else if (aspect <= 0.72f)
        {
            fbTargetPos = new Vector3(3.6f, 5.448f, 0);
            credTargetPos = new Vector3(3.6f, 4.333f, 0);
            dailyTargetPos = new Vector3(3.6f, 3.237f, 0);
            rateUsTargetPos = new Vector3(3.6f, 2.13f, 0);
        }
        else if (aspect <= 0.75f)
        {
            fbTargetPos = new Vector3(4.09f, 5.448f, 0);
            credTargetPos = new Vector3(4.09f, 4.333f, 0);
            dailyTargetPos = new Vector3(4.09f, 3.237f, 0);
            rateUsTargetPos = new Vector3(4.09f, 2.13f, 0);
        }
        else
        {
            fbTargetPos = new Vector3(4.09f, 5.448f, 0);
            credTargetPos = new Vector3(4.09f, 4.333f, 0);
            dailyTargetPos = new Vector3(4.09f, 3.237f, 0);
            rateUsTargetPos = new Vector3(4.09f, 2.13f, 0);
        }
    }

    /// <summary>
    /// Maps values.cur_lang to a time in the frozen "ads_info" animation; the times rise with each
    /// listed code, and any code not listed leaves adsFrame at 0.
    /// </summary>
    void SetLang()
    {
        if (values.cur_lang == "en")
        {
            adsFrame = 0f;
        }
        else if (values.cur_lang == "ua")
        {
            adsFrame = 0.053333333f;
        }
        else if (values.cur_lang == "ru")
        {
            adsFrame = 0.086666666f;
        }
        else if (values.cur_lang == "pl")
        {
            adsFrame = 0.12f;
        }
        else if (values.cur_lang == "sp")
        {
            adsFrame = 0.15333333f;
        }
        else if (values.cur_lang == "sb")
        {
            adsFrame = 0.18666667f;
        }
        else if (values.cur_lang == "fn")
        {
            adsFrame = 0.22f;
        }
        else if (values.cur_lang == "pt")
        {
            adsFrame = 0.25333333f;
        }
        else if (values.cur_lang == "ro")
        {
            adsFrame = 0.28666667f;
        }
        else if (values.cur_lang == "it")
        {
            adsFrame = 0.32000002f;
        }
    }

    /// <summary>
    /// Hides all seven main menu buttons while the credits are shown; CloseCredits restores exactly
    /// the same set.
    /// </summary>
    void ShowCredits()
    {
        creditsXbtn.gameObject.SetActive(true);
        creditsInfo.gameObject.SetActive(true);
        backnotitle.SetActive(true);

        startBtn.gameObject.SetActive(false);
        adsBtn.gameObject.SetActive(false);
        creditsBtn.gameObject.SetActive(false);
        fbBtn.gameObject.SetActive(false);
        scoreBtn.gameObject.SetActive(false);
        dailyBtn.SetActive(false);
        rateUsBtn.SetActive(false);
    }

    void CloseCredits()
    {
        creditsXbtn.gameObject.SetActive(false);
        creditsInfo.gameObject.SetActive(false);
        backnotitle.SetActive(false);

        startBtn.gameObject.SetActive(true);
        adsBtn.gameObject.SetActive(true);
        creditsBtn.gameObject.SetActive(true);
        fbBtn.gameObject.SetActive(true);
        scoreBtn.gameObject.SetActive(true);
        dailyBtn.SetActive(true);
        rateUsBtn.SetActive(true);
    }

    /// <summary>
    /// Replaces the main menu with the ads overlay, whose skeleton is frozen at the
    /// language-specific time adsFrame.
    /// </summary>
    void ShowAds()
    {
        startBtn.gameObject.SetActive(false);
        adsBtn.gameObject.SetActive(false);
        creditsBtn.gameObject.SetActive(false);
        fbBtn.gameObject.SetActive(false);
        scoreBtn.gameObject.SetActive(false);
        dailyBtn.SetActive(false);
        rateUsBtn.SetActive(false);
        backnotitle.SetActive(true);

        adsInfo.gameObject.SetActive(true);
        // TimeScale 0 freezes the track, so setting TrackTime picks one fixed pose instead of
        // playing the animation.
        Spine.TrackEntry trackEntry = adsInfo.AnimationState.SetAnimation(0, "ads_info", false);
        trackEntry.TimeScale = 0.0f;
        trackEntry.TrackTime = adsFrame;
        adsXbtn.gameObject.SetActive(true);

        // The buy button is offered only when no-ads has not yet been bought; tapping it in Update
        // only starts its click animation, and this Complete handler makes the purchase when that
        // animation finishes on track 1.
        if (values.NO_ADS == false)
        {
            adsBuyBtn.gameObject.SetActive(true);
            adsBuyBtn.AnimationState.Complete += delegate (Spine.TrackEntry trackEntry1)
            {
                if (trackEntry1.TrackIndex == 1)
                {
                    iapManager.BuyNoAds();
                }
            };
        }
    }

    /// <summary>
    /// Undoes ShowAds, and also hides the buy button, whether or not it was shown.
    /// </summary>
    void CloseAds()
    {
        startBtn.gameObject.SetActive(true);
        adsBtn.gameObject.SetActive(true);
        creditsBtn.gameObject.SetActive(true);
        fbBtn.gameObject.SetActive(true);
        scoreBtn.gameObject.SetActive(true);
        dailyBtn.SetActive(true);
        rateUsBtn.SetActive(true);
        backnotitle.SetActive(false);

        adsInfo.gameObject.SetActive(false);
        adsXbtn.gameObject.SetActive(false);
        adsBuyBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the buy button and records the purchase in values.NO_ADS, which ShowAds checks before
    /// offering the button again.
    /// </summary>
    public void NoAdsHandler()
    {
        adsBuyBtn.gameObject.SetActive(false);
        values.NO_ADS = true;
    }

    /// <summary>
    /// Reached from Update once the menu buttons have finished sliding out on the way to the
    /// leaderboard; the leaderboard controls slide in after it returns.
    /// </summary>
    void ShowScore()
    {
        startBtn.gameObject.SetActive(false);
        adsBtn.gameObject.SetActive(false);
        creditsBtn.gameObject.SetActive(false);
        fbBtn.gameObject.SetActive(false);
        scoreBtn.gameObject.SetActive(false);
        dailyBtn.SetActive(false);
        rateUsBtn.SetActive(false);
        backnotitle.gameObject.SetActive(true);

        l_scores.SetActive(true);

        scoreback.SetActive(true);
        nameback.SetActive(true);

        scoredark.SetActive(true);

        // When the close click finishes while a close is requested, the rows, backgrounds and
        // username are cleared at once and needHideScore starts the slide-out; CloseScore runs
        // only after that slide ends.
        scoreCloseBtn.GetComponent<SkeletonAnimation>().AnimationState.Complete += delegate (Spine.TrackEntry trackEntry)
        {
            if (trackEntry.TrackIndex == 1)
            {
                if (fromScore)
                {
                    ClearScore();
                    scoreback.SetActive(false);
                    nameback.SetActive(false);
                    txt_username.text = string.Empty;
                    backnotitle.SetActive(false);

                    scoredark.SetActive(false);

                    needHideScore = true;
                }
            }
        };

        // Shows the label of whichever mode curscoremode holds, which is "3x3_daily" on a fresh
        // open.
        SetScoreMode();
    }

    /// <summary>
    /// Shows the current leaderboard mode as a pose of the frozen "gamemodes" animation; a key not
    /// listed keeps time 0, the same pose as "3x3_daily".
    /// </summary>
    void SetScoreMode()
    {
        Spine.TrackEntry trackEntry = scoremode.AnimationState.SetAnimation(0, "gamemodes", false);
        trackEntry.TimeScale = 0.0f;

        if (curscoremode == "3x3_daily")
        {
            trackEntry.TrackTime = 0f;
        }
        else if (curscoremode == "3x3_weekly")
        {
            trackEntry.TrackTime = 0.053333333f;
        }
        else if (curscoremode == "4x4_monthly")
        {
            trackEntry.TrackTime = 0.086666666f;
        }
        else if (curscoremode == "knight")
        {
            trackEntry.TrackTime = 0.12f;
        }
        else if (curscoremode == "wolf")
        {
            trackEntry.TrackTime = 0.15333333f;
        }
        else if (curscoremode == "necro")
        {
            trackEntry.TrackTime = 0.18666667f;
        }
        else if (curscoremode == "bers")
        {
            trackEntry.TrackTime = 0.22f;
        }
        else if (curscoremode == "valk")
        {
            trackEntry.TrackTime = 0.25333333f;
        }
    }

    /// <summary>
    /// Called by Update after the leaderboard controls have slid out; it resets mode and page, so
    /// the next open starts again on the first page of the daily board.
    /// </summary>
    void CloseScore()
    {
        l_scores.SetActive(false);
        backnotitle.SetActive(false);
        // Unlocks the score button, which also needs values.canLeaderboards before it will request
        // a board.
        values.canLeaderboards = true;

        curscoremode = "3x3_daily";
        cur_page = 0;

        ClearScore();

        startBtn.gameObject.SetActive(true);
        adsBtn.gameObject.SetActive(true);
        creditsBtn.gameObject.SetActive(true);
        fbBtn.gameObject.SetActive(true);
        scoreBtn.gameObject.SetActive(true);
        dailyBtn.SetActive(true);
        rateUsBtn.SetActive(true);
    }

    /// <summary>
    /// Swaps the leaderboard panel for the name keyboard; every open resets the keyboard to the
    /// letters layout at time 0.
    /// </summary>
    void ShowKeyboard()
    {
        l_scores.SetActive(false);
        k_keyboardMenu.SetActive(true);

        if (keyboardTrack == null)
        {
            keyboardTrack = keyboard_sk.AnimationState.SetAnimation(0, "idle", false);
        }

        keyboardTrack.TimeScale = 0.0f;
        keyboardTrack.TrackTime = 0.0f;

        keyboardMode = 1;
    }

    /// <summary>
    /// Returns to the leaderboard and saves the typed name only when it is 3 to 25 characters long;
    /// otherwise nothing is saved and the typed text stays in the field.
    /// </summary>
    void CloseKeyboard()
    {
        l_scores.SetActive(true);
        k_keyboardMenu.SetActive(false);

        int len = username_input.text.Length;
        if (len >= 3 && len <= 25)
        {
            values.SetUsername(username_input.text);
        }
    }

    /// <summary>
    /// Receives one page of leaderboard entries, draws at most 15 rows and re-enables leaderboard
    /// requests.
    /// </summary>
    public void DisplayScore(List<PlayerLeaderboardEntry> _score)
    {
        curScore = _score;
        // On null it returns before re-enabling values.canLeaderboards, so the flag keeps whatever
        // value the caller left it with.
        if (curScore == null)
        {
            return;
        }

        txt_username.text = values.myusername;
        string id = values.mypfid;

        int len = curScore.Count;
        // Only 15 rows are drawn; any entry beyond the 15th means another page exists and shows
        // the right arrow. For example 16 entries show the arrow and rows 0 to 14.
        if (len > 15) 
        {
            l_scoreright.SetActive(true);
            len = 15;
        }

        // The left arrow appears whenever the page does not start at 0; cur_page only moves in
        // steps of 15, so any value other than 0 means a previous page.
        if (cur_page >= 15)
        {
            l_scoreleft.SetActive(true);
        }

        for (int i = 0; i < len; i++)
        {
            // The signed-in player's row is found by matching PlayFabId and is tinted blue;
            // ClearScore resets the tint.
            if (curScore[i].PlayFabId == id)
            {
                playerName[i].color = new Color(59f / 255, 180f / 255, 1);
            }
            // Position is zero-based, so 1 is added for display; Position 0 shows as "1.".
            playerNumbs[i].text = ((curScore[i].Position + 1).ToString()) + ".";
            playerName[i].text = curScore[i].DisplayName;
            playerScore[i].text = (curScore[i].StatValue).ToString();
        }

        // Leaderboard buttons stay locked from the moment of a request until this point.
        values.canLeaderboards = true;
    }

    /// <summary>
    /// Empties all 15 rows, removes the highlight tint and hides both page arrows before a new page
    /// is requested or the board closes.
    /// </summary>
    void ClearScore()
    {
        l_scoreright.SetActive(false);
        l_scoreleft.SetActive(false);

        for (int i = 0; i < 15; i++)
        {
            playerName[i].color = new Color(255, 255, 255);
            playerNumbs[i].text = string.Empty;
            playerName[i].text = string.Empty;
            playerScore[i].text = string.Empty;
        }
    }

    /// <summary>
    /// Grants the daily reward, if one is due, then shows the 10-day reward screen for
    /// values.curDailyDay.
    /// </summary>
    void ShowDaily()
    {
        // An empty stored date means no reward has been claimed yet: the current day's reward is
        // granted without advancing the day and the time is stored.
        if (values.curDailyDate == string.Empty)
        {
            values.curDailyDate = System.DateTime.Now.ToString();

            // Direct grants: days 1, 4, 8 and 10 give 3000 coins, days 2 and 6 give 100 crystals;
            // days 3, 5, 7 and 9 grant nothing here and set a 15% bonus flag when the game starts.
            if (values.curDailyDay == 1 || values.curDailyDay == 4 || values.curDailyDay == 8 || values.curDailyDay == 10)
            {
                values.curCoins += 3000;
            }
            else if (values.curDailyDay == 2 || values.curDailyDay == 6)
            {
                values.curCrystals += 100;
            }
        }
        else
        {
            // The date is stored with DateTime.ToString and read back with Convert.ToDateTime,
            // both using the current culture.
            System.TimeSpan t = System.DateTime.Now - System.Convert.ToDateTime(values.curDailyDate);
            // More than 24 hours advances the day by one however long it has been; 72 hours still
            // moves one day. The tap on "daily btn" can open this screen within 24 hours, and then
            // nothing is granted.
            if (t.TotalHours > 24.0f)
            {
                values.curDailyDay++;
                // The cycle wraps after 10; for example day 10 becomes 11, is reset to 1 and
                // grants 3000 coins.
                if (values.curDailyDay > 10)
                {
                    values.curDailyDay = 1;
                }

                if (values.curDailyDay == 1 || values.curDailyDay == 4 || values.curDailyDay == 8 || values.curDailyDay == 10)
                {
                    values.curCoins += 3000;
                }
                else if (values.curDailyDay == 2 || values.curDailyDay == 6)
                {
                    values.curCrystals += 100;
                }

                values.curDailyDate = System.DateTime.Now.ToString();
            }
        }
        // Cleared on every open, so the start button stops diverting to the daily screen.
        values.canDailyReward = false;

        startBtn.gameObject.SetActive(false);
        adsBtn.gameObject.SetActive(false);
        creditsBtn.gameObject.SetActive(false);
        fbBtn.gameObject.SetActive(false);
        scoreBtn.gameObject.SetActive(false);
        dailyBtn.SetActive(false);
        rateUsBtn.SetActive(false);

        dailyMenu.SetActive(true);
        // The screen is built from frozen tracks 0 to 7, each showing a pose chosen by
        // values.curDailyDay.
        daily_sk.AnimationState.SetAnimation(0, "idle", false);
        Spine.TrackEntry trackEntry = daily_sk.AnimationState.SetAnimation(1, "current", false);
        trackEntry.TimeScale = 0.0f;
        // The "current" track repeats its five poses every five days, so day 1 and day 6 share
        // time 0 and day 5 and day 10 share 0.15333333.
        if (values.curDailyDay == 1 || values.curDailyDay == 6)
        {
            trackEntry.TrackTime = 0f;
        }
        else if (values.curDailyDay == 2 || values.curDailyDay == 7)
        {
            trackEntry.TrackTime = 0.053333333f;
        }
        else if (values.curDailyDay == 3 || values.curDailyDay == 8)
        {
            trackEntry.TrackTime = 0.086666666f;
        }
        else if (values.curDailyDay == 4 || values.curDailyDay == 9)
        {
            trackEntry.TrackTime = 0.12f;
        }
        else if (values.curDailyDay == 5 || values.curDailyDay == 10)
        {
            trackEntry.TrackTime = 0.15333333f;
        }

        // The "day1" track takes time 0 on day 1, 0.053333333 on days 2 to 5, 0.086666666 on day 6
        // and 0.12 on days 7 to 10.
        Spine.TrackEntry trackEntry2 = daily_sk.AnimationState.SetAnimation(2, "day1", false);
        trackEntry2.TimeScale = 0.0f;
        if (values.curDailyDay == 1)
        {
            trackEntry2.TrackTime = 0f;
        }
        else if (values.curDailyDay > 1 && values.curDailyDay < 6)
        {
            trackEntry2.TrackTime = 0.053333333f;
        }
        else if (values.curDailyDay == 6)
        {
            trackEntry2.TrackTime = 0.086666666f;
        }
        else if (values.curDailyDay > 6)
        {
            trackEntry2.TrackTime = 0.12f;
        }

        // The "day2" track follows the same four-step pattern shifted by one day: days 1-2, 3-5,
        // 6-7 and 8-10.
        Spine.TrackEntry trackEntry3 = daily_sk.AnimationState.SetAnimation(3, "day2", false);
        trackEntry3.TimeScale = 0.0f;
        if (values.curDailyDay == 1 || values.curDailyDay == 2)
        {
            trackEntry3.TrackTime = 0f;
        }
        else if (values.curDailyDay > 2 && values.curDailyDay < 6)
        {
            trackEntry3.TrackTime = 0.053333333f;
        }
        else if (values.curDailyDay == 6 || values.curDailyDay == 7)
        {
            trackEntry3.TrackTime = 0.086666666f;
        }
        else if (values.curDailyDay > 7)
        {
            trackEntry3.TrackTime = 0.12f;
        }

        // The "day3" track splits its four steps at days 1-3, 4-5, 6-8 and 9-10.
        Spine.TrackEntry trackEntry4 = daily_sk.AnimationState.SetAnimation(4, "day3", false);
        trackEntry4.TimeScale = 0.0f;
        if (values.curDailyDay > 0 && values.curDailyDay < 4)
        {
            trackEntry4.TrackTime = 0f;
        }
        else if (values.curDailyDay > 3 && values.curDailyDay < 6)
        {
            trackEntry4.TrackTime = 0.053333333f;
        }
        else if (values.curDailyDay > 5 && values.curDailyDay < 9)
        {
            trackEntry4.TrackTime = 0.086666666f;
        }
        else if (values.curDailyDay > 8)
        {
            trackEntry4.TrackTime = 0.12f;
        }

        // The "day4" track splits its four steps at days 1-4, 5, 6-9 and 10.
        Spine.TrackEntry trackEntry5 = daily_sk.AnimationState.SetAnimation(5, "day4", false);
        trackEntry5.TimeScale = 0.0f;
        if (values.curDailyDay > 0 && values.curDailyDay < 5)
        {
            trackEntry5.TrackTime = 0f;
        }
        else if (values.curDailyDay == 5)
        {
            trackEntry5.TrackTime = 0.053333333f;
        }
        else if (values.curDailyDay > 5 && values.curDailyDay < 10)
        {
            trackEntry5.TrackTime = 0.086666666f;
        }
        else if (values.curDailyDay == 10)
        {
            trackEntry5.TrackTime = 0.12f;
        }

        // The "day5" track has only two poses here: days 1-5 use time 0 and days 6-10 use
        // 0.086666666.
        Spine.TrackEntry trackEntry6 = daily_sk.AnimationState.SetAnimation(6, "day5", false);
        trackEntry6.TimeScale = 0.0f;
        if (values.curDailyDay > 0 && values.curDailyDay < 6)
        {
            trackEntry6.TrackTime = 0f;
        }
        else if (values.curDailyDay > 5 && values.curDailyDay < 11)
        {
            trackEntry6.TrackTime = 0.086666666f;
        }

        // The icon defaults to time 0.086666666, and each reward day below sets its own time
        // together with the text and its position.
        Spine.TrackEntry trackEntry7 = daily_sk.AnimationState.SetAnimation(7, "ico", false);
        trackEntry7.TimeScale = 0.0f;
        trackEntry7.TrackTime = 0.086666666f;
        // The text and icon match the grants in ShowDaily and the bonus flags set at game start;
        // every day from 1 to 10 falls into exactly one branch.
        if (values.curDailyDay == 1 || values.curDailyDay == 4 || values.curDailyDay == 8 || values.curDailyDay == 10)
        {
            description_txt.text = "3000";
            description_txt.transform.position = new Vector3(0f, -1.1f, 0);
            trackEntry7.TrackTime = 0.053333333f;
        }
        else if (values.curDailyDay == 2 || values.curDailyDay == 6)
        {
            description_txt.text = "100";
            description_txt.transform.position = new Vector3(0.1f, -1.1f, 0);
            trackEntry7.TrackTime = 0f;
        }
        else if (values.curDailyDay == 3 || values.curDailyDay == 9)
        {
            description_txt.text = "15 % more gold for 24 hours!";
            description_txt.transform.position = new Vector3(0.5f, -1.1f, 0);
            trackEntry7.TrackTime = 0.086666666f;
        }
        else if (values.curDailyDay == 5)
        {
            description_txt.text = "15 % more crystals for 24 hours!";
            description_txt.transform.position = new Vector3(0.5f, -1.1f, 0);
            trackEntry7.TrackTime = 0.086666666f;
        }
        else if (values.curDailyDay == 7)
        {
            description_txt.text = "15 % more exp for 24 hours!";
            description_txt.transform.position = new Vector3(0.5f, -1.1f, 0);
            trackEntry7.TrackTime = 0.086666666f;
        }
    }

    /// <summary>
    /// When the screen was opened by the start button, closing it goes straight to the game scene
    /// and leaves the menu hidden; otherwise the menu buttons come back.
    /// </summary>
    void CloseDaily()
    {
        if (needStartGame)
        {
            SceneController.Instance.ChangeScene(4);
        }
        else
        {
            startBtn.gameObject.SetActive(true);
            adsBtn.gameObject.SetActive(true);
            creditsBtn.gameObject.SetActive(true);
            fbBtn.gameObject.SetActive(true);
            scoreBtn.gameObject.SetActive(true);
            dailyBtn.SetActive(true);
            rateUsBtn.SetActive(true);

            dailyMenu.SetActive(false);
        }
    }

    /// <summary>
    /// Each frame runs the slide-in and slide-out moves, the score-button unfreeze, the start and
    /// exit cooldowns, then hit-tests a tap; the Escape quit returns before tap handling.
    /// </summary>
    void Update()
    {
        // During the first 0.5 s the menu is held still; only after that do the slide-ins below
        // run.
        if (canStartMenu == false)
        {
            if (startMenuCount < 0f)
            {
                canStartMenu = true;
            }
            else
            {
                startMenuCount -= Time.deltaTime;
            }
        }
        else
        {
            if (needScoreStart)
            {
                // Lerp with a factor of 8×deltaTime closes a fixed share of the remaining distance
                // each frame (about 13% at 60 fps), so the move eases out and never quite arrives
                // on its own.
                scoreBtn.gameObject.transform.position = Vector3.Lerp(scoreBtn.gameObject.transform.position, scoreTargetPos, 8.0f * Time.deltaTime);
                adsBtn.gameObject.transform.position = Vector3.Lerp(adsBtn.gameObject.transform.position, adsTargetPos, 8.0f * Time.deltaTime);
                startBtn.gameObject.transform.position = Vector3.Lerp(startBtn.gameObject.transform.position, startTargetPos, 8.0f * Time.deltaTime);
                // Only the start button's distance decides when to snap all three buttons, so the
                // score and ads buttons may jump the last small gap.
                if (Vector3.Distance(startBtn.gameObject.transform.position, startTargetPos) < 0.01f)
                {
                    scoreBtn.gameObject.transform.position = scoreTargetPos;
                    adsBtn.gameObject.transform.position = adsTargetPos;
                    startBtn.gameObject.transform.position = startTargetPos;

                    needScoreStart = false;
                }
            }

            if (needFbStart)
            {
                fbBtn.gameObject.transform.position = Vector3.Lerp(fbBtn.gameObject.transform.position, fbTargetPos, 8.0f * Time.deltaTime);
                if (Vector3.Distance(fbBtn.gameObject.transform.position, fbTargetPos) < 0.01f)
                {
                    fbBtn.gameObject.transform.position = fbTargetPos;

                    needFbStart = false;
                }
            }

            // The credits button first waits out credCount, then moves like the others; clamping
            // the counter to 0 keeps it in the moving branch on later frames.
            if (needCredStart)
            {
                if (credCount <= 0f)
                {
                    credCount = 0f;

                    creditsBtn.gameObject.transform.position = Vector3.Lerp(creditsBtn.gameObject.transform.position, credTargetPos, 8.0f * Time.deltaTime);
                    if (Vector3.Distance(creditsBtn.gameObject.transform.position, credTargetPos) < 0.01f)
                    {
                        creditsBtn.gameObject.transform.position = credTargetPos;

                        needCredStart = false;
                    }
                }
                else
                {
                    credCount -= Time.deltaTime;
                }
            }

            if (needDailyStart)
            {
                if (dailyCount <= 0f)
                {
                    dailyCount = 0f;

                    dailyBtn.transform.position = Vector3.Lerp(dailyBtn.transform.position, dailyTargetPos, 8.0f * Time.deltaTime);
                    if (Vector3.Distance(dailyBtn.transform.position, dailyTargetPos) < 0.01f)
                    {
                        dailyBtn.transform.position = dailyTargetPos;

                        needDailyStart = false;
                    }
                }
                else
                {
                    dailyCount -= Time.deltaTime;
                }
            }

            // The rate-us button has the longest delay; when it snaps, cangoto is set so the
            // leaderboard can be opened.
            if (needRateUsStart)
            {
                if (rateUsCount <= 0f)
                {
                    rateUsCount = 0f;

                    rateUsBtn.transform.position = Vector3.Lerp(rateUsBtn.transform.position, rateUsTargetPos, 8.0f * Time.deltaTime);
                    if (Vector3.Distance(rateUsBtn.transform.position, rateUsTargetPos) < 0.01f)
                    {
                        rateUsBtn.transform.position = rateUsTargetPos;

                        needRateUsStart = false;
                        cangoto = true;
                    }
                }
                else
                {
                    rateUsCount -= Time.deltaTime;
                }
            }
        }

        // Slides every menu button back to its begin position; the start button's distance decides
        // when all seven snap, and when the score screen was requested, ShowScore runs and the
        // leaderboard controls start sliding in.
        if (needHideStart)
        {
            scoreBtn.gameObject.transform.position = Vector3.Lerp(scoreBtn.gameObject.transform.position, scoreBeginPos, 8.0f * Time.deltaTime);
            adsBtn.gameObject.transform.position = Vector3.Lerp(adsBtn.gameObject.transform.position, adsBeginPos, 8.0f * Time.deltaTime);
            startBtn.gameObject.transform.position = Vector3.Lerp(startBtn.gameObject.transform.position, startBeginPos, 8.0f * Time.deltaTime);

            fbBtn.gameObject.transform.position = Vector3.Lerp(fbBtn.gameObject.transform.position, fbBeginPos, 8.0f * Time.deltaTime);
            creditsBtn.gameObject.transform.position = Vector3.Lerp(creditsBtn.gameObject.transform.position, credBeginPos, 8.0f * Time.deltaTime);
            dailyBtn.transform.position = Vector3.Lerp(dailyBtn.transform.position, dailyBeginPos, 8.0f * Time.deltaTime);
            rateUsBtn.transform.position = Vector3.Lerp(rateUsBtn.transform.position, rateUsBeginPos, 8.0f * Time.deltaTime);

            if (Vector3.Distance(startBtn.gameObject.transform.position, startBeginPos) < 0.01f)
            {
                // gotoScore is cleared before ShowScore runs, so a later slide-out cannot open the
                // board a second time.
                if (gotoScore)
                {
                    gotoScore = false;

                    ShowScore();

                    needChangeStart = true;
                    needFindStart = true;
                    needScoreCloseStart = true;
                }

                scoreBtn.gameObject.transform.position = scoreBeginPos;
                adsBtn.gameObject.transform.position = adsBeginPos;
                startBtn.gameObject.transform.position = startBeginPos;

                fbBtn.gameObject.transform.position = fbBeginPos;
                creditsBtn.gameObject.transform.position = credBeginPos;
                dailyBtn.transform.position = dailyBeginPos;
                rateUsBtn.transform.position = rateUsBeginPos;

                needHideStart = false;
            }
        }

        // Slides the leaderboard controls out, judged by the change-name button; once a close is
        // confirmed, CloseScore runs and the main menu slide-in restarts with its delays reset.
        if (needHideScore)
        {
            changeNameBtn.transform.position = Vector3.Lerp(changeNameBtn.transform.position, changeBeginPos, 8.0f * Time.deltaTime);
            findMeBtn.transform.position = Vector3.Lerp(findMeBtn.transform.position, findBeginPos, 8.0f * Time.deltaTime);
            scoreCloseBtn.transform.position = Vector3.Lerp(scoreCloseBtn.transform.position, scoreCloseBeginPos, 8.0f * Time.deltaTime);

            leftModeBtn.transform.position = Vector3.Lerp(leftModeBtn.transform.position, leftBeginPos, 8.0f * Time.deltaTime);
            rightModeBtn.transform.position = Vector3.Lerp(rightModeBtn.transform.position, rightBeginPos, 8.0f * Time.deltaTime);
            modesBtn.transform.position = Vector3.Lerp(modesBtn.transform.position, modesBeginPos, 8.0f * Time.deltaTime);

            if (Vector3.Distance(changeNameBtn.transform.position, changeBeginPos) < 0.01f)
            {
                if (fromScore)
                {
                    fromScore = false;

                    CloseScore();

                    needScoreStart = true;
                    needFbStart = true;
                    needCredStart = true;
                    needDailyStart = true;
                    needRateUsStart = true;

                    // Restores the staggered delays so the side buttons cascade in again in the
                    // same order.
                    credCount = 0.15f;
                    dailyCount = 0.3f;
                    rateUsCount = 0.45f;
                }

                changeNameBtn.transform.position = changeBeginPos;
                findMeBtn.transform.position = findBeginPos;
                scoreCloseBtn.transform.position = scoreCloseBeginPos;

                leftModeBtn.transform.position = leftBeginPos;
                rightModeBtn.transform.position = rightBeginPos;
                modesBtn.transform.position = modesBeginPos;

                needHideScore = false;
            }
        }

        // The change-name button and the three mode controls move together and snap when the
        // change-name button is within 0.01.
        if (needChangeStart)
        {
            changeNameBtn.transform.position = Vector3.Lerp(changeNameBtn.transform.position, changeTargetPos, 8.0f * Time.deltaTime);

            leftModeBtn.transform.position = Vector3.Lerp(leftModeBtn.transform.position, leftModeTargetPos, 8.0f * Time.deltaTime);
            rightModeBtn.transform.position = Vector3.Lerp(rightModeBtn.transform.position, rightModeTargetPos, 8.0f * Time.deltaTime);
            modesBtn.transform.position = Vector3.Lerp(modesBtn.transform.position, modesTargetPos, 8.0f * Time.deltaTime);

            if (Vector3.Distance(changeNameBtn.transform.position, changeTargetPos) < 0.01f)
            {
                changeNameBtn.transform.position = changeTargetPos;

                leftModeBtn.transform.position = leftModeTargetPos;
                rightModeBtn.transform.position = rightModeTargetPos;
                modesBtn.transform.position = modesTargetPos;

                needChangeStart = false;
            }
        }

        // The find button follows after findCount, which Update counts down to 0 and leaves at 0.
        if (needFindStart)
        {
            if (findCount <= 0f)
            {
                findCount = 0f;

                findMeBtn.transform.position = Vector3.Lerp(findMeBtn.transform.position, findTargetPos, 8.0f * Time.deltaTime);
                if (Vector3.Distance(findMeBtn.transform.position, findTargetPos) < 0.01f)
                {
                    findMeBtn.transform.position = findTargetPos;

                    needFindStart = false;
                }
            }
            else
            {
                findCount -= Time.deltaTime;
            }
        }

        // The close button moves last; cangoto is set when it arrives, so the board cannot be
        // closed before it has finished opening.
        if (needScoreCloseStart)
        {
            if (scoreCloseCount <= 0f)
            {
                scoreCloseCount = 0f;

                scoreCloseBtn.transform.position = Vector3.Lerp(scoreCloseBtn.transform.position, scoreCloseTargetPos, 8.0f * Time.deltaTime);
                if (Vector3.Distance(scoreCloseBtn.transform.position, scoreCloseTargetPos) < 0.01f)
                {
                    cangoto = true;
                    scoreCloseBtn.transform.position = scoreCloseTargetPos;

                    needScoreCloseStart = false;
                }
            }
            else
            {
                scoreCloseCount -= Time.deltaTime;
            }
        }

        // Unfreezes the score button's idle track the first time leaderboards are available; once
        // TimeScale is 1 this check no longer applies.
        if (scoreTrack.TimeScale == 0.0f)
        {
            if (values.canLeaderboards)
            {
                scoreTrack.TimeScale = 1.0f;
            }
        }

        // Whenever values.canStartPlay is false, it is set back to true after 2 s and the counter
        // is reset for the next time.
        if (values.canStartPlay == false)
        {
            if (startCount <= 0f)
            {
                startCount = 2f;
                values.canStartPlay = true;
            }
            else
            {
                startCount -= Time.deltaTime;
            }
        }

        if (canExit == false)
        {
            if (exitCount <= 0f)
            {
                exitCount = 1f;
                canExit = true;
            }
            else
            {
                exitCount -= Time.deltaTime;
            }
        }

        // Escape quits only while the start button is active, which means the main menu is showing
        // and no overlay is open.
        if (canExit)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (startBtn.gameObject.activeSelf)
                {
                    Application.Quit();
                    return;
                }
            }
        }


        // tap2 and startTouch come from MyInputManager; the touch is turned into a world point and
        // a 2D ray along the camera's forward axis finds the collider under it.
        if (MyInputManager.Instance.tap2)
        {
            Vector3 right = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
            Vector2 touchPos = new Vector2(right.x, right.y);

            RaycastHit2D hits = Physics2D.Raycast(touchPos, Camera.main.transform.forward);
            if (hits.collider != null)
            {
                // Taps are told apart by GameObject name, so renaming an object in the scene
                // disconnects its handler.
                if (hits.transform.name == "start btn")
                {
                    if (switchMenu == false)
                    {
                        if (values.canStartPlay)
                        {
                            // If a daily reward is due, because none was ever claimed or more than
                            // 24 hours have passed, the daily screen opens instead, with
                            // needStartGame set so closing it loads the game. A due flag within 24
                            // hours falls through to a normal start.
                            if (values.canDailyReward)
                            {
                                if (values.curDailyDate == string.Empty)
                                {
                                    needStartGame = true;
                                    ShowDaily();
                                    return;
                                }
                                else
                                {
                                    System.TimeSpan t = System.DateTime.Now - System.Convert.ToDateTime(values.curDailyDate);
                                    if (t.TotalHours > 24.0f)
                                    {
                                        needStartGame = true;
                                        ShowDaily();
                                        return;
                                    }
                                }
                            }

                            // Only the click animation starts here; the scene change happens in
                            // the Complete handler registered in Start when this track-1 animation
                            // ends.
                            switchMenu = true;
                            AudioManager.instance.PlaySound("Click");
                            startBtn.AnimationState.SetAnimation(1, "btn_click", false);

                            // The 15% bonus for the current daily day is set as the game starts,
                            // matching the descriptions shown on the daily screen for days 3, 9, 5
                            // and 7.
                            if (values.curDailyDay == 3 || values.curDailyDay == 9)
                            {
                                values.bonusGold15 = true;
                            }
                            else if (values.curDailyDay == 5)
                            {
                                values.bonusCrystals15 = true;
                            }
                            else if (values.curDailyDay == 7)
                            {
                                values.bonusExp15 = true;
                            }
                        }
                    }
                }
                else if (hits.transform.name == "credits btn")
                {
                    if (switchMenu == false)
                    {
                        AudioManager.instance.PlaySound("Click");
                        ShowCredits();
                    }
                }
                else if (hits.transform.name == "credits x btn")
                {
                    AudioManager.instance.PlaySound("Click");
                    CloseCredits();
                }
                else if (hits.transform.name == "ads btn")
                {
                    if (switchMenu == false)
                    {
                        AudioManager.instance.PlaySound("Click");
                        ShowAds();
                    }
                }
                else if (hits.transform.name == "ads x btn")
                {
                    AudioManager.instance.PlaySound("Click");
                    CloseAds();
                }
                else if (hits.transform.name == "fb btn")
                {
                    AudioManager.instance.PlaySound("Click");
                    // Fires the AnalyticsTracker component attached to the button, then opens the
                    // external page.
                    fbBtn.GetComponent<AnalyticsTracker>().TriggerEvent();

                    Application.OpenURL("https://community.example/groups/cards-players/");
                }
                else if (hits.transform.name == "google play" || hits.transform.name == "HiddenBonus")
                {
                }
                else if (hits.transform.name == "ads buy btn")
                {
                    // The purchase is made by the Complete handler that ShowAds added, once this
                    // click animation ends.
                    AudioManager.instance.PlaySound("Click");
                    adsBuyBtn.AnimationState.SetAnimation(1, "btn_click", false);
                }
                else if (hits.transform.name == "restore btn")
                {
                    AudioManager.instance.PlaySound("Click");
                    restoreBtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(1, "btn_click", false);
                    // The click animation and the restore request start together; nothing waits
                    // for the animation here.
                    iapManager.RestorePurchases();
                }
                else if (hits.transform.name == "score btn")
                {
                    // Opening needs leaderboards available, no open already under way and no slide
                    // in progress; the first daily page is requested now, so the data can load
                    // while the menu slides out.
                    if (values.canLeaderboards && gotoScore == false)
                    {
                        if (cangoto)
                        {
                            cangoto = false;
                            AudioManager.instance.PlaySound("Click");
                            scoreBtn.AnimationState.SetAnimation(1, "btn_click", false);

                            gotoScore = true;
                            values.GetLeaderboard("3x3_dailyTop", cur_page, cur_page + 16);
                        }
                    }
                }
                else if (hits.transform.name == "score x btn")
                {
                    // Sets fromScore so the Complete handler added in ShowScore starts the close
                    // when this click animation ends.
                    if (fromScore == false)
                    {
                        if (cangoto)
                        {
                            cangoto = false;

                            scoreCloseBtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(1, "btn_click", false);
                            fromScore = true;
                        }
                    }
                }
                else if (hits.transform.name == "daily btn")
                {
                    ShowDaily();
                }
                else if (hits.transform.name == "rate us btn")
                {
                    // Opens the store page for the app through a market URI.
                    Application.OpenURL("market://details?id=com.example.cardgame");
                }
                else if (hits.transform.name == "close_daily")
                {
                    CloseDaily();
                }
                else if (hits.transform.name == "mode_right")
                {
                    // The right arrow steps through modes in the order daily, weekly, monthly,
                    // knight, wolf, necro, valk, bers and back to daily; requests stay locked
                    // until DisplayScore returns the new page.
                    if (values.canLeaderboards)
                    {
                        rightModeBtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(1, "btn_click", false);
                        modesBtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(1, "swap_mode", false);

                        values.canLeaderboards = false;

                        ClearScore();
                        cur_page = 0;

                        if (curscoremode == "3x3_daily")
                        {
                            curscoremode = "3x3_weekly";
                            values.GetLeaderboard("3x3_weeklyTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "3x3_weekly")
                        {
                            curscoremode = "4x4_monthly";
                            values.GetLeaderboard("4x4_monthlyTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "4x4_monthly")
                        {
                            curscoremode = "knight";
                            values.GetLeaderboard("knightTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "knight")
                        {
                            curscoremode = "wolf";
                            values.GetLeaderboard("werewolfTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "wolf")
                        {
                            curscoremode = "necro";
                            values.GetLeaderboard("necromancerTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "necro")
                        {
                            curscoremode = "valk";
                            values.GetLeaderboard("valkyrieTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "valk")
                        {
                            curscoremode = "bers";
                            values.GetLeaderboard("berserkerTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "bers")
                        {
                            curscoremode = "3x3_daily";
                            values.GetLeaderboard("3x3_dailyTop", cur_page, cur_page + 16);
                        }

                        SetScoreMode();
                    }
                }
                else if (hits.transform.name == "mode_left")
                {
                    // The left arrow walks the same cycle backwards, so "3x3_daily" wraps to
                    // "bers".
                    if (values.canLeaderboards)
                    {
                        leftModeBtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(1, "btn_click", false);
                        modesBtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(1, "swap_mode", false);

                        ClearScore();

                        values.canLeaderboards = false;
                        cur_page = 0;

                        if (curscoremode == "3x3_daily")
                        {
                            curscoremode = "bers";
                            values.GetLeaderboard("berserkerTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "3x3_weekly")
                        {
                            curscoremode = "3x3_daily";
                            values.GetLeaderboard("3x3_dailyTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "4x4_monthly")
                        {
                            curscoremode = "3x3_weekly";
                            values.GetLeaderboard("3x3_weeklyTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "knight")
                        {
                            curscoremode = "4x4_monthly";
                            values.GetLeaderboard("4x4_monthlyTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "wolf")
                        {
                            curscoremode = "knight";
                            values.GetLeaderboard("knightTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "necro")
                        {
                            curscoremode = "wolf";
                            values.GetLeaderboard("werewolfTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "valk")
                        {
                            curscoremode = "necro";
                            values.GetLeaderboard("necromancerTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "bers")
                        {
                            curscoremode = "valk";
                            values.GetLeaderboard("valkyrieTop", cur_page, cur_page + 16);
                        }

                        SetScoreMode();
                    }
                }
                else if (hits.transform.name == "score_right")
                {
                    // Moves one page forward; for example cur_page 0 becomes 15 and asks for the
                    // board from 15 with an end of 31. The right arrow is only visible when the
                    // previous page had more than 15 entries.
                    if (values.canLeaderboards)
                    {
                        ClearScore();
                        values.canLeaderboards = false;
                        cur_page += 15;

                        if (curscoremode == "3x3_daily")
                        {
                            values.GetLeaderboard("3x3_dailyTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "3x3_weekly")
                        {
                            values.GetLeaderboard("3x3_weeklyTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "4x4_monthly")
                        {
                            values.GetLeaderboard("4x4_monthlyTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "knight")
                        {
                            values.GetLeaderboard("knightTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "wolf")
                        {
                            values.GetLeaderboard("werewolfTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "necro")
                        {
                            values.GetLeaderboard("necromancerTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "bers")
                        {
                            values.GetLeaderboard("berserkerTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "valk")
                        {
                            values.GetLeaderboard("valkyrieTop", cur_page, cur_page + 16);
                        }
                    }
                }
                else if (hits.transform.name == "score_left")
                {
                    // Moves one page back; the left arrow is only shown when cur_page is not 0, so
                    // this cannot start from the first page.
                    if (values.canLeaderboards)
                    {
                        ClearScore();
                        values.canLeaderboards = false;
                        cur_page -= 15;

                        if (curscoremode == "3x3_daily")
                        {
                            values.GetLeaderboard("3x3_dailyTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "3x3_weekly")
                        {
                            values.GetLeaderboard("3x3_weeklyTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "4x4_monthly")
                        {
                            values.GetLeaderboard("4x4_monthlyTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "knight")
                        {
                            values.GetLeaderboard("knightTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "wolf")
                        {
                            values.GetLeaderboard("werewolfTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "necro")
                        {
                            values.GetLeaderboard("necromancerTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "bers")
                        {
                            values.GetLeaderboard("berserkerTop", cur_page, cur_page + 16);
                        }
                        else if (curscoremode == "valk")
                        {
                            values.GetLeaderboard("valkyrieTop", cur_page, cur_page + 16);
                        }
                    }
                }
                else if (hits.transform.name == "findMe")
                {
                    // Asks for 15 entries around the signed-in player in the current mode;
                    // cur_page is not changed, so the page arrows still follow its earlier value.
                    if (values.canLeaderboards)
                    {
                        findMeBtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(1, "btn_click", false);

                        ClearScore();
                        values.canLeaderboards = false;

                        if (curscoremode == "3x3_daily")
                        {
                            values.GetLeaderboardAroundPlayer("3x3_dailyTop", 15);
                        }
                        else if (curscoremode == "3x3_weekly")
                        {
                            values.GetLeaderboardAroundPlayer("3x3_weeklyTop", 15);
                        }
                        else if (curscoremode == "4x4_monthly")
                        {
                            values.GetLeaderboardAroundPlayer("4x4_monthlyTop", 15);
                        }
                        else if (curscoremode == "knight")
                        {
                            values.GetLeaderboardAroundPlayer("knightTop", 15);
                        }
                        else if (curscoremode == "wolf")
                        {
                            values.GetLeaderboardAroundPlayer("werewolfTop", 15);
                        }
                        else if (curscoremode == "necro")
                        {
                            values.GetLeaderboardAroundPlayer("necromancerTop", 15);
                        }
                        else if (curscoremode == "bers")
                        {
                            values.GetLeaderboardAroundPlayer("berserkerTop", 15);
                        }
                        else if (curscoremode == "valk")
                        {
                            values.GetLeaderboardAroundPlayer("valkyrieTop", 15);
                        }
                    }
                }
                else if (hits.transform.name == "changeName")
                {
                    // The name keyboard opens only while no leaderboard request is pending.
                    if (values.canLeaderboards)
                    {
                        ShowKeyboard();
                    }
                }
                else if (hits.transform.name == "close_keyboard")
                {
                    CloseKeyboard();
                }
                else if (hits.transform.name == "ag_logo")
                {

                }
                else if (hits.transform.name == "abc")
                {
                    // Switches between the letter and symbol layouts by moving the frozen keyboard
                    // track to the matching pose; nothing happens before the first ShowKeyboard
                    // has created the track.
                    if (keyboardTrack != null)
                    {
                        if (keyboardMode == 1)
                        {
                            keyboardMode = 2;
                            keyboardTrack.TrackTime = 0.053333333f;
                        }
                        else if (keyboardMode == 2)
                        {
                            keyboardMode = 1;
                            keyboardTrack.TrackTime = 0f;
                        }
                    }
                }
                else if (hits.transform.name == "a")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "a";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "1";
                    }
                }
                else if (hits.transform.name == "b")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "b";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "2";
                    }
                }
                else if (hits.transform.name == "c")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "c";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "3";
                    }
                }
                else if (hits.transform.name == "d")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "d";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "4";
                    }
                }
                else if (hits.transform.name == "e")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "e";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "5";
                    }
                }
                else if (hits.transform.name == "f")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "f";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "6";
                    }
                }
                else if (hits.transform.name == "g")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "g";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "7";
                    }
                }
                else if (hits.transform.name == "h")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "h";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "8";
                    }
                }
                else if (hits.transform.name == "i")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "i";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "9";
                    }
                }
                else if (hits.transform.name == "j")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "j";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "0";
                    }
                }
                else if (hits.transform.name == "k")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "k";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += ".";
                    }
                }
                else if (hits.transform.name == "l")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "l";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += ",";
                    }
                }
                else if (hits.transform.name == "m")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "m";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += ";";
                    }
                }
                else if (hits.transform.name == "n")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "n";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += ":";
                    }
                }
                else if (hits.transform.name == "o")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "o";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "-";
                    }
                }
                else if (hits.transform.name == "p")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "p";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "_";
                    }
                }
                else if (hits.transform.name == "q")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "q";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "(";
                    }
                }
                else if (hits.transform.name == "r")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "r";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += ")";
                    }
                }
                else if (hits.transform.name == "s")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "s";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "<";
                    }
                }
                else if (hits.transform.name == "t")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "t";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += ">";
                    }
                }
                else if (hits.transform.name == "u")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "u";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "?";
                    }
                }
                else if (hits.transform.name == "v")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "v";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "*";
                    }
                }
                else if (hits.transform.name == "w")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "w";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "!";
                    }
                }
                else if (hits.transform.name == "x")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "x";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "^";
                    }
                }
                else if (hits.transform.name == "y")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "y";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "&";
                    }
                }
                else if (hits.transform.name == "z")
                {
                    if (keyboardMode == 1)
                    {
                        username_input.text += "z";
                    }
                    else if (keyboardMode == 2)
                    {
                        username_input.text += "$";
                    }
                }
                else if (hits.transform.name == "backsp")
                {
                    // Removes the last character, and does nothing when the field is already
                    // empty.
                    if (username_input.text.Length > 0)
                    {
                        username_input.text = username_input.text.Remove(username_input.text.Length - 1); 
                    }
                }
            }
        }
    }
}
