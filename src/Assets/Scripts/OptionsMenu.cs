/*
 * Drives an options overlay drawn by one Spine skeleton, in which every control is a separate
 * animation track and taps are matched by a 2D raycast in Update. Start reads shared settings from
 * the GameValues component on SceneController. It then freezes the label and button-layout tracks
 * at poses chosen from the language and the type field, and subscribes to the Complete event.
 * Update toggles the sound and music flags, moves the language code through SwitchNextLang or
 * SwitchPrevLang (both end by calling SetLang), and starts closing. The Complete handler later
 * destroys the menu and, after the home button, ends the game and changes scene.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.SceneManagement;

public class OptionsMenu : MonoBehaviour {


    public GameObject background;

    public GameObject close1btn;
    public GameObject close2btn;
    public GameObject homebtn;

    private SkeletonAnimation skanim;
    /// <summary>
    /// Set only by the home button; it tells the Complete handler to end the game and load scene 4
    /// once the menu is destroyed.
    /// </summary>
    private bool needHome;
    private GameValues values;
    /// <summary>
    /// Track entries are kept so their time can be changed later; labelTrack is moved whenever the
    /// language changes.
    /// </summary>
    private TrackEntry typeTrack;
    private TrackEntry labelTrack;
    private TrackEntry soundsTrack;
    private TrackEntry musicTrack;
    /// <summary>
    /// Track time that selects the label pose for the current language; SetLang writes it and it is
    /// copied into labelTrack.
    /// </summary>
    private float labelFrame;

    /// <summary>
    /// Layout mode set in the Inspector. Type 1 hides close2btn and homebtn, and type 2 hides
    /// close1btn and moves the button track to another pose. In Update it also decides whether
    /// turning music on may start the menu theme (1) or the game song (2).
    /// </summary>
    public int type=1;

    /// <summary>
    /// Cleared by any close or home tap so those controls act once. Once it is false, the next
    /// Complete event from any track destroys the menu.
    /// </summary>
    private bool canClose=true;
    /// <summary>
    /// Debounce flags for the language arrows. They are cleared on tap and restored when the click
    /// animation on track 5 or 6 completes.
    /// </summary>
    private bool canRight = true;
    private bool canLeft = true;

    /// <summary>
    /// Maps values.cur_lang to a fixed time on the label track. A code that is not listed leaves
    /// labelFrame unchanged, so the label keeps its previous pose.
    /// </summary>
    void SetLang()
    {
        if (values.cur_lang == "en")
        {
            labelFrame = 0f;
        }
        else if (values.cur_lang == "ua")
        {
            labelFrame = 0.053333335f;
        }
        else if (values.cur_lang == "ru")
        {
            labelFrame = 0.086666666f;
        }
        else if (values.cur_lang == "pl")
        {
            labelFrame = 0.12f;
        }
        else if (values.cur_lang == "sp")
        {
            labelFrame = 0.15333334f;
        }
        else if (values.cur_lang == "sb")
        {
            labelFrame = 0.18666667f;
        }
        else if (values.cur_lang == "fn")
        {
            labelFrame = 0.22f;
        }
        else if (values.cur_lang == "pt")
        {
            labelFrame = 0.25333333f;
        }
        else if (values.cur_lang == "ro")
        {
            labelFrame = 0.2866667f;
        }
        else if (values.cur_lang == "it")
        {
            labelFrame = 0.32000002f;
        }
    }

    void Start () {
        // Settings live on the SceneController object, so that singleton must exist before Start
        // runs; every method below reads values.
        values = SceneController.Instance.GetComponent<GameValues>();
        // Forces normal speed while the menu is open; the close_2 path restores
        // values.targetTimeScale on leaving.
        Time.timeScale = 1;
        SetLang();
        // Init Anim
        skanim = GetComponent<SkeletonAnimation>();
        labelTrack = skanim.AnimationState.SetAnimation(1, "label_idle", false);
        // TimeScale 0 stops the track from advancing, so TrackTime works as a pose selector rather
        // than a playback position.
        labelTrack.TimeScale = 0;
        labelTrack.TrackTime = labelFrame;
        typeTrack = skanim.AnimationState.SetAnimation(2, "buttons_2", false);
        typeTrack.TimeScale = 0;

        // A type other than 1 or 2 leaves every button active and the layout track at its start.
        if (type == 1)
        {
            typeTrack.TrackTime = 0;
            close2btn.SetActive(false);
            homebtn.SetActive(false);
        }
        else if (type == 2)
        {
            typeTrack.TrackTime = 0.053333335f;

            close1btn.SetActive(false);
        }


        // SOUNDS
        if (values.isSounds)
        {
            soundsTrack = skanim.AnimationState.SetAnimation(3, "sounds_click_on", false);
            // Starts the track 9.6 s in rather than at 0, so the on or off state appears without
            // the click being played from its beginning.
            soundsTrack.TrackTime = 9.6f;
        }
        else
        {
            soundsTrack = skanim.AnimationState.SetAnimation(3, "sounds_click_off", false);
            soundsTrack.TrackTime = 9.6f;
        }


        // MUSIC
        if (values.isMusic)
        {
            musicTrack = skanim.AnimationState.SetAnimation(4, "music_click_on", false);
            musicTrack.TrackTime = 9.6f;
        }
        else
        {
            musicTrack = skanim.AnimationState.SetAnimation(4, "music_click_off", false);
            musicTrack.TrackTime = 9.6f;
        }


        // The handler receives completions from every track. Once canClose is false, the first
        // track to complete destroys the menu, not only the close animation on track 0.
        skanim.AnimationState.Complete += delegate (TrackEntry trackEntry) {
            if (!canClose)
            {

                Destroy(gameObject);
                // Destroy takes effect at the end of the frame, so the EndGame call and the scene
                // change below still run in this call.
                if(needHome)
                {
                    CardManager.Instance.EndGame(false);
                    SceneController.Instance.ChangeScene(4);
                }

            }

            // Re-enables the right arrow once its click animation on track 5 has played through;
            // track 6 does the same for the left arrow.
            if (trackEntry.TrackIndex == 5 && !canRight)
            {
                canRight = true;
            }
            if (trackEntry.TrackIndex == 6 && !canLeft)
            {

                canLeft = true;
            }
        };
    }

    /// <summary>
    /// Advances the language in the order en, ru, ua, pl, sp, sb, fn, pt, ro, it and back to en; an
    /// unknown code stays as it is. The label track is then moved to the pose for the new code.
    /// </summary>
    void SwitchNextLang()
    {
        if (values.cur_lang == "en")
        {
            values.cur_lang = "ru";
        }
        else if (values.cur_lang == "ru")
        {
            values.cur_lang = "ua";
        }
        else if (values.cur_lang == "ua")
        {
            values.cur_lang = "pl";
        }

        else if (values.cur_lang == "pl")
        {
            values.cur_lang = "sp";
        }
        else if (values.cur_lang == "sp")
        {
            values.cur_lang = "sb";
        }
        else if (values.cur_lang == "sb")
        {
            values.cur_lang = "fn";
        }
        else if (values.cur_lang == "fn")
        {
            values.cur_lang = "pt";
        }
        else if (values.cur_lang == "pt")
        {
            values.cur_lang = "ro";
        }
        else if (values.cur_lang == "ro")
        {
            values.cur_lang = "it";
        }
        else if (values.cur_lang == "it")
        {
            values.cur_lang = "en";
        }
        SetLang();
        labelTrack.TrackTime = labelFrame;
    }

    /// <summary>
    /// Walks the SwitchNextLang cycle in reverse, so pressing left after right returns to the
    /// starting code.
    /// </summary>
    void SwitchPrevLang()
    {
        if(values.cur_lang=="en")
        {
            values.cur_lang = "it";
        }
        else if (values.cur_lang == "it")
        {
            values.cur_lang = "ro";
        }
        else if (values.cur_lang == "ro")
        {
            values.cur_lang = "pt";
        }
        else if (values.cur_lang == "pt")
        {
            values.cur_lang = "fn";
        }
        else if (values.cur_lang == "fn")
        {
            values.cur_lang = "sb";
        }
        else if (values.cur_lang == "sb")
        {
            values.cur_lang = "sp";
        }
        else if (values.cur_lang == "sp")
        {
            values.cur_lang = "pl";
        }
        else if (values.cur_lang == "pl")
        {
            values.cur_lang = "ua";
        }
        else if (values.cur_lang == "ua")
        {
            values.cur_lang = "ru";
        }
        else if (values.cur_lang == "ru")
        {
            values.cur_lang = "en";
        }
        SetLang();
        labelTrack.TrackTime = labelFrame;
    }

        void Update()
    {
        // tap2 and startTouch come from MyInputManager. The screen point is turned into a world
        // point, and a 2D ray along the camera's forward axis picks the collider under it; that
        // object's name selects the action.
        if (MyInputManager.Instance.tap2)
        {
            Vector3 wp = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
            Vector2 touchPos = new Vector2(wp.x, wp.y);


            RaycastHit2D hit = Physics2D.Raycast(touchPos, Camera.main.transform.forward);
            if(hit.collider!=null)
            {
                // close_1 plays the close animation on track 0 and leaves destruction to the
                // Complete handler, while notifying SelectManager right away.
                if (hit.transform.name == "close_1"&&canClose)
                {
                    AudioManager.instance.PlaySound("Click");

                    canClose = false;
                    skanim.AnimationState.SetAnimation(0, "close", false);
                    background.SetActive(false);
                    SelectManager.Instance.CloseOptions();

                }
                else if (hit.transform.name == "close_2" && canClose)
                {
                    // close_2 skips the close animation: it destroys the menu at once, shows the
                    // card UI again and restores the saved time scale.
                    AudioManager.instance.PlaySound("Click");
                    canClose = false;

                    background.SetActive(false);
                    CardManager.Instance.ShowUI();
                    Destroy(gameObject);
                    Time.timeScale = values.targetTimeScale;

                }
                else if (hit.transform.name == "home_btn" && canClose)
                {
                    AudioManager.instance.PlaySound("Click");

                    // home_btn only starts the close animation; needHome makes the Complete
                    // handler end the game and switch scene afterwards.
                    canClose = false;
                    needHome = true;
                    skanim.AnimationState.SetAnimation(0, "close", false);
                    background.SetActive(false);

                }

                else if (hit.transform.name == "sounds_btn" )
                {
                    // The sounds and music buttons have no canClose check, so they still respond
                    // while the close animation plays. Each toggle replays its click animation
                    // from the start on its own track.
                    values.isSounds = !values.isSounds;
                    if (values.isSounds)
                    {
                        soundsTrack=skanim.AnimationState.SetAnimation(3, "sounds_click_on", false);

                    }
                    else
                    {
                        soundsTrack = skanim.AnimationState.SetAnimation(3, "sounds_click_off", false);
                    }
                    AudioManager.instance.PlaySound("Click");
                }
                else if (hit.transform.name == "music_btn" )
                {
                    // Turning music on resumes a track that is playing but paused. If nothing of
                    // that kind is playing, it starts the menu theme only for type 1 and the
                    // current game song only for type 2. Turning music off pauses whichever is
                    // playing and sets the paused flag that the resume branch checks.
                    values.isMusic = !values.isMusic;
                    if (values.isMusic)
                    {
                        musicTrack = skanim.AnimationState.SetAnimation(4, "music_click_on", false);
                        if(AudioManager.instance.isThemePlaying)
                        {
                            if(AudioManager.instance.isThemePaused)
                            {
                                AudioManager.instance.isThemePaused = false;
                                AudioManager.instance.UnpauseMusic("MenuTheme");
                            }
                        }
                        else if (type == 1)
                        {
                            AudioManager.instance.PlayMusic("MenuTheme");

                        }





                        if (AudioManager.instance.isGamePlaying)
                        {
                            if (AudioManager.instance.isGamePaused)
                            {
                                AudioManager.instance.isGamePaused = false;
                                AudioManager.instance.UnpauseMusic(AudioManager.instance.curGameSong);
                            }
                        }
                        else if(type==2)
                        {
                            AudioManager.instance.PlayMusic(AudioManager.instance.curGameSong);
                        }
                        

                    }
                    else
                    {
                        musicTrack = skanim.AnimationState.SetAnimation(4, "music_click_off", false);
                        if (AudioManager.instance.isThemePlaying)
                        {
                            AudioManager.instance.isThemePaused = true;
                            AudioManager.instance.PauseMusic("MenuTheme");
                        }
                        if (AudioManager.instance.isGamePlaying)
                        {
                            AudioManager.instance.isGamePaused = true;
                            AudioManager.instance.PauseMusic(AudioManager.instance.curGameSong);
                        }

                    }
                    AudioManager.instance.PlaySound("Click");
                }
                else if (hit.transform.name == "right_btn"&&canRight)
                {
                    AudioManager.instance.PlaySound("Click");

                    // The arrow stays blocked until its click animation completes, so rapid taps
                    // cannot skip several languages during one animation.
                    canRight = false;
                    skanim.AnimationState.SetAnimation(5, "right_btn_click", false);
                    SwitchNextLang();

                }
                else if (hit.transform.name == "left_btn" && canLeft)
                {
                    AudioManager.instance.PlaySound("Click");

                    canLeft = false;
                    skanim.AnimationState.SetAnimation(6, "left_btn_click", false);
                    SwitchPrevLang();

                }
            }

        }
		
	}
}
