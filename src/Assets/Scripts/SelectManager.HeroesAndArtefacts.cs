/*
 * Drives the hero carousel and the artefact reroll on the select screen for this part of
 * SelectManager. The two swipe methods move the selection one step around the fixed cycle 1, 2, 3,
 * 5, 4 and pass the result to ActivateHero. ActivateHero swaps the card animations, stores the
 * choice in values.curHero, and refreshes the start and buy buttons plus whichever info panel
 * i_curState selects. RerollArtefacts draws new artefact ids from 1 to 16 for each slot whose
 * slotNPrice flag is false and writes them to values.slot1art to slot3art. It then sets the icon
 * frames, the frozen button frames and the price labels from those ids and values.curCoins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Spine;
using Spine.Unity;

public partial class SelectManager : MonoBehaviour
{

    /// <summary>
    /// Steps backwards through the cycle 1, 2, 3, 5, 4, so from hero 1 it wraps to 4 and from 4 it
    /// goes to 5. Any curHero outside 1 to 5 is passed unchanged to ActivateHero.
    /// </summary>
    void SwipeHeroRight()
    {
        // Clears canChange before the hero switch; nothing in this method sets it back to true.
        canChange = false;
        // Starts from the current hero so that an unmatched value falls through unchanged rather
        // than becoming zero.
        int curhero = values.curHero;

        if (values.curHero == 1)
            curhero = 4;
        else if (values.curHero == 2)
            curhero = 1;
        else if (values.curHero == 3)
            curhero = 2;
        else if (values.curHero == 5)
            curhero = 3;
        else if (values.curHero == 4)
            curhero = 5;

        // ActivateHero itself writes the new value into values.curHero, so this method never
        // assigns it directly.
        ActivateHero(curhero);
    }

    /// <summary>
    /// Steps forwards through the same cycle that SwipeHeroRight walks in reverse: 1 goes to 2, 3
    /// goes to 5, and 4 wraps back to 1.
    /// </summary>
    void SwipeHeroLeft()
    {
        canChange = false;
        int curhero = values.curHero;

        if (values.curHero == 1)
            curhero = 2;
        else if (values.curHero == 2)
            curhero = 3;
        else if (values.curHero == 3)
            curhero = 5;
        else if (values.curHero == 5)
            curhero = 4;
        else if (values.curHero == 4)
            curhero = 1;

        ActivateHero(curhero);
    }
    
    /// <summary>
    /// Replaces the artefact in every slot whose slotNPrice flag is false with a new random one. A
    /// slot whose flag is true keeps its artefact and its button, but its icon frame is still
    /// re-applied below. New ids avoid all three current slot ids and each other.
    /// </summary>
    public void RerollArtefacts()
    {
        // Resets the artefact selection and shows the empty info frame, so no detail panel refers
        // to an artefact that may just have been replaced.
        a_curSelected = 0;
        artInfoTrack.TrackTime = art_emptyFrame;

        // srN records whether slot N received a new id in this call. Later loops use these flags
        // to know which earlier newStuff values are real picks and which are still -1.
        bool sr1 = false;
        bool sr2 = false;
        bool sr3 = false;
        int newStuff1 = -1;
        int newStuff2 = -1;
        int newStuff3 = -1;

        // Int Random.Range excludes its upper bound, so draws fall in 1 to 16. The draw repeats
        // until the value misses all three current slot ids. This includes the slot being
        // replaced, so a rerolled slot never keeps its old artefact.
        if (!slot1Price)
            while (!sr1)
            {
                newStuff1 = Random.Range(1, 17);

                // Example: slots hold 3, 7 and 12. A draw of 7 is rejected and drawn again; a
                // later 9 is accepted, so sr1 becomes true and newStuff1 is 9.
                if (newStuff1 != values.slot1art && newStuff1 != values.slot2art && newStuff1 != values.slot3art)
                    sr1 = true;
            }

        // Same draw as slot 1. When slot 1 was also rerolled, the value must also differ from
        // newStuff1, so two slots cannot receive the same new artefact in one call.
        if(!slot2Price)
        while (!sr2)
        {
            newStuff2 = Random.Range(1, 17);

            // The sr1 check matters because newStuff1 stays -1 when slot 1 was skipped. Comparing
            // against it would be harmless, but the flag keeps the rule explicit.
            if (newStuff2 != values.slot1art && newStuff2 != values.slot2art && newStuff2 != values.slot3art)
                if (sr1)
                {
                    if (newStuff2 != newStuff1)
                        sr2 = true;
                }
                else
                    sr2 = true;
        }
        
        // Slot 3 must avoid the three current ids plus whichever of newStuff1 and newStuff2 were
        // actually picked. At most five values are excluded out of sixteen, so each loop has at
        // least 11 acceptable values to hit.
        if(!slot3Price)
        while (!sr3)
        {
            newStuff3 = Random.Range(1, 17);

            // The nested branches cover the four combinations of sr1 and sr2. The trailing else-if
            // handles the case where only slot 2 was rerolled, or neither slot was.
            if (newStuff3 != values.slot1art && newStuff3 != values.slot2art && newStuff3 != values.slot3art)
                if (sr1)
                {
                    if (newStuff3 != newStuff1)
                        if (sr2)
                        {
                            if (newStuff3 != newStuff2)
                                sr3 = true;
                        }
                        else
                            sr3 = true;
                }
                else if (!sr2 || newStuff3 != newStuff2)
                    sr3 = true;
        }

        // New ids are written only after all three draws finish. This is why the loops compare
        // against the old slot ids rather than against partly updated ones.
        if (sr1)
            values.slot1art = newStuff1;
        if (sr2)
            values.slot2art = newStuff2;
        if (sr3)
            values.slot3art = newStuff3;

        // Moves each slot icon's animation track to the off frame of the artefact now in that
        // slot. An id outside 1 to 16 leaves the icon on its previous frame.
        if (values.slot1art == 1)
            a_icon1Track.TrackTime = a1offFrame;
        else if (values.slot1art == 2)
            a_icon1Track.TrackTime = a2offFrame;
        else if (values.slot1art == 3)
            a_icon1Track.TrackTime = a3offFrame;
        else if (values.slot1art == 4)
            a_icon1Track.TrackTime = a4offFrame;
        else if (values.slot1art == 5)
            a_icon1Track.TrackTime = a5offFrame;
        else if (values.slot1art == 6)
            a_icon1Track.TrackTime = a6offFrame;
        else if (values.slot1art == 7)
            a_icon1Track.TrackTime = a7offFrame;
        else if (values.slot1art == 8)
            a_icon1Track.TrackTime = a8offFrame;
        else if (values.slot1art == 9)
            a_icon1Track.TrackTime = a9offFrame;
        else if (values.slot1art == 10)
            a_icon1Track.TrackTime = a10offFrame;
        else if (values.slot1art == 11)
            a_icon1Track.TrackTime = a11offFrame;
        else if (values.slot1art == 12)
            a_icon1Track.TrackTime = a12offFrame;
        else if (values.slot1art == 13)
            a_icon1Track.TrackTime = a13offFrame;
        else if (values.slot1art == 14)
            a_icon1Track.TrackTime = a14offFrame;
        else if (values.slot1art == 15)
            a_icon1Track.TrackTime = a15offFrame;
        else if (values.slot1art == 16)
            a_icon1Track.TrackTime = a16offFrame;

        // Same lookup for the second slot icon.
        if (values.slot2art == 1)
            a_icon2Track.TrackTime = a1offFrame;
        else if (values.slot2art == 2)
            a_icon2Track.TrackTime = a2offFrame;
        else if (values.slot2art == 3)
            a_icon2Track.TrackTime = a3offFrame;
        else if (values.slot2art == 4)
            a_icon2Track.TrackTime = a4offFrame;
        else if (values.slot2art == 5)
            a_icon2Track.TrackTime = a5offFrame;
        else if (values.slot2art == 6)
            a_icon2Track.TrackTime = a6offFrame;
        else if (values.slot2art == 7)
            a_icon2Track.TrackTime = a7offFrame;
        else if (values.slot2art == 8)
            a_icon2Track.TrackTime = a8offFrame;
        else if (values.slot2art == 9)
            a_icon2Track.TrackTime = a9offFrame;
        else if (values.slot2art == 10)
            a_icon2Track.TrackTime = a10offFrame;
        else if (values.slot2art == 11)
            a_icon2Track.TrackTime = a11offFrame;
        else if (values.slot2art == 12)
            a_icon2Track.TrackTime = a12offFrame;
        else if (values.slot2art == 13)
            a_icon2Track.TrackTime = a13offFrame;
        else if (values.slot2art == 14)
            a_icon2Track.TrackTime = a14offFrame;
        else if (values.slot2art == 15)
            a_icon2Track.TrackTime = a15offFrame;
        else if (values.slot2art == 16)
            a_icon2Track.TrackTime = a16offFrame;

        // Same lookup for the third slot icon.
        if (values.slot3art == 1)
            a_icon3Track.TrackTime = a1offFrame;
        else if (values.slot3art == 2)
            a_icon3Track.TrackTime = a2offFrame;
        else if (values.slot3art == 3)
            a_icon3Track.TrackTime = a3offFrame;
        else if (values.slot3art == 4)
            a_icon3Track.TrackTime = a4offFrame;
        else if (values.slot3art == 5)
            a_icon3Track.TrackTime = a5offFrame;
        else if (values.slot3art == 6)
            a_icon3Track.TrackTime = a6offFrame;
        else if (values.slot3art == 7)
            a_icon3Track.TrackTime = a7offFrame;
        else if (values.slot3art == 8)
            a_icon3Track.TrackTime = a8offFrame;
        else if (values.slot3art == 9)
            a_icon3Track.TrackTime = a9offFrame;
        else if (values.slot3art == 10)
            a_icon3Track.TrackTime = a10offFrame;
        else if (values.slot3art == 11)
            a_icon3Track.TrackTime = a11offFrame;
        else if (values.slot3art == 12)
            a_icon3Track.TrackTime = a12offFrame;
        else if (values.slot3art == 13)
            a_icon3Track.TrackTime = a13offFrame;
        else if (values.slot3art == 14)
            a_icon3Track.TrackTime = a14offFrame;
        else if (values.slot3art == 15)
            a_icon3Track.TrackTime = a15offFrame;
        else if (values.slot3art == 16)
            a_icon3Track.TrackTime = a16offFrame;

        // Rebuilds the purchase button only for slots that were rerolled above.
        if (!slot1Price)
        {
            // Restarts button_idle on track 0 and sets TimeScale to 0, so the button shows a
            // single still frame chosen by TrackTime rather than playing.
            TrackEntry trackEntry = artefactBtn1.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "button_idle", false);
            trackEntry.TimeScale = 0f;

            // The slotNAD flag picks a separate frame and blanks the price text. A slot with this
            // flag set gets no coin price, and slot1p keeps whatever value it held before.
            if (slot1AD)
            {
                trackEntry.TrackTime = 0.053333335f;
                slot1Text.text = "";
            }
            else
            {
                // Fixed price for each artefact id. For example, id 9 costs 2500 and id 3 costs
                // 750. Any other id leaves slot1p at its previous value.
                if (values.slot1art == 1)
                    slot1p = 1500;
                else if (values.slot1art == 2)
                    slot1p = 2500;
                else if (values.slot1art == 3)
                    slot1p = 750;
                else if (values.slot1art == 4)
                    slot1p = 1000;
                else if (values.slot1art == 5)
                    slot1p = 1500;
                else if (values.slot1art == 6)
                    slot1p = 1500;
                else if (values.slot1art == 7)
                    slot1p = 1500;
                else if (values.slot1art == 8)
                    slot1p = 750;
                else if (values.slot1art == 9)
                    slot1p = 2500;
                else if (values.slot1art == 10)
                    slot1p = 1000;
                else if (values.slot1art == 11)
                    slot1p = 1000;
                else if (values.slot1art == 12)
                    slot1p = 2000;
                else if (values.slot1art == 13)
                    slot1p = 2500;
                else if (values.slot1art == 14)
                    slot1p = 750;
                else if (values.slot1art == 15)
                    slot1p = 2000;
                else if (values.slot1art == 16)
                    slot1p = 2000;

                // Chooses between two frames by affordability. With curCoins 2000 and a price of
                // 2500, the 0.12 frame is shown; with 2500 or more coins, the 0.086666666 frame is
                // shown.
                if (values.curCoins >= slot1p)
                    trackEntry.TrackTime = 0.086666666f;
                else
                    trackEntry.TrackTime = 0.12f;

                // The label shows the price even when the player cannot afford it.
                slot1Text.text = slot1p.ToString();
            }
        }

        // Same rebuild for slot 2.
        if (!slot2Price)
        {
            TrackEntry trackEntry = artefactBtn2.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "button_idle", false);
            trackEntry.TimeScale = 0f;

            if (slot2AD)
            {
                trackEntry.TrackTime = 0.053333335f;
                slot2Text.text = "";
            }
            else
            {
                trackEntry.TrackTime = 0.086666666f;

                if (values.slot2art == 1)
                    slot2p = 1500;
                else if (values.slot2art == 2)
                    slot2p = 2500;
                else if (values.slot2art == 3)
                    slot2p = 750;
                else if (values.slot2art == 4)
                    slot2p = 1000;
                else if (values.slot2art == 5)
                    slot2p = 1500;
                else if (values.slot2art == 6)
                    slot2p = 1500;
                else if (values.slot2art == 7)
                    slot2p = 1500;
                else if (values.slot2art == 8)
                    slot2p = 750;
                else if (values.slot2art == 9)
                    slot2p = 2500;
                else if (values.slot2art == 10)
                    slot2p = 1000;
                else if (values.slot2art == 11)
                    slot2p = 1000;
                else if (values.slot2art == 12)
                    slot2p = 2000;
                else if (values.slot2art == 13)
                    slot2p = 2500;
                else if (values.slot2art == 14)
                    slot2p = 750;
                else if (values.slot2art == 15)
                    slot2p = 2000;
                else if (values.slot2art == 16)
                    slot2p = 2000;

                // This affordability check decides the final frame for slot 2, so the TrackTime
                // set just above does not remain.
                if (values.curCoins >= slot2p)
                    trackEntry.TrackTime = 0.086666666f;
                else
                    trackEntry.TrackTime = 0.12f;

                slot2Text.text = slot2p.ToString();
            }
        }

        // Same rebuild for slot 3, using the same price table and the same frame choice.
        if (!slot3Price)
        {
            TrackEntry trackEntry = artefactBtn3.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "button_idle", false);
            trackEntry.TimeScale = 0f;

            if (slot3AD)
            {
                trackEntry.TrackTime = 0.053333335f;
                slot3Text.text = "";
            }
            else
            {
                trackEntry.TrackTime = 0.086666666f;

                if (values.slot3art == 1)
                    slot3p = 1500;
                else if (values.slot3art == 2)
                    slot3p = 2500;
                else if (values.slot3art == 3)
                    slot3p = 750;
                else if (values.slot3art == 4)
                    slot3p = 1000;
                else if (values.slot3art == 5)
                    slot3p = 1500;
                else if (values.slot3art == 6)
                    slot3p = 1500;
                else if (values.slot3art == 7)
                    slot3p = 1500;
                else if (values.slot3art == 8)
                    slot3p = 750;
                else if (values.slot3art == 9)
                    slot3p = 2500;
                else if (values.slot3art == 10)
                    slot3p = 1000;
                else if (values.slot3art == 11)
                    slot3p = 1000;
                else if (values.slot3art == 12)
                    slot3p = 2000;
                else if (values.slot3art == 13)
                    slot3p = 2500;
                else if (values.slot3art == 14)
                    slot3p = 750;
                else if (values.slot3art == 15)
                    slot3p = 2000;
                else if (values.slot3art == 16)
                    slot3p = 2000;

                // Final frame for slot 3, chosen by comparing curCoins with slot3p, as for slot 1.
                if (values.curCoins >= slot3p)
                    trackEntry.TrackTime = 0.086666666f;
                else
                    trackEntry.TrackTime = 0.12f;

                slot3Text.text = slot3p.ToString();
            }
        }
        
    }

    /// <summary>
    /// Switches the selected hero card to t and refreshes the surrounding UI for t. The previous
    /// hero has to be reset first, while values.curHero still holds the old number.
    /// </summary>
    public void ActivateHero(int t)
    {
        // Sends the previously selected card back to card_idle and clears its startIdle flag. If t
        // equals the current hero, this reset is immediately overridden below, so reselecting a
        // hero replays menustart rather than leaving it idle.
        if (values.curHero == 1)
        {
            hero1anim.GetComponent<Hero1Select>().startIdle = false;
            hero1anim.AnimationState.SetAnimation(0, "card_idle", false);
        }
        else
        if (values.curHero == 2)
        {
            hero2anim.GetComponent<Hero1Select>().startIdle = false;
            hero2anim.AnimationState.SetAnimation(0, "card_idle", false);
        }
        else
        if (values.curHero == 3)
        {
            hero3anim.GetComponent<Hero1Select>().startIdle = false;
            hero3anim.AnimationState.SetAnimation(0, "card_idle", false);
        }
        else
        if (values.curHero == 4)
        {
            hero4anim.GetComponent<Hero1Select>().startIdle = false;
            hero4anim.AnimationState.SetAnimation(0, "card_idle", false);
        }
        else
        if (values.curHero == 5)
        {
            hero5anim.GetComponent<Hero1Select>().startIdle = false;
            hero5anim.AnimationState.SetAnimation(0, "card_idle", false);
        }

        // Plays menustart on the new card with startIdle set, then plays that hero's sound. Hero 5
        // plays two sounds. A t outside 1 to 5 leaves no card active.
        if (t == 1)
        {
            hero1anim.GetComponent<Hero1Select>().startIdle = true;
            hero1anim.AnimationState.SetAnimation(0, "menustart", false);
            AudioManager.instance.PlaySound("Whoosh");
        }
        else
        if (t == 2)
        {
            hero2anim.GetComponent<Hero1Select>().startIdle = true;
            hero2anim.AnimationState.SetAnimation(0, "menustart", false);
            AudioManager.instance.PlaySound("Wolf");
        }
        else
        if (t == 3)
        {
            hero3anim.GetComponent<Hero1Select>().startIdle = true;
            hero3anim.AnimationState.SetAnimation(0, "menustart", false);
            AudioManager.instance.PlaySound("Rush");
        }
        else
        if (t == 4)
        {
            hero4anim.GetComponent<Hero1Select>().startIdle = true;
            hero4anim.AnimationState.SetAnimation(0, "menustart", false);
            AudioManager.instance.PlaySound("Berserker");
        }
        else
        if (t == 5)
        {
            hero5anim.GetComponent<Hero1Select>().startIdle = true;
            hero5anim.AnimationState.SetAnimation(0, "menustart", false);
            AudioManager.instance.PlaySound("Whoosh");
            AudioManager.instance.PlaySound("valkSound");
        }

        // Stored before the early return, so the selection is kept even while the shop is open.
        values.curHero = t;

        // While the shop is active, only the card animation and curHero change; the buttons and
        // info panels below are left as they are.
        if (isShopActive)
            return;

        // Shown by default here. The unlock checks at the end hide it again for a locked hero.
        startBtn.SetActive(true);

        // i_curState selects the info panel. Only state 1 hides the exit button and shows the info
        // and skills buttons.
        if (i_curState == 1)
        {
            i_exitBtn.gameObject.SetActive(false);
            i_infoBtn.gameObject.SetActive(true);
            i_skillsBtn.gameObject.SetActive(true);
        }
        else
            i_exitBtn.gameObject.SetActive(true);

        // State 1 first blanks all three perk labels and restores their default positions. This
        // stops text or layout left over from hero 3, which alone fills a third perk, from showing
        // for another hero.
        if (i_curState == 1)
        {
            perk1UI.text = "";
            perk2UI.text = "";
            perk3UI.text = "";
            // perk2UI and perk3UI share one default position. perk3 is empty unless hero 3 is
            // chosen, which then spreads the three labels 0.4 apart.
            perk1UI.transform.position = new Vector3(0.4f, 3.1f, -0.8f);
            perk2UI.transform.position = new Vector3(0.4f, 2.6f, -0.8f);
            perk3UI.transform.position = new Vector3(0.4f, 2.6f, -0.8f);

            skillsInfo.gameObject.SetActive(false);

            // For each hero, the info track frame, description and perk texts are all selected by
            // t.
            if (t == 1)
            {
                heroInfoTrack.TrackTime = h_hero1Frame;
                heroInfoUI.text = hero1desc;
                perk1UI.text = hero1perk1;
                perk2UI.text = hero1perk2;
            }
            else
            if (t == 2)
            {
                heroInfoTrack.TrackTime = h_hero2Frame;
                heroInfoUI.text = hero2desc;
                perk1UI.text = hero2perk1;
                perk2UI.text = hero2perk2;
            }
            else
            if (t == 3)
            {
                heroInfoTrack.TrackTime = h_hero3Frame;
                heroInfoUI.text = hero3desc;
                perk1UI.text = hero3perk1;
                perk2UI.text = hero3perk2;
                perk3UI.text = hero3perk3;
                perk1UI.transform.position = new Vector3(0.4f, 3.2f, -0.8f);
                perk2UI.transform.position = new Vector3(0.4f, 2.8f, -0.8f);
                perk3UI.transform.position = new Vector3(0.4f, 2.4f, -0.8f);
            }
            else
            if (t == 4)
            {
                heroInfoTrack.TrackTime = h_hero4Frame;
                heroInfoUI.text = hero4desc;
                perk1UI.text = hero4perk1;
                perk2UI.text = hero4perk2;
            }
            else
            if (t == 5)
            {
                heroInfoTrack.TrackTime = h_hero5Frame;
                heroInfoUI.text = hero5desc;
                perk1UI.text = hero5perk1;
                perk2UI.text = hero5perk2;
            }
        }
        else
        if (i_curState == 2)
        {
            // State 2 reads values.curHero, which already equals t at this point, so it shows the
            // same hero as the other branches.
            skillsInfo.gameObject.SetActive(true);

            // Each hero's skills frame and three skill descriptions are taken from matching
            // fields.
            if (values.curHero == 1)
            {
                skillsInfoTrack.TrackTime = h1SkillsFrame;
                skill1UI.text = h1s1desc;
                skill2UI.text = h1s2desc;
                skill3UI.text = h1s3desc;
            }
            else
            if (values.curHero == 2)
            {
                skillsInfoTrack.TrackTime = h2SkillsFrame;
                skill1UI.text = h2s1desc;
                skill2UI.text = h2s2desc;
                skill3UI.text = h2s3desc;
            }
            else
            if (values.curHero == 3)
            {
                skillsInfoTrack.TrackTime = h3SkillsFrame;
                skill1UI.text = h3s1desc;
                skill2UI.text = h3s2desc;
                skill3UI.text = h3s3desc;
            }
            else
            if (values.curHero == 4)
            {
                skillsInfoTrack.TrackTime = h4SkillsFrame;
                skill1UI.text = h4s1desc;
                skill2UI.text = h4s2desc;
                skill3UI.text = h4s3desc;
            }
            else
            if (values.curHero == 5)
            {
                skillsInfoTrack.TrackTime = h5SkillsFrame;
                skill1UI.text = h5s1desc;
                skill2UI.text = h5s2desc;
                skill3UI.text = h5s3desc;
            }
        }
        else
        if (i_curState == 3)
        {
            // State 3 hides the skills panel and fills the score panel from the new hero's stored
            // statistics.
            skillsInfo.gameObject.SetActive(false);
            scoreInfo.SetActive(true);

            // Each hero has its own prefixed group of six stats in values, and each stat is
            // written to the label of the same name.
            if (t == 1)
            {
                s_maxLvl.text = values.knightMaxLvl.ToString();
                s_maxScore.text = values.knightMaxScore.ToString();
                s_bossesKilled.text = values.knightBossesKilled.ToString();
                s_totalDeaths.text = values.knightTotalDeaths.ToString();
                s_goldEarned.text = values.knightGoldEarned.ToString();
                s_crystalsEarned.text = values.knightCrystalsEarned.ToString();
            }
            else
            if (t == 2)
            {
                s_maxLvl.text = values.wolfMaxLvl.ToString();
                s_maxScore.text = values.wolfMaxScore.ToString();
                s_bossesKilled.text = values.wolfBossesKilled.ToString();
                s_totalDeaths.text = values.wolfTotalDeaths.ToString();
                s_goldEarned.text = values.wolfGoldEarned.ToString();
                s_crystalsEarned.text = values.wolfCrystalsEarned.ToString();
            }
            else
            if (t == 3)
            {
                s_maxLvl.text = values.necrMaxLvl.ToString();
                s_maxScore.text = values.necrMaxScore.ToString();
                s_bossesKilled.text = values.necrBossesKilled.ToString();
                s_totalDeaths.text = values.necrTotalDeaths.ToString();
                s_goldEarned.text = values.necrGoldEarned.ToString();
                s_crystalsEarned.text = values.necrCrystalsEarned.ToString();
            }
            else
            if (t == 4)
            {
                s_maxLvl.text = values.bersMaxLvl.ToString();
                s_maxScore.text = values.bersMaxScore.ToString();
                s_bossesKilled.text = values.bersBossesKilled.ToString();
                s_totalDeaths.text = values.bersTotalDeaths.ToString();
                s_goldEarned.text = values.bersGoldEarned.ToString();
                s_crystalsEarned.text = values.bersCrystalsEarned.ToString();
            }
            else
            if (t == 5)
            {
                s_maxLvl.text = values.valkMaxLvl.ToString();
                s_maxScore.text = values.valkMaxScore.ToString();
                s_bossesKilled.text = values.valkBossesKilled.ToString();
                s_totalDeaths.text = values.valkTotalDeaths.ToString();
                s_goldEarned.text = values.valkGoldEarned.ToString();
                s_crystalsEarned.text = values.valkCrystalsEarned.ToString();
            }
        }


        // Lock handling runs for every panel state. A locked hero 2 to 5 swaps the start button
        // for the buy button and shows its price text.
        if (t == 2)
        {
            // Example: hero 2 still locked shows 100000 on the buy button and freezes its idle
            // animation at the same 0.053333335 frame used for hero 3.
            if (!values.hero2unlock)
            {
                startBtn.SetActive(false);
                buybtn.SetActive(true);
                heroprice.text = "100000";
                // As with the artefact buttons, TimeScale 0 holds buybtn idle on the single frame
                // given by TrackTime.
                TrackEntry trackEntry = buybtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "buybtn idle", false);
                trackEntry.TimeScale = 0f;
                trackEntry.TrackTime = 0.053333335f;
            }
            else
            {
                buybtn.SetActive(false);
                startBtn.SetActive(true);
            }

            
        }
        else
        if (t == 3)
        {
            if (!values.hero3unlock)
            {
                startBtn.SetActive(false);
                buybtn.SetActive(true);
                heroprice.text = "150000";
                TrackEntry trackEntry = buybtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "buybtn idle", false);
                trackEntry.TimeScale = 0f;
                trackEntry.TrackTime = 0.053333335f;
            }
            else
            {
                buybtn.SetActive(false);
                startBtn.SetActive(true);
            }
        }
        else
        if (t == 4)
        {
            // Heroes 4 and 5 use lower prices and hold the buy button at frame 0 instead of the
            // frame used for heroes 2 and 3.
            if (!values.hero4unlock)
            {
                startBtn.SetActive(false);
                buybtn.SetActive(true);
                heroprice.text = "3000";
                TrackEntry trackEntry = buybtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "buybtn idle", false);
                trackEntry.TimeScale = 0f;
                trackEntry.TrackTime = 0f;
            }
            else
            {
                buybtn.SetActive(false);
                startBtn.SetActive(true);
            }
        }
        else
        if (t == 5)
        {
            if (!values.hero5unlock)
            {
                startBtn.SetActive(false);
                buybtn.SetActive(true);
                heroprice.text = "2000";
                TrackEntry trackEntry = buybtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "buybtn idle", false);
                trackEntry.TimeScale = 0f;
                trackEntry.TrackTime = 0f;
            }
            else
            {
                buybtn.SetActive(false);
                startBtn.SetActive(true);
            }
         }
        else
        if (t == 1)
        {
            // Hero 1 has no unlock flag here. Only the buy button is hidden, and the start button
            // stays active as set above.
            buybtn.SetActive(false);
        }
        
    }
    
}
