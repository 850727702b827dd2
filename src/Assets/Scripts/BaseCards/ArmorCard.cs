/*
 * Runs one armor card, a card whose number sits on frozen animation track 3, through the same
 * Spine track scheme as the other board cards. Start registers the card in CardManager.curRegen,
 * starts the intro and a looping idle, and shows the starting value. The event and completion
 * callbacks then open, replace or destroy the card. Fireball, lightning and plain damage each
 * write a new value, and at zero they start either a close that ends in a dissolver replacement or
 * a hit that ends in removal. Every removal path subtracts the curRegen count again, clamped at 0.
 */
using System;
using UnityEngine;
using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;

public class ArmorCard : BaseCard
{
    private bool needToKill;
    private bool needSwitch1;
    private bool needSwitch2;
    private bool isFire;
    private bool isLightning;

    private SkeletonAnimation hpAnim;

    public GameObject landFX;
    public GameObject dissolver;

    private CardManager cardManager;

    // Use this for initialization
    void Start()
    {
        cardManager = CardManager.Instance;
        cardManager.curRegen += 1;

        needSwitch1 = true;
        needSwitch2 = true;
        needMove = false;
        isFire = false;
        isLightning = false;
        needToKill = false;

        hpAnim = GetComponent<SkeletonAnimation>();

        // A card that does not come from the box plays the arrival animation and later opens from
        // the completion handler. A box card skips that and only clears isOpening when track 0
        // completes.
        if (!fromBox)
        {
            hpAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
        }
        else
        {
            needSwitch1 = false;
            needSwitch2 = false;

            if (cardManager.isBlind)
            {
                TrackEntry track = hpAnim.AnimationState.SetAnimation(0, "card_close_blind", false);
                track.TrackTime = 0.5866667f;
            }
            else
            {
                hpAnim.AnimationState.SetAnimation(0, "card_open", false).TimeScale = 1.5f;
            }
        }

        // The looping idle starts at a random 25 to 150 frames, which is 0.83 to 5 seconds, so
        // cards placed together do not animate in step.
        hpAnim.AnimationState.SetAnimation(1, "idle1", true).TrackTime = UnityEngine.Random.Range(25f, 150f) / 30f;

        // Full armor and book cards get no numbers track. For them the damage methods skip the
        // pose update, and setHP returns early for a book because track 3 is empty.
        if (type != CardManager.FULL_ARMOR_ID && type != CardManager.BOOK_ID)
        {
            hpAnim.AnimationState.SetAnimation(3, "numbers", false).TimeScale = 0;
            setHP(value, false, false);
        }

        hpAnim.AnimationState.Event += HandleEvent;

        hpAnim.AnimationState.Complete += delegate(TrackEntry _track)
        {
            //спецэфекты поменяли тип хп магией + задержка, иначе скрывался во время анимации
            if ((isFire || isLightning) && _track.TrackIndex == 2)
            {
                // A fire or lightning hit at zero value played card_close on track 2. Its
                // completion frees the slot, gives the position and the next card type to a
                // dissolver object that plays the vanish, and destroys this card.
                cardManager.slotsState[curx, cury] = false;

                //спавним фантом для анимации исчезновения
                GameObject temp = Instantiate(dissolver, transform.position, new Quaternion(0, 0, 0, 1));
                var temp2 = temp.GetComponent<DestroyCard>();
                temp2.targetX = curx;
                temp2.targetY = cury;

                cardManager.curRegen -= 1;
                if (cardManager.curRegen < 0)
                    cardManager.curRegen = 0;

                temp2.targetType = cardManager.GetNextCardType();

                if (isFire)
                {
                    temp2.isFire = true;
                    isFire = false;
                }
                else
                    isLightning = false;

                Destroy(gameObject);
            }

            if (needToKill && _track.TrackIndex == 2)
            {
                needToKill = false;
                cardManager.slotsState[curx, cury] = false;
                Destroy(gameObject);
            }
            else if (needSwitch2 && !needSwitch1 && _track.TrackIndex == 0) //т.к setstart и setopen троится, у разных локаций разный ивент завершения
            {
                // The intro has completed after startevent. The flag is cleared so that later
                // track 0 completions do not reopen the card or decrement reloadLeft again.
                needSwitch2 = false;

                if (!cardManager.isBlind)
                    hpAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;

                if (cardManager.isReloading)
                    cardManager.reloadLeft--;
            }
            else if (fromBox && _track.TrackIndex == 0 && cardManager.isOpening)
            {
                cardManager.isOpening = false;
            }

            return;
        };

    }

