/*
 * Runs one shop slot drawn by a Spine skeleton. OpenItem sets the slot up once, plays an opening
 * animation and calls SetItem. SetItem reads the crystal balance and the per-item owned, open and
 * unlock flags from the shared GameValues component, then parks seven frozen animation tracks at
 * chosen times so the slot looks owned, buyable, too expensive or locked. Update watches for taps
 * on objects named ShopItem1, ShopItem2 or ShopItem3, charges 300, 600 or 1000 crystals, marks the
 * item owned and refreshes the touched slot and its hero selector. CloseItem plays a closing
 * animation whose end deactivates the object. OpenItem must run once before SetItem or Update,
 * because only InitItem fills the values and track fields they read.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class ShopItem : MonoBehaviour
{
    /// <summary>
    /// Hero number shown by this slot, expected to be 1 to 5. OpenItem and SetItem set it. Update
    /// reads it to pick which hero's item a tap buys. Any other value makes both SetItem and Update
    /// change nothing.
    /// </summary>
    public int hero;
    /// <summary>
    /// Slot number 1 to 3 for that hero. It decides the price (300, 600 or 1000) and which owned
    /// and open flags SetItem checks. Update does not read this field; it takes the slot from the
    /// touched object's name instead.
    /// </summary>
    public int type;

    /// <summary>
    /// One selector reference per hero. After a purchase, Update calls UpdateItems on the reference
    /// held by the touched slot for the bought hero, so it must be assigned on every slot object
    /// that can sell that hero's items.
    /// </summary>
    public Hero1Select hero1;
    public Hero1Select hero2;
    public Hero1Select hero3;
    public Hero1Select hero4;
    public Hero1Select hero5;

    /// <summary>
    /// Shared game state, fetched from the SceneController instance in InitItem. It holds the
    /// crystal balance, language code, owned, open and unlock flags, the bought-item count and the
    /// equipment fields that purchases change.
    /// </summary>
    private GameValues values;
    /// <summary>
    /// Public so that Update can reach the skeleton of whichever ShopItem the raycast found, which
    /// may not be this one. InitItem overwrites it with this object's own component.
    /// </summary>
    public SkeletonAnimation skanim;
    /// <summary>
    /// Entries for tracks 1 to 7, kept after creation. SetItem can then move each paused track to a
    /// new time without starting its animation again. They stay null until InitItem runs.
    /// </summary>
    private TrackEntry backTrack;
    private TrackEntry iconTrack;
    private TrackEntry buttonTrack;
    private TrackEntry buttonTextTrack;
    private TrackEntry priceTrack;
    private TrackEntry lockTrack;
    private TrackEntry infoTrack;

    /// <summary>
    /// CloseItem sets this and OpenItem clears it. The Complete handler deactivates the object only
    /// while it is true, so the end of the opening animation on the same track leaves the slot
    /// visible.
    /// </summary>
    private bool isClosing;
    /// <summary>
    /// Guards InitItem so the tracks are created and the Complete handler is attached only once per
    /// instance. A second attach would add a second copy of the handler.
    /// </summary>
    private bool isInit;

    /// <summary>
    /// Time offsets into the paused tracks. The fixed values ending in _en, _ua and _ru are tables
    /// that SetLang copies from. SetItem also reuses several _en values, such as h1item2_en,
    /// h1item3_en and h2item1_en, as plain times for the icon, button, price, back and lock tracks,
    /// whatever their names say. btnFrame_en has no initializer, so it is zero.
    /// </summary>
    private float btnFrame_en;
    /// <summary>
    /// Button caption times for three language codes, plus two fixed captions. btnFrame_ok is used
    /// for every owned item and btnFrame_empty for every locked one. SetLang never replaces either
    /// of these two, so only the buyable caption follows the language.
    /// </summary>
    private float btnFrame_ua = 0.053333335f;
    private float btnFrame_ru = 0.086666666f;
    private float btnFrame_ok = 0.12f;
    private float btnFrame_empty = 0.15333334f;
    /// <summary>
    /// Working offsets filled by SetLang. btnFrame is the caption time for a buyable item. The
    /// h*item*Frame and unlock*Frame fields are the description times SetItem writes into the info
    /// track.
    /// </summary>
    private float btnFrame;
    private float h1item1_en;
    private float h1item1Frame;
    private float h1item2_en = 0.053333335f;
    private float h1item2Frame;
    private float h1item3_en = 0.086666666f;
    private float h1item3Frame;
    private float h2item1_en = 0.12f;
    private float h2item1Frame;
    private float h2item2_en = 0.15333334f;
    private float h2item2Frame;
    private float h2item3_en = 0.18666667f;
    private float h2item3Frame;
    private float h3item1_en = 0.22f;
    private float h3item1Frame;
    private float h3item2_en = 0.25333333f;
    private float h3item2Frame;
    private float h3item3_en = 0.2866667f;
    private float h3item3Frame;
    private float h4item1_en = 0.32000002f;
    private float h4item1Frame;
    private float h4item2_en = 0.35333335f;
    private float h4item2Frame;
    private float h4item3_en = 0.3866667f;
    private float h4item3Frame;
    private float unlock10_en = 0.42000002f;
    private float unlock10Frame;
    private float unlock20_en = 0.45333335f;
    private float unlock20Frame;
    private float h1item1_ua = 0.48666668f;
    private float h1item2_ua = 0.52000004f;
    private float h1item3_ua = 0.55333334f;
    private float h2item1_ua = 0.5866667f;
    private float h2item2_ua = 0.62f;
    private float h2item3_ua = 0.65333337f;
    private float h3item1_ua = 0.68666667f;
    private float h3item2_ua = 0.72f;
    private float h3item3_ua = 0.75333333f;
    private float h4item1_ua = 0.7866667f;
    private float h4item2_ua = 0.82f;
    private float h4item3_ua = 0.85333335f;
    private float unlock10_ua = 0.88666666f;
    private float unlock20_ua = 0.92f;
    private float h1item1_ru = 0.9533333f;
    private float h1item2_ru = 0.9866667f;
    private float h1item3_ru = 1.02f;
    private float h2item1_ru = 1.0533334f;
    private float h2item2_ru = 1.0866666f;
    private float h2item3_ru = 1.12f;
    private float h3item1_ru = 1.1533333f;
    private float h3item2_ru = 1.1866666f;
    private float h3item3_ru = 1.2199999f;
    private float h4item1_ru = 1.2533333f;
    private float h4item2_ru = 1.2866666f;
    private float h4item3_ru = 1.3199999f;
    private float unlock10_ru = 1.3533332f;
    private float unlock20_ru = 1.3866667f;
    /// <summary>
    /// Hero 5 description times have no per-language table. Every SetLang branch assigns them the
    /// same three literals, so hero 5 text shows the same time points whatever the language.
    /// </summary>
    private float h5item1Frame;
    private float h5item2Frame;
    private float h5item3Frame;

    /// <summary>
    /// Copies one language's set of offsets into the working fields by comparing values.cur_lang
    /// with each known code in turn. The first three codes copy from the field tables. The later
    /// codes keep btnFrame_en for the caption and supply literal description times. If the code
    /// matches no branch, nothing is assigned, so the fields keep what an earlier call left, or
    /// zero before any call. It reads values, so it can only run after InitItem has fetched it.
    /// </summary>
    private void SetLang()
    {
        if (values.cur_lang == "en")
        {
            btnFrame = btnFrame_en;
            h1item1Frame = h1item1_en;
            h1item2Frame = h1item2_en;
            h1item3Frame = h1item3_en;
            h2item1Frame = h2item1_en;
            h2item2Frame = h2item2_en;
            h2item3Frame = h2item3_en;
            h3item1Frame = h3item1_en;
            h3item2Frame = h3item2_en;
            h3item3Frame = h3item3_en;
            h4item1Frame = h4item1_en;
            h4item2Frame = h4item2_en;
            h4item3Frame = h4item3_en;
            h5item1Frame = 4.686667f;
            h5item2Frame = 4.7200003f;
            h5item3Frame = 4.7533336f;
            unlock10Frame = unlock10_en;
            unlock20Frame = unlock20_en;
        }
        else if (values.cur_lang == "ua")
        {
            btnFrame = btnFrame_ua;
            h1item1Frame = h1item1_ua;
            h1item2Frame = h1item2_ua;
            h1item3Frame = h1item3_ua;
            h2item1Frame = h2item1_ua;
            h2item2Frame = h2item2_ua;
            h2item3Frame = h2item3_ua;
            h3item1Frame = h3item1_ua;
            h3item2Frame = h3item2_ua;
            h3item3Frame = h3item3_ua;
            h4item1Frame = h4item1_ua;
            h4item2Frame = h4item2_ua;
            h4item3Frame = h4item3_ua;
            h5item1Frame = 4.686667f;
            h5item2Frame = 4.7200003f;
            h5item3Frame = 4.7533336f;
            unlock10Frame = unlock10_ua;
            unlock20Frame = unlock20_ua;
        }
        else if (values.cur_lang == "ru")
        {
            btnFrame = btnFrame_ru;
            h1item1Frame = h1item1_ru;
            h1item2Frame = h1item2_ru;
            h1item3Frame = h1item3_ru;
            h2item1Frame = h2item1_ru;
            h2item2Frame = h2item2_ru;
            h2item3Frame = h2item3_ru;
            h3item1Frame = h3item1_ru;
            h3item2Frame = h3item2_ru;
            h3item3Frame = h3item3_ru;
            h4item1Frame = h4item1_ru;
            h4item2Frame = h4item2_ru;
            h4item3Frame = h4item3_ru;
            h5item1Frame = 4.686667f;
            h5item2Frame = 4.7200003f;
            h5item3Frame = 4.7533336f;
            unlock10Frame = unlock10_ru;
            unlock20Frame = unlock20_ru;
        }
        else if (values.cur_lang == "pl")
        {
            // From this branch on, the caption reuses btnFrame_en while each language has its own
            // literal description and unlock times. Each block is laid out in the same order as
            // the tables above, so a new code can be added by copying one block.
            btnFrame = btnFrame_en;
            h1item1Frame = 1.42f;
            h1item2Frame = 1.4533333f;
            h1item3Frame = 1.4866666f;
            h2item1Frame = 1.52f;
            h2item2Frame = 1.5533333f;
            h2item3Frame = 1.5866666f;
            h3item1Frame = 1.62f;
            h3item2Frame = 1.6533333f;
            h3item3Frame = 1.6866666f;
            h4item1Frame = 1.7199999f;
            h4item2Frame = 1.7533333f;
            h4item3Frame = 1.7866666f;
            h5item1Frame = 4.686667f;
            h5item2Frame = 4.7200003f;
            h5item3Frame = 4.7533336f;
            unlock10Frame = 1.8199999f;
            unlock20Frame = 1.8533332f;
        }
        else if (values.cur_lang == "sp")
        {
            btnFrame = btnFrame_en;
            h1item1Frame = 1.8866667f;
            h1item2Frame = 1.92f;
            h1item3Frame = 1.9533333f;
            h2item1Frame = 1.9866666f;
            h2item2Frame = 2.02f;
            h2item3Frame = 2.0533333f;
            h3item1Frame = 2.0866666f;
            h3item2Frame = 2.12f;
            h3item3Frame = 2.1533332f;
            h4item1Frame = 2.1866667f;
            h4item2Frame = 2.22f;
            h4item3Frame = 2.2533333f;
            h5item1Frame = 4.686667f;
            h5item2Frame = 4.7200003f;
            h5item3Frame = 4.7533336f;
            unlock10Frame = 2.2866666f;
            unlock20Frame = 2.32f;
        }
        else if (values.cur_lang == "sb")
        {
            btnFrame = btnFrame_en;
            h1item1Frame = 2.3533332f;
            h1item2Frame = 2.3866665f;
            h1item3Frame = 2.4199998f;
            h2item1Frame = 2.4533334f;
            h2item2Frame = 2.4866667f;
            h2item3Frame = 2.52f;
            h3item1Frame = 2.5533333f;
            h3item2Frame = 2.5866666f;
            h3item3Frame = 2.62f;
            h4item1Frame = 2.6533332f;
            h4item2Frame = 2.6866667f;
            h4item3Frame = 2.72f;
            h5item1Frame = 4.686667f;
            h5item2Frame = 4.7200003f;
            h5item3Frame = 4.7533336f;
            unlock10Frame = 2.7533333f;
            unlock20Frame = 2.7866666f;
        }
        else if (values.cur_lang == "fn")
        {
            btnFrame = btnFrame_en;
            h1item1Frame = 2.82f;
            h1item2Frame = 2.8533332f;
            h1item3Frame = 2.8866665f;
            h2item1Frame = 2.9199998f;
            h2item2Frame = 2.9533334f;
            h2item3Frame = 2.9866667f;
            h3item1Frame = 3.02f;
            h3item2Frame = 3.0533333f;
            h3item3Frame = 3.0866666f;
            h4item1Frame = 3.12f;
            h4item2Frame = 3.1533332f;
            h4item3Frame = 3.1866667f;
            h5item1Frame = 4.686667f;
            h5item2Frame = 4.7200003f;
            h5item3Frame = 4.7533336f;
            unlock10Frame = 3.22f;
            unlock20Frame = 3.2533333f;
        }
        else if (values.cur_lang == "pt")
        {
            btnFrame = btnFrame_en;
            h1item1Frame = 3.2866666f;
            h1item2Frame = 3.32f;
            h1item3Frame = 3.3533332f;
            h2item1Frame = 3.3866665f;
            h2item2Frame = 3.4199998f;
            h2item3Frame = 3.4533334f;
            h3item1Frame = 3.4866667f;
            h3item2Frame = 3.52f;
            h3item3Frame = 3.5533333f;
            h4item1Frame = 3.5866666f;
            h4item2Frame = 3.62f;
            h4item3Frame = 3.6533332f;
            h5item1Frame = 4.686667f;
            h5item2Frame = 4.7200003f;
            h5item3Frame = 4.7533336f;
            unlock10Frame = 3.6866667f;
            unlock20Frame = 3.72f;
        }
        else if (values.cur_lang == "ro")
        {
            btnFrame = btnFrame_en;
            h1item1Frame = 3.7533333f;
            h1item2Frame = 3.7866666f;
            h1item3Frame = 3.82f;
            h2item1Frame = 3.8533332f;
            h2item2Frame = 3.8866665f;
            h2item3Frame = 3.9199998f;
            h3item1Frame = 3.9533334f;
            h3item2Frame = 3.9866667f;
            h3item3Frame = 4.02f;
            h4item1Frame = 4.0533333f;
            h4item2Frame = 4.0866666f;
            h4item3Frame = 4.12f;
            h5item1Frame = 4.686667f;
            h5item2Frame = 4.7200003f;
            h5item3Frame = 4.7533336f;
            unlock10Frame = 4.153333f;
            unlock20Frame = 4.1866665f;
        }
        else if (values.cur_lang == "it")
        {
            btnFrame = btnFrame_en;
            h1item1Frame = 4.22f;
            h1item2Frame = 4.253333f;
            h1item3Frame = 4.286667f;
            h2item1Frame = 4.32f;
            h2item2Frame = 4.3533335f;
            h2item3Frame = 4.386667f;
            h3item1Frame = 4.42f;
            h3item2Frame = 4.4533334f;
            h3item3Frame = 4.4866667f;
            h4item1Frame = 4.52f;
            h4item2Frame = 4.5533338f;
            h4item3Frame = 4.586667f;
            h5item1Frame = 4.686667f;
            h5item2Frame = 4.7200003f;
            h5item3Frame = 4.7533336f;
            unlock10Frame = 4.6200004f;
            unlock20Frame = 4.6533337f;
        }
    }

    /// <summary>
    /// One-time setup, reached only through OpenItem. The order matters: values must be fetched
    /// before SetLang reads cur_lang, and skanim must be set before the track entries can be
    /// created on its AnimationState.
    /// </summary>
    void InitItem()
    {
        // Set before the rest of the setup. If a later step throws, OpenItem will not try the
        // setup again on this instance.
        isInit = true;

        // Relies on SceneController.Instance existing and carrying a GameValues component. The
        // same object is then shared by every slot that runs this code.
        values = SceneController.Instance.GetComponent<GameValues>();

        SetLang();

        // Replaces any skeleton assigned in the inspector with the SkeletonAnimation on this same
        // object.
        skanim = GetComponent<SkeletonAnimation>();

        // Each of tracks 1 to 7 gets a non-looping animation with TimeScale 0, so it never moves
        // on its own. The pose it shows is whatever TrackTime SetItem writes. Track 0 is left for
        // the start and close animations, and track 8 for the button click played by Update.
        backTrack = skanim.AnimationState.SetAnimation(1, "back_state", false);
        backTrack.TimeScale = 0;
        iconTrack = skanim.AnimationState.SetAnimation(2, "icon_state", false);
        iconTrack.TimeScale = 0;
        buttonTrack = skanim.AnimationState.SetAnimation(3, "button_state", false);
        buttonTrack.TimeScale = 0;
        buttonTextTrack = skanim.AnimationState.SetAnimation(4, "button_text", false);
        buttonTextTrack.TimeScale = 0;
        priceTrack = skanim.AnimationState.SetAnimation(5, "price_state", false);
        priceTrack.TimeScale = 0;
        lockTrack = skanim.AnimationState.SetAnimation(6, "lock_state", false);
        lockTrack.TimeScale = 0;
        infoTrack = skanim.AnimationState.SetAnimation(7, "text_state", false);
        infoTrack.TimeScale = 0;

        // Subscribed once per instance thanks to the isInit guard. Spine raises Complete for an
        // entry on any track, so the handler switches on the track index and reacts only to track
        // 0.
        skanim.AnimationState.Complete += delegate (TrackEntry trackEntry)
        {
            switch (trackEntry.TrackIndex)
            {
                case 0:
                    // Track 0 carries both "start" and "close". Only a completion seen while
                    // isClosing is true, that is after CloseItem, hides the slot.
                    if (isClosing == true)
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                // Completions on other tracks, including the button_click animation on track 8,
                // are ignored.
                default:
                    break;
            }
        };
    }

    /// <summary>
    /// Starts "close" on track 0 and flags the slot so the Complete handler deactivates the object
    /// when that animation ends. It uses skanim directly, so it needs the skeleton to be set
    /// already, by InitItem or in the inspector.
    /// </summary>
    public void CloseItem()
    {
        isClosing = true;
        skanim.AnimationState.SetAnimation(0, "close", false);
    }

    /// <summary>
    /// Entry point for showing a slot. It initializes once, refreshes the language offsets, plays
    /// the opening animation on track 0 and then sets the frozen tracks for the given hero and
    /// slot. SetLang runs here as well as inside InitItem, so a language change between openings is
    /// picked up; on the very first call it simply runs twice.
    /// </summary>
    public void OpenItem(int _hero, int _type)
    {
        if (!isInit)
        {
            InitItem();
        };

        SetLang();

        // Cleared before "start" replaces track 0, so that if a close was in progress, the next
        // track 0 completion does not deactivate the freshly opened slot.
        isClosing = false;
        skanim.AnimationState.SetAnimation(0, "start", false);

        // Stored here and again inside SetItem. SetItem needs to store them itself because Update
        // calls it directly on the touched slot.
        hero = _hero;
        type = _type;
        SetItem(hero, type);
    }

    /// <summary>
    /// Gives the slot one of three looks by writing a time into each of the seven frozen tracks. It
    /// is owned when the item's flag is true; for sale when it is slot 1 or the slot's open flag is
    /// true; locked otherwise. For sale, the button track goes to 0 when the player can afford the
    /// item and to the h1item2_en time when not. It reads values and the track fields, so InitItem
    /// must have run. Hero and slot pairs outside 1–5 and 1–3 leave every track unchanged.
    /// </summary>
    public void SetItem(int _hero, int _type)
    {
        hero = _hero;
        type = _type;

        //устанавливаем состояние в зависимости от типа и купленности итема
        if (hero == 1)
        {
            // Slot 1 never shows a locked look. For hero 1 the only purchase condition is 300
            // crystals; heroes 2 to 5 also need their unlock flag.
            if (_type == 1)
            {
                if (values.hero1item1 == true)
                {
                    // Back and lock stay at time 0 in both the owned and for-sale looks. For every
                    // hero, the price track uses h1item2_en for slot 1, h1item3_en for slot 2 and
                    // h2item1_en for slot 3.
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = 0;
                    buttonTrack.TrackTime = 0;
                    // Owned look: the button sits at time 0, like an affordable one, while the
                    // caption switches to the fixed btnFrame_ok time. The description keeps this
                    // item's localized frame.
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h1item2_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h1item1Frame;
                }
                else
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = 0;
                    // Example: 250 crystals fails 250 >= 300, so the button track moves to the
                    // h1item2_en time instead of 0. Update applies the same 300 check, so what the
                    // button shows and what a tap does agree.
                    if (values.curCrystals >= 300)
                    {
                        buttonTrack.TrackTime = 0;
                    }
                    else
                    {
                        buttonTrack.TrackTime = h1item2_en;
                    }
                    // The caption for a buyable item uses the localized btnFrame, and the
                    // description uses the item's localized frame. The fixed values in the other
                    // tracks do not change with language.
                    buttonTextTrack.TrackTime = btnFrame;
                    priceTrack.TrackTime = h1item2_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h1item1Frame;
                }
            }
            else if (_type == 2)
            {
                if (values.hero1item2 == true)
                {
                    backTrack.TrackTime = 0;
                    // Slot 2 uses the same icon time in its owned and for-sale looks. Only the
                    // button, caption and price tracks tell the two apart; the locked look below
                    // switches the icon to a different time.
                    iconTrack.TrackTime = h1item3_en;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h1item3_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h1item2Frame;
                }
                else
                {
                    // The open flag is only read here, never set. While it is false, the slot
                    // shows the locked look and Update refuses to sell it.
                    if (values.hero1item2open == true)
                    {
                        backTrack.TrackTime = 0;
                        iconTrack.TrackTime = h1item3_en;
                        if (values.curCrystals >= 600)
                        {
                            buttonTrack.TrackTime = 0;
                        }
                        else
                        {
                            buttonTrack.TrackTime = h1item2_en;
                        }
                        buttonTextTrack.TrackTime = btnFrame;
                        priceTrack.TrackTime = h1item3_en;
                        lockTrack.TrackTime = 0;
                        infoTrack.TrackTime = h1item2Frame;
                    }
                    else
                    {
                        // Locked look, the same for every hero and for slots 2 and 3. Back and
                        // lock move to the h1item2_en time, the button to h1item3_en, the caption
                        // to btnFrame_empty, and the price track back to 0. The description shows
                        // unlock10Frame for slot 2 and unlock20Frame for slot 3.
                        backTrack.TrackTime = h1item2_en;
                        iconTrack.TrackTime = h2item1_en;
                        buttonTrack.TrackTime = h1item3_en;
                        buttonTextTrack.TrackTime = btnFrame_empty;
                        priceTrack.TrackTime = 0;
                        lockTrack.TrackTime = h1item2_en;
                        infoTrack.TrackTime = unlock10Frame;
                    }
                }
            }
            else if (_type == 3)
            {
                if (values.hero1item3 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = h2item2_en;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h2item1_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h1item3Frame;
                }
                else
                {
                    if (values.hero1item3open == true)
                    {
                        backTrack.TrackTime = 0;
                        iconTrack.TrackTime = h2item2_en;
                        // Slot 3 costs 1000, the highest price. The same threshold guards the
                        // purchase in Update, so a balance of 999 shows the h1item2_en button and
                        // cannot buy.
                        if (values.curCrystals >= 1000)
                        {
                            buttonTrack.TrackTime = 0;
                        }
                        else
                        {
                            buttonTrack.TrackTime = h1item2_en;
                        }
                        buttonTextTrack.TrackTime = btnFrame;
                        priceTrack.TrackTime = h2item1_en;
                        lockTrack.TrackTime = 0;
                        infoTrack.TrackTime = h1item3Frame;
                    }
                    else
                    {
                        backTrack.TrackTime = h1item2_en;
                        iconTrack.TrackTime = h2item3_en;
                        buttonTrack.TrackTime = h1item3_en;
                        buttonTextTrack.TrackTime = btnFrame_empty;
                        priceTrack.TrackTime = 0;
                        lockTrack.TrackTime = h1item2_en;
                        infoTrack.TrackTime = unlock20Frame;
                    }
                }
            }
        }

        else if (hero == 2)
        {
            // Hero 2 follows the same three-slot layout as hero 1. Its icons use h3item1_en for
            // slot 1, h3item3_en and h4item2_en for buyable or owned slots 2 and 3, and h4item1_en
            // and h4item3_en for those slots when locked.
            if (_type == 1)
            {
                if (values.hero2item1 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = h3item1_en;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h1item2_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h2item1Frame;
                }
                else
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = h3item1_en;
                    // Unlike hero 1, slot 1 here also needs the hero's unlock flag to show the
                    // affordable button. Example: 500 crystals with hero2unlock false still gets
                    // the h1item2_en button time, and Update refuses the purchase for the same
                    // reason.
                    if (values.curCrystals >= 300 && values.hero2unlock == true)
                    {
                        buttonTrack.TrackTime = 0;
                    }
                    else
                    {
                        buttonTrack.TrackTime = h1item2_en;
                    }
                    buttonTextTrack.TrackTime = btnFrame;
                    priceTrack.TrackTime = h1item2_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h2item1Frame;
                }
            }
            else if (_type == 2)
            {
                if (values.hero2item2 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = h3item3_en;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h1item3_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h2item2Frame;
                }
                else
                {
                    if (values.hero2item2open == true)
                    {
                        backTrack.TrackTime = 0;
                        iconTrack.TrackTime = h3item3_en;
                        if (values.curCrystals >= 600)
                        {
                            buttonTrack.TrackTime = 0;
                        }
                        else
                        {
                            buttonTrack.TrackTime = h1item2_en;
                        }
                        buttonTextTrack.TrackTime = btnFrame;
                        priceTrack.TrackTime = h1item3_en;
                        lockTrack.TrackTime = 0;
                        infoTrack.TrackTime = h2item2Frame;
                    }
                    else
                    {
                        // The locked slot 2 reuses the shared locked times for back, button and
                        // lock, and only the icon differs from hero 1's locked slot 2.
                        backTrack.TrackTime = h1item2_en;
                        iconTrack.TrackTime = h4item1_en;
                        buttonTrack.TrackTime = h1item3_en;
                        buttonTextTrack.TrackTime = btnFrame_empty;
                        priceTrack.TrackTime = 0;
                        lockTrack.TrackTime = h1item2_en;
                        infoTrack.TrackTime = unlock10Frame;
                    }
                }
            }
            else if (_type == 3)
            {
                if (values.hero2item3 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = h4item2_en;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h2item1_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h2item3Frame;
                }
                else
                {
                    if (values.hero2item3open == true)
                    {
                        backTrack.TrackTime = 0;
                        iconTrack.TrackTime = h4item2_en;
                        if (values.curCrystals >= 1000)
                        {
                            buttonTrack.TrackTime = 0;
                        }
                        else
                        {
                            buttonTrack.TrackTime = h1item2_en;
                        }
                        buttonTextTrack.TrackTime = btnFrame;
                        priceTrack.TrackTime = h2item1_en;
                        lockTrack.TrackTime = 0;
                        infoTrack.TrackTime = h2item3Frame;
                    }
                    else
                    {
                        backTrack.TrackTime = h1item2_en;
                        iconTrack.TrackTime = h4item3_en;
                        buttonTrack.TrackTime = h1item3_en;
                        buttonTextTrack.TrackTime = btnFrame_empty;
                        priceTrack.TrackTime = 0;
                        lockTrack.TrackTime = h1item2_en;
                        infoTrack.TrackTime = unlock20Frame;
                    }
                }
            }
        }
        else if (hero == 3)
        {
            // Hero 3 repeats the pattern. Slot 1's icon uses unlock10_en, and slots 2 and 3 use
            // literal icon times, one for the buyable or owned look and the next for the locked
            // look. None of these are localized.
            if (_type == 1)
            {
                if (values.hero3item1 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = unlock10_en;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h1item2_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h3item1Frame;
                }
                else
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = unlock10_en;
                    // Same affordability rule as hero 2: 300 crystals and hero3unlock must both
                    // hold for the button to sit at time 0.
                    if (values.curCrystals >= 300 && values.hero3unlock == true)
                    {
                        buttonTrack.TrackTime = 0;
                    }
                    else
                    {
                        buttonTrack.TrackTime = h1item2_en;
                    }
                    buttonTextTrack.TrackTime = btnFrame;
                    priceTrack.TrackTime = h1item2_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h3item1Frame;
                }
            }
            else if (_type == 2)
            {
                if (values.hero3item2 == true)
                {
                    backTrack.TrackTime = 0;
                    // A literal time written directly rather than through a field. SetLang
                    // therefore never changes it, just like the _en icon times used for heroes 1
                    // and 2.
                    iconTrack.TrackTime = 0.48666668f;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h1item3_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h3item2Frame;
                }
                else
                {
                    if (values.hero3item2open == true)
                    {
                        backTrack.TrackTime = 0;
                        iconTrack.TrackTime = 0.48666668f;
                        if (values.curCrystals >= 600)
                        {
                            buttonTrack.TrackTime = 0;
                        }
                        else
                        {
                            buttonTrack.TrackTime = h1item2_en;
                        }
                        buttonTextTrack.TrackTime = btnFrame;
                        priceTrack.TrackTime = h1item3_en;
                        lockTrack.TrackTime = 0;
                        infoTrack.TrackTime = h3item2Frame;
                    }
                    else
                    {
                        backTrack.TrackTime = h1item2_en;
                        iconTrack.TrackTime = 0.52000004f;
                        buttonTrack.TrackTime = h1item3_en;
                        buttonTextTrack.TrackTime = btnFrame_empty;
                        priceTrack.TrackTime = 0;
                        lockTrack.TrackTime = h1item2_en;
                        infoTrack.TrackTime = unlock10Frame;
                    }
                }
            }
            else if (_type == 3)
            {
                if (values.hero3item3 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = 0.55333334f;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h2item1_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h3item3Frame;
                }
                else
                {
                    if (values.hero3item3open == true)
                    {
                        backTrack.TrackTime = 0;
                        iconTrack.TrackTime = 0.55333334f;
                        if (values.curCrystals >= 1000)
                        {
                            buttonTrack.TrackTime = 0;
                        }
                        else
                        {
                            buttonTrack.TrackTime = h1item2_en;
                        }
                        buttonTextTrack.TrackTime = btnFrame;
                        priceTrack.TrackTime = h2item1_en;
                        lockTrack.TrackTime = 0;
                        infoTrack.TrackTime = h3item3Frame;
                    }
                    else
                    {
                        backTrack.TrackTime = h1item2_en;
                        iconTrack.TrackTime = 0.5866667f;
                        buttonTrack.TrackTime = h1item3_en;
                        buttonTextTrack.TrackTime = btnFrame_empty;
                        priceTrack.TrackTime = 0;
                        lockTrack.TrackTime = h1item2_en;
                        infoTrack.TrackTime = unlock20Frame;
                    }
                }
            }
        }
        else if (hero == 4)
        {
            // Hero 4 uses literal icon times for all three slots. In slots 2 and 3 the buyable and
            // owned looks share one time, and the locked look uses the next.
            if (_type == 1)
            {
                if (values.hero4item1 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = 0.62f;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h1item2_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h4item1Frame;
                }
                else
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = 0.62f;
                    // Slot 1 of hero 4 needs hero4unlock as well as 300 crystals, matching the
                    // check in Update's hero 4 branch.
                    if (values.curCrystals >= 300 && values.hero4unlock == true)
                    {
                        buttonTrack.TrackTime = 0;
                    }
                    else
                    {
                        buttonTrack.TrackTime = h1item2_en;
                    }
                    buttonTextTrack.TrackTime = btnFrame;
                    priceTrack.TrackTime = h1item2_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h4item1Frame;
                }
            }
            else if (_type == 2)
            {
                if (values.hero4item2 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = 0.68666667f;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h1item3_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h4item2Frame;
                }
                else
                {
                    if (values.hero4item2open == true)
                    {
                        backTrack.TrackTime = 0;
                        iconTrack.TrackTime = 0.68666667f;
                        if (values.curCrystals >= 600)
                        {
                            buttonTrack.TrackTime = 0;
                        }
                        else
                        {
                            buttonTrack.TrackTime = h1item2_en;
                        }
                        buttonTextTrack.TrackTime = btnFrame;
                        priceTrack.TrackTime = h1item3_en;
                        lockTrack.TrackTime = 0;
                        infoTrack.TrackTime = h4item2Frame;
                    }
                    else
                    {
                        backTrack.TrackTime = h1item2_en;
                        iconTrack.TrackTime = 0.72f;
                        buttonTrack.TrackTime = h1item3_en;
                        buttonTextTrack.TrackTime = btnFrame_empty;
                        priceTrack.TrackTime = 0;
                        lockTrack.TrackTime = h1item2_en;
                        infoTrack.TrackTime = unlock10Frame;
                    }
                }
            }
            else if (_type == 3)
            {
                if (values.hero4item3 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = 0.75333333f;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h2item1_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h4item3Frame;
                }
                else
                {
                    if (values.hero4item3open == true)
                    {
                        backTrack.TrackTime = 0;
                        iconTrack.TrackTime = 0.75333333f;
                        if (values.curCrystals >= 1000)
                        {
                            buttonTrack.TrackTime = 0;
                        }
                        else
                        {
                            buttonTrack.TrackTime = h1item2_en;
                        }
                        buttonTextTrack.TrackTime = btnFrame;
                        priceTrack.TrackTime = h2item1_en;
                        lockTrack.TrackTime = 0;
                        infoTrack.TrackTime = h4item3Frame;
                    }
                    else
                    {
                        backTrack.TrackTime = h1item2_en;
                        iconTrack.TrackTime = 0.7866667f;
                        buttonTrack.TrackTime = h1item3_en;
                        buttonTextTrack.TrackTime = btnFrame_empty;
                        priceTrack.TrackTime = 0;
                        lockTrack.TrackTime = h1item2_en;
                        infoTrack.TrackTime = unlock20Frame;
                    }
                }
            }
        }
        else if (hero == 5)
        {
            // Hero 5 also uses literal icon times. Its description times come from the
            // h5item*Frame fields, which SetLang sets to the same values in every language.
            if (_type == 1)
            {
                if (values.hero5item1 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = 0.82f;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h1item2_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h5item1Frame;
                }
                else
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = 0.82f;
                    // Needs hero5unlock and 300 crystals. If either is missing, the button shows
                    // the h1item2_en time even though the price track still shows slot 1's price.
                    if (values.curCrystals >= 300 && values.hero5unlock == true)
                    {
                        buttonTrack.TrackTime = 0;
                    }
                    else
                    {
                        buttonTrack.TrackTime = h1item2_en;
                    }
                    buttonTextTrack.TrackTime = btnFrame;
                    priceTrack.TrackTime = h1item2_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h5item1Frame;
                }
            }
            else if (_type == 2)
            {
                if (values.hero5item2 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = 0.88666666f;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h1item3_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h5item2Frame;
                }
                else
                {
                    if (values.hero5item2open == true)
                    {
                        backTrack.TrackTime = 0;
                        iconTrack.TrackTime = 0.88666666f;
                        if (values.curCrystals >= 600)
                        {
                            buttonTrack.TrackTime = 0;
                        }
                        else
                        {
                            buttonTrack.TrackTime = h1item2_en;
                        }
                        buttonTextTrack.TrackTime = btnFrame;
                        priceTrack.TrackTime = h1item3_en;
                        lockTrack.TrackTime = 0;
                        infoTrack.TrackTime = h5item2Frame;
                    }
                    else
                    {
                        backTrack.TrackTime = h1item2_en;
                        iconTrack.TrackTime = 0.92f;
                        buttonTrack.TrackTime = h1item3_en;
                        buttonTextTrack.TrackTime = btnFrame_empty;
                        priceTrack.TrackTime = 0;
                        lockTrack.TrackTime = h1item2_en;
                        infoTrack.TrackTime = unlock10Frame;
                    }
                }
            }
            else if (_type == 3)
            {
                if (values.hero5item3 == true)
                {
                    backTrack.TrackTime = 0;
                    iconTrack.TrackTime = 0.9533333f;
                    buttonTrack.TrackTime = 0;
                    buttonTextTrack.TrackTime = btnFrame_ok;
                    priceTrack.TrackTime = h2item1_en;
                    lockTrack.TrackTime = 0;
                    infoTrack.TrackTime = h5item3Frame;
                }
                else
                {
                    if (values.hero5item3open == true)
                    {
                        backTrack.TrackTime = 0;
                        iconTrack.TrackTime = 0.9533333f;
                        if (values.curCrystals >= 1000)
                        {
                            buttonTrack.TrackTime = 0;
                        }
                        else
                        {
                            buttonTrack.TrackTime = h1item2_en;
                        }
                        buttonTextTrack.TrackTime = btnFrame;
                        priceTrack.TrackTime = h2item1_en;
                        lockTrack.TrackTime = 0;
                        infoTrack.TrackTime = h5item3Frame;
                    }
                    else
                    {
                        // Hero 5's locked slot 3 uses the shared locked times and unlock20Frame,
                        // like the other heroes. Only the icon time is specific to hero 5.
                        backTrack.TrackTime = h1item2_en;
                        iconTrack.TrackTime = 0.9866667f;
                        buttonTrack.TrackTime = h1item3_en;
                        buttonTextTrack.TrackTime = btnFrame_empty;
                        priceTrack.TrackTime = 0;
                        lockTrack.TrackTime = h1item2_en;
                        infoTrack.TrackTime = unlock20Frame;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame on each active slot and acts only on a frame where MyInputManager reports a
    /// tap. The hit object's name picks slot 1, 2 or 3, while this instance's hero field picks the
    /// hero. A purchase happens only if the item is not owned, the slot is open (or, for slot 1 of
    /// heroes 2 to 5, the hero is unlocked) and the crystals cover the price. It reads values, so
    /// InitItem must have run on this instance.
    /// </summary>
    private void Update()
    {
        if (MyInputManager.Instance.tap == true)
        {
            // startTouch is a screen position. ScreenToWorldPoint maps it through the main camera
            // into the world where the slot colliders sit, and only x and y are kept for the 2D
            // raycast.
            Vector3 wp = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
            Vector2 touchPos = new Vector2(wp.x, wp.y);
            RaycastHit2D hit = Physics2D.Raycast(touchPos, Camera.main.transform.forward);
            // Taps that hit no 2D collider do nothing. Taps on colliders with other names fall
            // through all three name checks and do nothing either.
            if (hit.collider != null)
            {
                if (hit.transform.name == "ShopItem1")
                {
                    if (hero == 1)
                    {
                        // Same conditions SetItem uses for the affordable button: not yet owned
                        // and at least 300 crystals. Hero 1 needs no unlock flag.
                        if (values.hero1item1 == false && values.curCrystals >= 300)
                        {
                            // Both sounds are requested only when a purchase goes through. A
                            // refused tap plays nothing.
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            // Example: 450 crystals minus 300 leaves 150. The subtraction happens
                            // before SetUItext so the displayed balance is already the new one.
                            // The >= check above keeps the result from going below zero.
                            values.curCrystals = values.curCrystals - 300;
                            SelectManager.Instance.SetUItext();
                            // Marked owned before SetItem below, so the refresh shows the owned
                            // look. The guard above then rejects any later tap on this item, so it
                            // cannot be charged twice.
                            values.hero1item1 = true;
                            // Sets this hero's equipment field for the bought part to 2. Each hero
                            // and slot branch changes a different field, and this pairing exists
                            // only in these branches.
                            values.hero1CurHelm = 2;
                            // Counts bought items, holding the count at 10 and setting A12 once it
                            // reaches 10. Example: the tenth purchase takes a_items from 9 to 10
                            // and sets A12. Later purchases are cut back to 10, and A12 is not set
                            // again.
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            // Works on the touched object's ShopItem, which may not be this
                            // instance. Its skeleton plays button_click on track 8, above the
                            // frozen tracks 1 to 7. SetItem then moves those frozen tracks to the
                            // owned look.
                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(1, 1);
                            // Tells the hero 1 selector to refresh its items. It uses the
                            // reference stored on the touched slot, so an unassigned hero1 there
                            // would fail only at this step, after the crystals have already been
                            // spent.
                            shitem.hero1.UpdateItems(1);
                        }
                    }
                    else if (hero == 2)
                    {
                        // Hero 2's slot 1 adds the unlock flag to the checks, matching SetItem.
                        // The part it equips is hero2CurClaws.
                        if (values.hero2item1 == false && values.curCrystals >= 300 && values.hero2unlock == true)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 300;
                            SelectManager.Instance.SetUItext();
                            values.hero2item1 = true;
                            values.hero2CurClaws = 2;
                            values.a_items = values.a_items + 1;


                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(2, 1);
                            shitem.hero2.UpdateItems(2);
                        }
                    }
                    else if (hero == 3)
                    {
                        // Hero 3's slot 1 needs hero3unlock and 300 crystals, and sets
                        // hero3CurHead to 2.
                        if (values.hero3item1 == false && values.curCrystals >= 300 && values.hero3unlock == true)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 300;
                            SelectManager.Instance.SetUItext();
                            values.hero3item1 = true;
                            values.hero3CurHead = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(3, 1);
                            shitem.hero3.UpdateItems(3);
                        }
                    }
                    else if (hero == 4)
                    {
                        // Hero 4's slot 1 needs hero4unlock and 300 crystals, and sets
                        // hero4CurBody to 2.
                        if (values.hero4item1 == false && values.curCrystals >= 300 && values.hero4unlock == true)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 300;
                            SelectManager.Instance.SetUItext();
                            values.hero4item1 = true;
                            values.hero4CurBody = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(4, 1);
                            shitem.hero4.UpdateItems(4);
                        }
                    }
                    else if (hero == 5)
                    {
                        // Hero 5's slot 1 needs hero5unlock and 300 crystals, and sets
                        // hero5CurSpear to 2.
                        if (values.hero5item1 == false && values.curCrystals >= 300 && values.hero5unlock == true)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 300;
                            SelectManager.Instance.SetUItext();
                            values.hero5item1 = true;
                            values.hero5CurSpear = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(5, 1);
                            shitem.hero5.UpdateItems(5);
                        }
                    }
                }
                else if (hit.transform.name == "ShopItem2")
                {
                    // Slot 2 branch: it also needs the slot's open flag and costs 600. Otherwise
                    // it follows the same order as slot 1: sounds, charge, balance text, flags,
                    // count, then the visual refresh.
                    if (hero == 1)
                    {
                        if (values.hero1item2open == true && values.hero1item2 == false && values.curCrystals >= 600)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            // Example: 700 crystals passes the 600 check and leaves 100. With 599,
                            // the tap is refused and nothing changes.
                            values.curCrystals = values.curCrystals - 600;
                            SelectManager.Instance.SetUItext();
                            values.hero1item2 = true;
                            values.hero1CurSword = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(1, 2);
                            shitem.hero1.UpdateItems(1);
                        }
                    }
                    else if (hero == 2)
                    {
                        // Hero 2's slot 2 needs hero2item2open. The part it equips is
                        // hero2CurCape.
                        if (values.hero2item2open == true && values.hero2item2 == false && values.curCrystals >= 600)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 600;
                            SelectManager.Instance.SetUItext();
                            values.hero2item2 = true;
                            values.hero2CurCape = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(2, 2);
                            shitem.hero2.UpdateItems(2);
                        }
                    }
                    else if (hero == 3)
                    {
                        // Hero 3's slot 2 needs hero3item2open, and sets hero3CurBody to 2.
                        if (values.hero3item2open == true && values.hero3item2 == false && values.curCrystals >= 600)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 600;
                            SelectManager.Instance.SetUItext();
                            values.hero3item2 = true;
                            values.hero3CurBody = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(3, 2);
                            shitem.hero3.UpdateItems(3);
                        }
                    }
                    else if (hero == 4)
                    {
                        // Hero 4's slot 2 needs hero4item2open, and sets hero4CurBracer to 2.
                        if (values.hero4item2open == true && values.hero4item2 == false && values.curCrystals >= 600)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 600;
                            SelectManager.Instance.SetUItext();
                            values.hero4item2 = true;
                            values.hero4CurBracer = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(4, 2);
                            shitem.hero4.UpdateItems(4);
                        }
                    }
                    else if (hero == 5)
                    {
                        // Hero 5's slot 2 needs hero5item2open, and sets hero5CurBody to 2.
                        if (values.hero5item2open == true && values.hero5item2 == false && values.curCrystals >= 600)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 600;
                            SelectManager.Instance.SetUItext();
                            values.hero5item2 = true;
                            values.hero5CurBody = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(5, 2);
                            shitem.hero5.UpdateItems(5);
                        }
                    }
                }

                else if (hit.transform.name == "ShopItem3")
                {
                    // Slot 3 branch: the slot must be open and not owned, and the player needs
                    // 1000 crystals. This matches the look SetItem gives a buyable slot 3.
                    if (hero == 1)
                    {
                        if (values.hero1item3open == true && values.hero1item3 == false && values.curCrystals >= 1000)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            // Example: exactly 1000 crystals passes >= and leaves 0. The same
                            // balance makes SetItem show the affordable button before the tap.
                            values.curCrystals = values.curCrystals - 1000;
                            SelectManager.Instance.SetUItext();
                            values.hero1item3 = true;
                            values.hero1CurBody = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(1, 3);
                            shitem.hero1.UpdateItems(1);
                        }
                    }
                    else if (hero == 2)
                    {
                        // Hero 2's slot 3 needs hero2item3open, and sets hero2CurBelt to 2.
                        if (values.hero2item3open == true && values.hero2item3 == false && values.curCrystals >= 1000)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 1000;
                            SelectManager.Instance.SetUItext();
                            values.hero2item3 = true;
                            values.hero2CurBelt = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(2, 3);
                            shitem.hero2.UpdateItems(2);
                        }
                    }
                    else if (hero == 3)
                    {
                        // Hero 3's slot 3 needs hero3item3open, and sets hero3CurWeapon to 2.
                        if (values.hero3item3open == true && values.hero3item3 == false && values.curCrystals >= 1000)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 1000;
                            SelectManager.Instance.SetUItext();
                            values.hero3item3 = true;
                            values.hero3CurWeapon = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(3, 3);
                            shitem.hero3.UpdateItems(3);
                        }
                    }
                    else if (hero == 4)
                    {
                        // Hero 4's slot 3 needs hero4item3open, and sets hero4CurAxe to 2.
                        if (values.hero4item3open == true && values.hero4item3 == false && values.curCrystals >= 1000)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 1000;
                            SelectManager.Instance.SetUItext();
                            values.hero4item3 = true;
                            values.hero4CurAxe = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(4, 3);
                            shitem.hero4.UpdateItems(4);
                        }
                    }
                    else if (hero == 5)
                    {
                        // Hero 5's slot 3 needs hero5item3open. It sets hero5CurHelm to 2, while
                        // hero 1's helm field belongs to slot 1, so the part-to-slot pairing
                        // differs from hero to hero.
                        if (values.hero5item3open == true && values.hero5item3 == false && values.curCrystals >= 1000)
                        {
                            AudioManager.instance.PlaySound("Click");
                            AudioManager.instance.PlaySound("Cash");

                            values.curCrystals = values.curCrystals - 1000;
                            SelectManager.Instance.SetUItext();
                            values.hero5item3 = true;
                            values.hero5CurHelm = 2;
                            values.a_items = values.a_items + 1;

                            if (values.a_items >= 10)
                            {
                                values.a_items = 10;
                                if (!values.A12)
                                {
                                    values.A12 = true;
                                }
                            }

                            // As in every branch, the refresh runs on the touched slot with the
                            // fixed hero and slot numbers of this branch rather than with that
                            // slot's own fields.
                            ShopItem shitem = hit.transform.GetComponent<ShopItem>();
                            shitem.skanim.AnimationState.SetAnimation(8, "button_click", false);
                            shitem.SetItem(5, 3);
                            shitem.hero5.UpdateItems(5);
                        }
                    }
                }
            }
        }
    }
}
