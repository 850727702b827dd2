/*
 * Runs a gold card that shows its value on the frozen "numbers" animation of Spine track 3. It
 * uses track 0 for entry, track 1 for idle, and track 2 for open, close, blind and hit. Damage and
 * spell calls pass in the new value. At 0 a spell plays card_close, and the Complete handler swaps
 * the card for a dissolver once track 2 ends; damage queues the next card at the target and plays
 * hit1 through KillCard. KillCard also spawns a copy of specialFX at the card outside a reload,
 * except for book cards.
 */
using UnityEngine;
using Spine.Unity;

public class GoldCard : BaseCard {
    bool needToKill, needSwitch1, needSwitch2, isFire, isLightning;
    SkeletonAnimation goldAnim;
    public GameObject landFX, specialFX, dissolver;

    CardManager cardManager;
    // Use this for initialization

    void Start () {
        cardManager = CardManager.Instance;

        needSwitch1 = true;
        needSwitch2 = true;
        needMove = false;
        isFire = false;
        isLightning = false;
        needToKill = false;

        goldAnim = gameObject.GetComponent<SkeletonAnimation>();
        // A card not from a box plays card_start2 and opens in the Complete handler after
        // startevent; a box card opens, or shows the blind close, at once.
        if (!fromBox)
        {
            Spine.TrackEntry te = goldAnim.AnimationState.SetAnimation(0, "card_start2", false);
            te.TimeScale = 1.5f;
        } else
        {
            needSwitch1 = false;
            needSwitch2 = false;
            if (cardManager.isBlind)
            {
                Spine.TrackEntry te = goldAnim.AnimationState.SetAnimation(0, "card_close_blind", false);
                // Jumps to a fixed time in the blind close instead of its first frame, the same
                // time the enemy and food cards use.
                te.TrackTime = 0.58666666666666665f;
            }
            else
            {
                Spine.TrackEntry te = goldAnim.AnimationState.SetAnimation(0, "card_open", false);
                te.TimeScale = 1.5f;
            }
        }

        Spine.TrackEntry te2 = goldAnim.AnimationState.SetAnimation(1, "idle1", true);
        te2.TrackTime = Random.Range(25f, 150f) / 30f;

        Spine.TrackEntry te3 = goldAnim.AnimationState.SetAnimation(3, "numbers", false);
        te3.TimeScale = 0f;
        // Must follow the track 3 setup, since setHP returns without storing when track 3 is
        // empty.
        setHP(value, false, false);

        goldAnim.AnimationState.Event += HandleEvent;
        // Fires for every track. Index checks route spell and hit kills (track 2) and the entry or
        // box open (track 0).
        goldAnim.AnimationState.Complete += delegate (Spine.TrackEntry _track) {
            if (isFire || isLightning)
            {
                // Spell kill: the dissolver gets the slot coordinates, the next card type and the
                // fire flag, and this card is destroyed in the same callback.
                if (_track.TrackIndex == 2)
                {
                    cardManager.slotsState[curx, cury] = false;
                    GameObject go = Instantiate(dissolver, transform.position, new Quaternion(0, 0, 0, 1));
                    DestroyCard dc = go.GetComponent<DestroyCard>();
                    dc.targetX = curx;
                    dc.targetY = cury;
                    dc.targetType = cardManager.GetNextCardType();
                    if (isFire)
                    {
                        dc.isFire = true;
                        isFire = false;
                    }
                    else
                    {
                        isLightning = false;
                    }
                    Destroy(gameObject);
                }
            }

            if (needToKill && _track.TrackIndex == 2)
            {
                needToKill = false;
                cardManager.slotsState[curx, cury] = false;
                Destroy(gameObject);
            }
            else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0)
            {
                needSwitch2 = false;
                if (!cardManager.isBlind)
                {
                    Spine.TrackEntry te = goldAnim.AnimationState.SetAnimation(2, "card_open", false);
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
            }
        };
    }

    void HandleEvent(Spine.TrackEntry _track, Spine.Event _event)
    {
        if (_event.Data.Name == "startevent" && needSwitch1)
        {
            needSwitch1 = false;
            Instantiate(landFX, transform.position, new Quaternion(0, 0, 0, 1));
        }
    }

    public override void SetBlind()
    {
        Spine.TrackEntry te = goldAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
    }

    public override void EndBlind()
    {
        Spine.TrackEntry te = goldAnim.AnimationState.SetAnimation(2, "card_open", false);
    }

    /// <summary>
    /// Scrubs track 3 to (_value + 0.6) / 30 seconds, so 10 gives 10.6 / 30, about 0.353 s.
    /// Negatives clamp to 0.
    /// </summary>
    public override void setHP(int _value, bool _dmg = true, bool _armor = false)
    {
        Spine.TrackEntry te3 = goldAnim.AnimationState.GetCurrent(3);
        if (te3 == null)
            return;
        if (_value <= 0)
        {
            _value = 0;
        }
        te3.TrackTime = (_value+0.6f)/30f;
        value = _value;
    }

    /// <summary>
    /// At 0 it starts a fire kill through card_close; above 0 it lowers fballsLeft. The value is
    /// replaced, not reduced.
    /// </summary>
    public override void ReceiveFireball(int _value)
    {
        Spine.TrackEntry te3 = goldAnim.AnimationState.GetCurrent(3);
        if (te3 == null)
            return;
        if (_value <= 0)
        {
            isFire = true;
            _value = 0;
            Spine.TrackEntry te = goldAnim.AnimationState.SetAnimation(2, "card_close", false);
            te.TimeScale = 1.5f;
        } else
        {
            cardManager.fballsLeft--;
        }
        te3.TrackTime = (_value + 0.6f) / 30f;
        value = _value;
    }

    /// <summary>
    /// Like ReceiveFireball, but fballsLeft is not changed.
    /// </summary>
    public override void ReceiveLightning(int _value)
    {
        Spine.TrackEntry te3 = goldAnim.AnimationState.GetCurrent(3);
        if (te3 == null)
            return;
        if (_value <= 0)
        {
            isLightning = true;
            _value = 0;
            Spine.TrackEntry te = goldAnim.AnimationState.SetAnimation(2, "card_close", false);
            te.TimeScale = 1.5f;
        }
        te3.TrackTime = (_value + 0.6f) / 30f;
        value = _value;
    }

    /// <summary>
    /// At 0 it queues the next card at the target coordinates before starting the hit kill.
    /// </summary>
    public override void ReceiveDamage(int _value, int _targetX, int _targetY)
    {
        Spine.TrackEntry te3 = goldAnim.AnimationState.GetCurrent(3);
        if (te3 == null)
            return;
        if (_value <= 0)
        {
            _value = 0;
            cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false);
            KillCard();
        }
        te3.TrackTime = (_value + 0.6f) / 30f;
        value = _value;
    }

    public override void KillCard()
    {
        // Spawns a new specialFX instance at the card's position; it is a separate object that
        // this class does not destroy.
        if(!cardManager.isReloading && type != CardManager.BOOK_ID)
        {
            GameObject go = Instantiate(specialFX);
            go.transform.position = transform.position;
        }
        needToKill = true;
        Spine.TrackEntry te = goldAnim.AnimationState.SetAnimation(2, "hit1", false);
    }

    /// <summary>
    /// Immediate removal: frees the slot and destroys the card without animation or specialFX.
    /// </summary>
    public override void KillCard2()
    {
        cardManager.slotsState[curx, cury] = false;
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update () {
        // Eases into the slot at 8 × deltaTime of the remaining gap per frame, then snaps and
        // marks the slot once within 0.01 units.
        if (needMove && !cardManager.slotsState[curx, cury])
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