    void HandleEvent(TrackEntry _track, Spine.Event _event)
    {
        if (_event.Data.Name == "startevent" && needSwitch1)
        {
            needSwitch1 = false;

            GameObject temp = Instantiate(landFX, transform.position, new Quaternion(0, 0, 0, 1));
        }
    }

    public override void SetBlind()
    {
        hpAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
    }

    public override void EndBlind()
    {
        hpAnim.AnimationState.SetAnimation(2, "card_open", false);
    }

    public override void setHP(int _value, bool _dmg = true, bool _armor = false)
    {
        // Full armor shows no number, so its value is not changed here at all.
        if (type != CardManager.FULL_ARMOR_ID)
        {
            TrackEntry temp = hpAnim.AnimationState.GetCurrent(3);

            if (temp == null)
                return;

            if (_value <= 0)    //т.к вызывается также конструктор
            {
                _value = 0;
            }

            temp.TrackTime = (_value + 0.6f) / 30;
            value = _value;
        }
    }

    public override void ReceiveFireball(int _value)
    {
        TrackEntry temp = null;

        // Full armor skips the track lookup and keeps temp null, so it still runs the fire logic
        // but gets no pose update.
        if (type != CardManager.FULL_ARMOR_ID)
        { 
            temp = hpAnim.AnimationState.GetCurrent(3);

            if (temp == null)
                return;
        }

        // A fireball that brings the value to zero or below marks the card for fire removal and
        // closes it, while a card that survives counts the fireball down instead. For example, if
        // value 2 is hit down to 0, isFire is set and card_close plays; if it is hit down to 1,
        // fballsLeft drops and the pose shows 1.
        if (_value <= 0)
        {
            isFire = true;
            _value = 0;
            hpAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
        }
        else
            cardManager.fballsLeft--;

        if (type != CardManager.FULL_ARMOR_ID && temp != null)
            temp.TrackTime = (_value + 0.6f) / 30;

        value = _value;
    }

    public override void ReceiveLightning(int _value)
    {
        TrackEntry temp = null;

        if (type != CardManager.FULL_ARMOR_ID)
        { 
            temp = hpAnim.AnimationState.GetCurrent(3);

            if (temp == null)
                return;
        }

        // Works like the fireball path but leaves fballsLeft alone. The dissolver is then created
        // without its fire flag.
        if (_value <= 0)
        {
            isLightning = true;
            _value = 0;
            hpAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
        }

        if (type != CardManager.FULL_ARMOR_ID && temp != null)
            temp.TrackTime = (_value + 0.6f) / 30;

        value = _value;
    }

    public override void ReceiveDamage(int _value, int _targetX, int _targetY)
    {
        TrackEntry temp = null;

        if (type != CardManager.FULL_ARMOR_ID)
        { 
            temp = hpAnim.AnimationState.GetCurrent(3);

            if (temp == null)
                return;
        }

        if (_value <= 0)
        {
            _value = 0;
            // At zero the replacement card is queued at the target coordinates, and the kill
            // starts before the value is written.
            cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false);
            KillCard();
        }

        if (type != CardManager.FULL_ARMOR_ID && temp != null)
            temp.TrackTime = (_value + 0.6f) / 30;

        value = _value;
    }

    public override void KillCard()
    {
        // The count is reduced here because the later hit1 completion destroys the card without
        // touching curRegen.
        cardManager.curRegen -= 1;
        if (cardManager.curRegen < 0)
            cardManager.curRegen = 0;

        needToKill = true;
        hpAnim.AnimationState.SetAnimation(2, "hit1", false);
    }

    public override void KillCard2()
    {
        cardManager.curRegen -= 1;
        if (cardManager.curRegen < 0)
            cardManager.curRegen = 0;

        // Removes the card at once with no animation, and also releases its curRegen count.
        cardManager.slotsState[curx, cury] = false;
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (needMove)
        {
            // Movement runs only while the slot flag is false. Arriving within 0.01 units snaps
            // the card into place and sets the flag, which ends the movement.
            if (!cardManager.slotsState[curx, cury])
            {
                transform.position = Vector3.Lerp(transform.position, targetPos, 8f * Time.deltaTime);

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
