/*
 * Runs one artefact card, a card that is removed by any damage, through Spine animation tracks. It
 * also manages two extra renderers and a special effect object that the card itself does not draw.
 * Start picks the intro (arrival or box reveal), starts a looping idle, and hooks the event and
 * completion callbacks. The callbacks fix the renderers' sorting after the intro, show the special
 * effect, and finish fire, lightning or kill removals by freeing the CardManager slot. Blind mode
 * hides the effect and EndBlind shows it again.
 */
using System;
using UnityEngine;
using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;

public class ArtefactCard : BaseCard
{
    private bool needToKill;
    private bool needSwitch1;
    private bool needSwitch2;
    private bool isFire;
    private bool isLightning;

    private SkeletonAnimation artAnim;

    public GameObject landFX;
    public GameObject specialFX;
    public GameObject dissolver;

    /// <summary>
    /// During the intro these renderers take the card's own sorting layer, with part2 one order
    /// above it. Once the intro completes they move to Default with orders 0 and 5.
    /// </summary>
    public MeshRenderer part1;
    public MeshRenderer part2;

    /// <summary>
    /// True until the special effect object is shown. A box card shows it at once; any other card
    /// shows it on the first track 2 completion that no earlier branch takes.
    /// </summary>
    private bool needSpecialFX;

    private CardManager cardManager;


    // Use this for initialization
    void Start()
    {
        cardManager = CardManager.Instance;

        needSwitch1 = true;
        needSwitch2 = true;
        needMove = false;
        isFire = false;
        isLightning = false;
        needToKill = false;
        needSpecialFX = true;

        artAnim = GetComponent<SkeletonAnimation>();

        if (!fromBox)
        {
            part1.sortingLayerName = GetComponent<MeshRenderer>().sortingLayerName;
            part1.sortingOrder = GetComponent<MeshRenderer>().sortingOrder;

            part2.sortingLayerName = GetComponent<MeshRenderer>().sortingLayerName;
            part2.sortingOrder = GetComponent<MeshRenderer>().sortingOrder + 1;

            artAnim.AnimationState.SetAnimation(0, "card_start2", false).TimeScale = 1.5f;
        }
        else
        {
            needSwitch1 = false;
            needSwitch2 = false;

            if (cardManager.isBlind)
            {
                TrackEntry track = artAnim.AnimationState.SetAnimation(0, "card_close_blind", false);
                track.TrackTime = 0.5866667f;
            }
            else
            {
                artAnim.AnimationState.SetAnimation(0, "card_open", false).TimeScale = 1.5f;
            }

            needSpecialFX = false;
            specialFX.SetActive(true);
        }

        // The looping idle starts at a random 0 to 50 frames, which is up to about 1.67 seconds,
        // so artefacts do not animate in step.
        artAnim.AnimationState.SetAnimation(1, "idle1", true).TrackTime = UnityEngine.Random.Range(0f, 50f) / 30f;

        artAnim.AnimationState.Event += HandleEvent;

        artAnim.AnimationState.Complete += delegate(TrackEntry _track)
        {
            //спецэфекты поменяли тип хп магией + задержка, иначе скрывался во время анимации
            if ((isFire || isLightning) && _track.TrackIndex == 2)
            {
                // A close started by fire or lightning has finished. The slot is freed, and a
                // dissolver object gets the position and the next card type so it can play the
                // vanish in this card's place.
                cardManager.slotsState[curx, cury] = false;

                //спавним фантом для анимации исчезновения
                GameObject temp = Instantiate(dissolver, transform.position, new Quaternion(0, 0, 0, 1));
                var temp2 = temp.GetComponent<DestroyCard>();
                temp2.targetX = curx;
                temp2.targetY = cury;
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
                // The intro has completed after startevent. The card opens unless blind mode is
                // on, its renderers drop to the Default layer, and a reload counts this card as
                // done.
                needSwitch2 = false;

                if (!cardManager.isBlind)
                    artAnim.AnimationState.SetAnimation(2, "card_open", false).TimeScale = 1.5f;

                part1.sortingLayerName = "Default";
                part1.sortingOrder = 0;

                part2.sortingLayerName = "Default";
                part2.sortingOrder = 5;

                if (cardManager.isReloading)
                    cardManager.reloadLeft--;
            }
            else if (fromBox && _track.TrackIndex == 0 && cardManager.isOpening)
            {
                cardManager.isOpening = false;
            }
            else if (needSpecialFX && _track.TrackIndex == 2)
            {
                // Runs on a later track 2 completion, normally the card_open started above. The
                // special effect appears only after the card has opened.
                needSpecialFX = false;
                specialFX.SetActive(true);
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
        // Hides the special effect while the card is closed for blind mode.
        specialFX.SetActive(false);
        artAnim.AnimationState.SetAnimation(2, "card_close_blind", false);
    }

    public override void EndBlind()
    {
        specialFX.SetActive(true);
        artAnim.AnimationState.SetAnimation(2, "card_open", false);
    }

    public override void ReceiveFireball(int _value)
    {
        // Fire or lightning that brings the value to zero closes the card for removal by a
        // dissolver. The artefact does not store the value here.
        if (_value <= 0)
        {
            isFire = true;
            _value = 0;
            artAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
        }
        else
            cardManager.fballsLeft--;
    }

    public override void ReceiveLightning(int _value)
    {
        if (_value <= 0)
        {
            isLightning = true;
            _value = 0;
            artAnim.AnimationState.SetAnimation(2, "card_close", false).TimeScale = 1.5f;
        }
    }

    public override void ReceiveDamage(int _value, int _targetX, int _targetY)
    {
        // Any damage removes the artefact whatever the amount: a replacement is queued at the
        // coordinates and hit1 starts.
        cardManager.AddCardToList(_targetX, _targetY, cardManager.GetNextCardType(), false);
        KillCard();
    }

    public override void KillCard()
    {
        needToKill = true;
        artAnim.AnimationState.SetAnimation(2, "hit1", false);
    }

    public override void KillCard2()
    {
        cardManager.slotsState[curx, cury] = false;
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (needMove)
        {
            if (!cardManager.slotsState[curx, cury])
            {
                // The card eases toward targetPos while its slot flag is false. Within 0.01 units
                // it snaps into place and sets the flag, which stops the movement.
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
