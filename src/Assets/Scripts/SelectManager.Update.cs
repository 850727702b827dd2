/*
 * Runs the selection screen's per-frame input and motion loop, which has two states held in
 * curState: 1 holds the hero carousel, hero purchase, shop and info panels, and 2 holds game
 * modes, the reroll button and three artefact slots. Each frame it reads the Escape key, then a
 * tap resolved by a 2D raycast and matched by the hit object's name, then the lerped camera and
 * shop moves, then hero or mode swipes, and last the cooldowns that re-arm swiping. The needDown,
 * needUp, needShopUp and needShopDown flags are shared by these stages: taps set them, the
 * movement code clears them on arrival, and most buttons refuse to act while any of them is set.
 * Purchases change coins, crystals and unlock flags on the shared values object and then call
 * SetUItext so the counters are redrawn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Spine.Unity;

public partial class SelectManager : MonoBehaviour
{
    /// <summary>
    /// The stages run in a fixed order, so a tap that sets needDown or needUp starts moving the
    /// camera in this same frame, and the swipe handling near the end sees the curState value that
    /// a tap may have just changed.
    /// </summary>
    void Update()
    {
        // Escape reproduces the on-screen back controls of the current state, and it passes the
        // same transition checks they do, so a key press can never start a second camera or shop
        // move on top of a running one.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // In state 1 Escape does exactly what tapping BackButton does: it closes the shop when
            // it is open, and otherwise saves and leaves the screen.
            if (curState == 1)
            {
                if (isShopActive)
                {
                    // Closing is refused while the shop is still sliding in either direction, so
                    // CloseShop is never called in the middle of a shop move.
                    if (!needShopUp && !needShopDown)
                    {
                        AudioManager.instance.PlaySound("Click");
                        // The click sound is played before CloseShop so the feedback does not
                        // depend on whatever CloseShop changes.
                        CloseShop();
                    }
                }
                else
                {
                    // Leaving is blocked only while the shop is sliding down; a running needDown
                    // or needUp does not stop it.
                    if (!needShopDown)
                    {
                        AudioManager.instance.PlaySound("Click");
                        // SaveData runs before the scene change so whatever it stores is written
                        // before ChangeScene is asked for scene index 3.
                        values.SaveData();
                        SceneController.Instance.ChangeScene(3);
                    }
                }  
            }
            else if (curState == 2)
            {
                // State 2 returns to state 1 the same way UpButton does, and only when neither
                // camera move is running.
                if (!needDown && !needUp)
                {
                    AudioManager.instance.PlaySound("Click");
                    // needUp starts the camera's return while curState flips at once, so state-1
                    // taps are read from the next frame on even though the camera is still
                    // travelling; Start, Buy and Shop still wait for needUp to clear.
                    needUp = true;
                    curState = 1;
                }
            }
        }

        // The options panel is not treated as closed at once: once needoffopt is set, offoptcount
        // counts down by frame time, and only when it reaches zero is isOptionsActive cleared.
        // Example: from 0.3 at 60 fps about 18 frames pass, and during them artefact taps and all
        // swipes stay blocked.
        if (needoffopt)
        {
            if (offoptcount <= 0)
            {
                // The counter is reset to 0.3 before the flags are cleared so the next close waits
                // the full delay again.
                offoptcount = 0.3f;
                needoffopt = false;
                isOptionsActive = false;
            }
            else offoptcount -= Time.deltaTime;
        }

        

        // A tap is placed where the touch started, not where it ended, so a tap that drifts off a
        // button still counts for the button it began on.
        if (MyInputManager.Instance.tap)
        {
            // startTouch is in screen pixels; ScreenToWorldPoint converts it into the world space
            // in which the button colliders live.
            Vector3 temp = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
            // The z value is dropped because Physics2D works only on the xy plane.
            Vector2 touchPos = new Vector2(temp.x, temp.y);
            // Only the one collider returned is used, and every handler below compares its
            // GameObject name, so renaming an object in the scene disconnects its button without
            // any error.
            RaycastHit2D hit = Physics2D.Raycast(touchPos, Camera.main.transform.forward);
            if (hit.collider != null)
            {
                // The logo reacts in both states but only plays a click.
                if (hit.transform.name == "ag_logo")
                {
                    AudioManager.instance.PlaySound("Click");
                }
                // Buttons are filtered by curState, so objects that belong to the other state
                // ignore taps even when their colliders are still hit.
                if (curState == 1)
                {
                    // Start is ignored while any camera or shop move is running.
                    if (hit.transform.name == "Start Button")
                    {
                        // needDown slides the camera to downPositon, while curState switches to 2
                        // at once, so state-2 buttons react from the next frame on.
                        if (!needDown && !needUp && !needShopUp && !needShopDown)
                        {
                            AudioManager.instance.PlaySound("Click");
                            needDown = true;
                            curState = 2;
                        }
                    }
                    // Buy applies to the hero currently shown (values.curHero) and only while that
                    // hero is still locked; hero 1 has no branch, so Buy does nothing for it, and
                    // an already unlocked hero falls through every branch.
                    if (hit.transform.name == "Buy Button")
                    {
                        if (!needDown && !needUp && !needShopUp && !needShopDown)
                        {
                            // Prices are fixed here: heroes 2 and 3 cost 100000 and 150000 coins,
                            // heroes 4 and 5 cost 3000 and 2000 crystals. Example: with 120000
                            // coins, buying hero 2 leaves 20000; with 90000 nothing happens and no
                            // sound plays at all.
                            if (values.curHero == 2 && !values.hero2unlock)
                            {
                                if (values.curCoins >= 100000)
                                {
                                    // The click and cash sounds play only when the purchase
                                    // succeeds, so a refused purchase gives no audio feedback.
                                    AudioManager.instance.PlaySound("Click");
                                    AudioManager.instance.PlaySound("Cash");
                                    // The balance is reduced before the unlock flag is set; the >=
                                    // check means an exact balance of 100000 is enough and leaves
                                    // 0.
                                    values.curCoins -= 100000;
                                    values.hero2unlock = true;
                                    // ActivateHero runs after the unlock flag is set, and
                                    // SetUItext after that, so the redrawn counter already shows
                                    // the reduced balance.
                                    ActivateHero(2);
                                    SetUItext();
                                    // A1 is set to true on every successful hero purchase and is
                                    // never cleared in this method.
                                    if (!values.A1) values.A1 = true;
                                }
                            }
                            else if (values.curHero == 3 && !values.hero3unlock)
                            {
                                // Hero 3 follows the same pattern as hero 2 with a coin price of
                                // 150000; with 200000 coins the balance drops to 50000.
                                if (values.curCoins >= 150000)
                                {
                                    AudioManager.instance.PlaySound("Click");
                                    AudioManager.instance.PlaySound("Cash");
                                    values.curCoins -= 150000;
                                    values.hero3unlock = true;
                                    ActivateHero(3);
                                    SetUItext();
                                    if (!values.A1) values.A1 = true;
                                }
                            }
                            else if (values.curHero == 4 && !values.hero4unlock)
                            {
                                // Heroes 4 and 5 are paid in crystals, not coins, so curCoins is
                                // untouched by these two branches.
                                if (values.curCrystals >= 3000)
                                {
                                    AudioManager.instance.PlaySound("Click");
                                    AudioManager.instance.PlaySound("Cash");
                                    values.curCrystals -= 3000;
                                    values.hero4unlock = true;
                                    ActivateHero(4);
                                    SetUItext();
                                    if (!values.A1) values.A1 = true;
                                }
                            }
                            else if (values.curHero == 5 && !values.hero5unlock)
                            {
                                // Hero 5 costs fewer crystals than hero 4; with 2500 crystals only
                                // hero 5 can be bought and 500 remain.
                                if (values.curCrystals >= 2000)
                                {
                                    AudioManager.instance.PlaySound("Click");
                                    AudioManager.instance.PlaySound("Cash");
                                    values.curCrystals -= 2000;
                                    values.hero5unlock = true;
                                    ActivateHero(5);
                                    SetUItext();
                                    if (!values.A1) values.A1 = true;
                                }
                            }
                        }
                    }
                    // BackButton shares the Escape key's rules in state 1: close the shop if it is
                    // open and still, otherwise save and leave.
                    if (hit.transform.name == "BackButton")
                    {
                        if (isShopActive)
                        {
                            if (!needShopUp && !needShopDown)
                            {
                                // Both shop flags must be clear here, matching the Escape path.
                                AudioManager.instance.PlaySound("Click");
                                CloseShop();
                            }
                        }
                        else
                        {
                            if (!needShopDown)
                            {
                                // The save again precedes the scene change to index 3.
                                AudioManager.instance.PlaySound("Click");
                                values.SaveData();
                                SceneController.Instance.ChangeScene(3);
                            }
                        }
                    }
                    // Tapping HeroRightBtn calls SwipeHeroLeft, the same method a leftward swipe
                    // calls further down, so the arrow and the swipe move the carousel the same
                    // way.
                    if (hit.transform.name == "HeroRightBtn")
                    {
                        // canChange is the cooldown shared with swipes; the countdown at the end
                        // of Update turns it back on.
                        if (canChange)
                        {
                            AudioManager.instance.PlaySound("Click");
                            // The arrow plays its own 'start icon click' animation on track 1, not
                            // looped; GetComponent is called on every tap rather than cached.
                            SkeletonAnimation rightIconAnim = hit.transform.GetComponent<SkeletonAnimation>();
                            rightIconAnim.AnimationState.SetAnimation(1, "start icon click", false);
                            SwipeHeroLeft();
                            // While the shop is open ActivateItems runs again after the hero
                            // changes; with the shop closed it is skipped.
                            if (isShopActive)
                            {
                                ActivateItems();
                            }
                        }
                    }
                    // HeroLeftBtn is the mirror case: it calls SwipeHeroRight, the method a
                    // rightward swipe calls.
                    if (hit.transform.name == "HeroLeftBtn")
                    {
                        if (canChange)
                        {
                            AudioManager.instance.PlaySound("Click");
                            SkeletonAnimation leftIconAnim = hit.transform.GetComponent<SkeletonAnimation>();
                            leftIconAnim.AnimationState.SetAnimation(1, "start icon click", false);
                            // The arrow animation is started before the carousel method, just as
                            // for the right arrow.
                            SwipeHeroRight();
                            if (isShopActive)
                            {
                                ActivateItems();
                            }
                        }
                    }
                    // Options, quests, passives and achievements open without checking the camera
                    // or shop flags, unlike Start, Shop and Buy, so they can open during a move.
                    if (hit.transform.name == "Options1Btn")
                    {
                        AudioManager.instance.PlaySound("Click");
                        AudioManager.instance.PlaySound("Popup");
                        // ShowOptions receives 1 here and 2 from the state-2 button, so the panel
                        // is told which state opened it.
                        ShowOptions(1);
                    }
                    if (hit.transform.name == "QuestBtn")
                    {
                        AudioManager.instance.PlaySound("Click");
                        AudioManager.instance.PlaySound("Popup");
                        // The popup sound is played together with the click for every panel that
                        // opens as a popup.
                        ShowMissions();
                    }
                    if (hit.transform.name == "PassivesBtn")
                    {
                        AudioManager.instance.PlaySound("Click");
                        AudioManager.instance.PlaySound("Popup");
                        ShowPassives();
                    }
                    // The shop opens only when no camera or shop move is running.
                    if (hit.transform.name == "ShopBtn")
                    {
                        if (!needDown && !needUp && !needShopDown && !needShopUp)
                        {
                            AudioManager.instance.PlaySound("Click");
                            ShowShop();
                        }
                    }
                    if (hit.transform.name == "AchievementsBtn")
                    {
                        AudioManager.instance.PlaySound("Click");
                        AudioManager.instance.PlaySound("Popup");
                        ShowAchievements();
                    }
                    // The info panel has three views held in i_curState: 1 is the hero description
                    // with perks, 2 the skills, 3 the score statistics. Entering skills hides the
                    // hero view and blanks its text and perk lines so none of it shows through.
                    if (hit.transform.name == "i_skillsBtn")
                    {
                        AudioManager.instance.PlaySound("Click");
                        heroInfo.gameObject.SetActive(false);
                        heroInfoUI.text = string.Empty;
                        perk1UI.text = string.Empty;
                        perk2UI.text = string.Empty;
                        perk3UI.text = string.Empty;
                        // i_curState is set to 2 only in this handler; i_exitBtn sets it back to
                        // 1.
                        i_curState = 2;
                        skillsInfo.gameObject.SetActive(true);
                        // Each hero sets skillsInfoTrack to its own frame and fills the three
                        // skill lines; a curHero outside 1 to 5 matches no branch and leaves the
                        // previous frame and skill text in place.
                        if (values.curHero == 1)
                        {
                            skillsInfoTrack.TrackTime = h1SkillsFrame;
                            skill1UI.text = h1s1desc;
                            skill2UI.text = h1s2desc;
                            skill3UI.text = h1s3desc;
                        }
                        if (values.curHero == 2)
                        {
                            skillsInfoTrack.TrackTime = h2SkillsFrame;
                            skill1UI.text = h2s1desc;
                            skill2UI.text = h2s2desc;
                            skill3UI.text = h2s3desc;
                        }
                        if (values.curHero == 3)
                        {
                            skillsInfoTrack.TrackTime = h3SkillsFrame;
                            skill1UI.text = h3s1desc;
                            skill2UI.text = h3s2desc;
                            skill3UI.text = h3s3desc;
                        }
                        if (values.curHero == 4)
                        {
                            skillsInfoTrack.TrackTime = h4SkillsFrame;
                            skill1UI.text = h4s1desc;
                            skill2UI.text = h4s2desc;
                            skill3UI.text = h4s3desc;
                        }
                        if (values.curHero == 5)
                        {
                            skillsInfoTrack.TrackTime = h5SkillsFrame;
                            skill1UI.text = h5s1desc;
                            skill2UI.text = h5s2desc;
                            skill3UI.text = h5s3desc;
                        }
                        // The skills and info buttons are hidden and exit is shown, so exit is the
                        // only way back to the hero view.
                        i_skillsBtn.gameObject.SetActive(false);
                        i_infoBtn.gameObject.SetActive(false);
                        i_exitBtn.gameObject.SetActive(true);
                    }

                    // The statistics view reads per-hero counters from values; curHero 1 to 5 map
                    // to the prefixes knight, wolf, necr, bers and valk.
                    if (hit.transform.name == "i_infoBtn")
                    {
                        AudioManager.instance.PlaySound("Click");
                        // i_curState becomes 3 before the panels switch, and i_exitBtn later
                        // resets it.
                        i_curState = 3;
                        heroInfo.gameObject.SetActive(false);
                        heroInfoUI.text = string.Empty;
                        perk1UI.text = string.Empty;
                        perk2UI.text = string.Empty;
                        perk3UI.text = string.Empty;
                        // scoreInfo is a plain GameObject, so it is switched directly rather than
                        // through .gameObject.
                        scoreInfo.SetActive(true);
                        if (values.curHero == 1)
                        {
                            // Each counter is printed with plain ToString; a curHero outside 1 to
                            // 5 leaves the fields with whatever they held before.
                            s_maxLvl.text = values.knightMaxLvl.ToString();
                            s_maxScore.text = values.knightMaxScore.ToString();
                            s_bossesKilled.text = values.knightBossesKilled.ToString();
                            s_totalDeaths.text = values.knightTotalDeaths.ToString();
                            s_goldEarned.text = values.knightGoldEarned.ToString();
                            s_crystalsEarned.text = values.knightCrystalsEarned.ToString();
                        }
                        if (values.curHero == 2)
                        {
                            s_maxLvl.text = values.wolfMaxLvl.ToString();
                            s_maxScore.text = values.wolfMaxScore.ToString();
                            s_bossesKilled.text = values.wolfBossesKilled.ToString();
                            s_totalDeaths.text = values.wolfTotalDeaths.ToString();
                            s_goldEarned.text = values.wolfGoldEarned.ToString();
                            s_crystalsEarned.text = values.wolfCrystalsEarned.ToString();
                        }
                        if (values.curHero == 3)
                        {
                            s_maxLvl.text = values.necrMaxLvl.ToString();
                            s_maxScore.text = values.necrMaxScore.ToString();
                            s_bossesKilled.text = values.necrBossesKilled.ToString();
                            s_totalDeaths.text = values.necrTotalDeaths.ToString();
                            s_goldEarned.text = values.necrGoldEarned.ToString();
                            s_crystalsEarned.text = values.necrCrystalsEarned.ToString();
                        }
                        if (values.curHero == 4)
                        {
                            s_maxLvl.text = values.bersMaxLvl.ToString();
                            s_maxScore.text = values.bersMaxScore.ToString();
                            s_bossesKilled.text = values.bersBossesKilled.ToString();
                            s_totalDeaths.text = values.bersTotalDeaths.ToString();
                            s_goldEarned.text = values.bersGoldEarned.ToString();
                            s_crystalsEarned.text = values.bersCrystalsEarned.ToString();
                        }
                        if (values.curHero == 5)
                        {
                            s_maxLvl.text = values.valkMaxLvl.ToString();
                            s_maxScore.text = values.valkMaxScore.ToString();
                            s_bossesKilled.text = values.valkBossesKilled.ToString();
                            s_totalDeaths.text = values.valkTotalDeaths.ToString();
                            s_goldEarned.text = values.valkGoldEarned.ToString();
                            s_crystalsEarned.text = values.valkCrystalsEarned.ToString();
                        }
                        // The same button swap as in the skills view, so both views share one
                        // exit.
                        i_skillsBtn.gameObject.SetActive(false);
                        i_infoBtn.gameObject.SetActive(false);
                        i_exitBtn.gameObject.SetActive(true);
                    }
                    // Exit rebuilds the hero view from scratch, whichever of the two other views
                    // was open.
                    if (hit.transform.name == "i_exitBtn")
                    {
                        AudioManager.instance.PlaySound("Click");
                        i_curState = 1;
                        skillsInfo.gameObject.SetActive(false);
                        heroInfo.gameObject.SetActive(true);
                        // The perk lines are blanked before the hero branch runs, so heroes that
                        // fill only two perks leave perk3 empty.
                        perk1UI.text = string.Empty;
                        perk2UI.text = string.Empty;
                        perk3UI.text = string.Empty;
                        // The perk lines go back to their default positions before the hero text
                        // is written; perk3 shares perk2's default spot but stays empty for every
                        // hero except 3.
                        perk1UI.transform.position = new Vector3(0.4f, 3.1f, -0.8f);
                        perk2UI.transform.position = new Vector3(0.4f, 2.6f, -0.8f);
                        perk3UI.transform.position = new Vector3(0.4f, 2.6f, -0.8f);
                        if (values.curHero == 1)
                        {
                            // heroInfoTrack is set to the hero's frame so the picture matches the
                            // description written next.
                            heroInfoTrack.TrackTime = h_hero1Frame;
                            heroInfoUI.text = hero1desc;
                            perk1UI.text = hero1perk1;
                            perk2UI.text = hero1perk2;

                        }
                        if (values.curHero == 2)
                        {
                            heroInfoTrack.TrackTime = h_hero2Frame;
                            heroInfoUI.text = hero2desc;
                            perk1UI.text = hero2perk1;
                            perk2UI.text = hero2perk2;
                        }
                        if (values.curHero == 3)
                        {
                            // Hero 3 is the only hero with three perks.
                            heroInfoTrack.TrackTime = h_hero3Frame;
                            heroInfoUI.text = hero3desc;
                            perk1UI.text = hero3perk1;
                            perk2UI.text = hero3perk2;
                            perk3UI.text = hero3perk3;

                            // Hero 3's lines are spread 0.4 units apart (y 3.2, 2.8, 2.4) in place
                            // of the two-line defaults.
                            perk1UI.transform.position = new Vector3(0.4f, 3.2f, -0.8f);
                            perk2UI.transform.position = new Vector3(0.4f, 2.8f, -0.8f);
                            perk3UI.transform.position = new Vector3(0.4f, 2.4f, -0.8f);
                        }
                        if (values.curHero == 4)
                        {
                            heroInfoTrack.TrackTime = h_hero4Frame;
                            heroInfoUI.text = hero4desc;
                            perk1UI.text = hero4perk1;
                            perk2UI.text = hero4perk2;
                        }
                        if (values.curHero == 5)
                        {
                            heroInfoTrack.TrackTime = h_hero5Frame;
                            heroInfoUI.text = hero5desc;
                            perk1UI.text = hero5perk1;
                            perk2UI.text = hero5perk2;
                        }
                        // Both the score panel and the skills panel are switched off on exit, so
                        // it works from either view.
                        scoreInfo.SetActive(false);
                        i_skillsBtn.gameObject.SetActive(true);
                        i_infoBtn.gameObject.SetActive(true);
                        i_exitBtn.gameObject.SetActive(false);
                    }
                }
                else if(curState == 2)
                {
                    // UpButton is the tap form of Escape in state 2: it is refused during a camera
                    // move, then starts needUp and flips to state 1.
                    if (hit.transform.name == "UpButton")
                    {
                        if (!needDown && !needUp)
                        {
                            AudioManager.instance.PlaySound("Click");
                            needUp = true;
                            curState = 1;
                        }
                    }
                    // The mode arrows drive DungeonSelect.ChangeState: the right arrow passes
                    // false and the left arrow true, which match a left swipe and a right swipe
                    // respectively further down.
                    if (hit.transform.name == "ModeRightBtn")
                    {
                        // canSwipeModes blocks further mode changes until the countdown at the end
                        // of Update sets it back.
                        if (canSwipeModes)
                        {
                            AudioManager.instance.PlaySound("Click");
                            SkeletonAnimation rightIconAnim = hit.transform.GetComponent<SkeletonAnimation>();
                            rightIconAnim.AnimationState.SetAnimation(1, "start icon click", false);
                            // DungeonSelect is looked up on dungeonButton with GetComponent on
                            // every tap.
                            dungeonButton.GetComponent<DungeonSelect>().ChangeState(false);
                            // The flag is cleared after ChangeState is called; swipes clear it
                            // before, which gives the same result.
                            canSwipeModes = false;
                        }
                    }
                    if (hit.transform.name == "ModeLeftBtn")
                    {
                        if (canSwipeModes)
                        {
                            AudioManager.instance.PlaySound("Click");
                            SkeletonAnimation leftIconAnim = hit.transform.GetComponent<SkeletonAnimation>();
                            leftIconAnim.AnimationState.SetAnimation(1, "start icon click", false);
                            dungeonButton.GetComponent<DungeonSelect>().ChangeState(true);
                            canSwipeModes = false;
                        }
                    }
                    // The state-2 options button opens the same panel with the argument 2.
                    if (hit.transform.name == "Options2Btn")
                    {
                        AudioManager.instance.PlaySound("Click");
                        AudioManager.instance.PlaySound("Popup");
                        ShowOptions(2);
                    }
                    // values.canReroll allows a single reroll: it is cleared before
                    // RerollArtefacts runs, so further taps do nothing until it is set true again.
                    if (hit.transform.name == "RerollButton")
                    {
                        if (values.canReroll)
                        {
                            AudioManager.instance.PlaySound("Click");
                            values.canReroll = false;
                            SkeletonAnimation click = hit.transform.GetComponent<SkeletonAnimation>();
                            // The reroll button plays 'reroll_click' on track 1, separate from
                            // track 0, which the purchase code freezes once all slots are bought.
                            click.AnimationState.SetAnimation(1, "reroll_click", false);
                            RerollArtefacts();
                        }
                    }
                    // Artefact buttons are ignored while the options panel counts as open,
                    // including the short delay after it closes.
                    if (hit.transform.name == "Artefact1Btn")
                    {
                        if (!isOptionsActive)
                        {
                            // slot1Price true means the slot has already been bought; slot1AD true
                            // sends the slot through an ad instead of a coin payment. The ad path
                            // is checked first, so an ad slot never falls through to the coin
                            // purchase.
                            if (!slot1Price && slot1AD)
                            {
                                // With NO_ADS set, the handler is called directly with
                                // ShowResult.Finished, the same result a fully watched video
                                // reports, so both paths share one reward handler.
                                if (values.NO_ADS)
                                {
                                    HandleShowResult1(ShowResult.Finished);
                                }
                                else
                                {
                                    // Advertisement.Show plays the rewardedVideo placement and
                                    // reports the outcome to HandleShowResult1 later; nothing is
                                    // granted in this method on the ad path.
                                    Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = HandleShowResult1 });
                                }
                                // The click sound plays after the show request in both ad paths.
                                AudioManager.instance.PlaySound("Click");
                            }
                            else if (!slot1Price && values.curCoins >= slot1p)
                            {
                                // Coin purchase of the artefact rolled into slot 1: slot1p coins
                                // are taken, then slot1art selects which artefact flag becomes
                                // true. Example: slot1art 7, slot1p 500 and 800 coins leave 300
                                // coins and set artefact7. A slot1art outside 1 to 16 matches no
                                // branch, so the coins are still taken and the slot still marked
                                // open with no artefact flag set.
                                AudioManager.instance.PlaySound("Click");
                                AudioManager.instance.PlaySound("Cash");
                                // The balance is checked with >= in the condition above, so it
                                // cannot go below zero through this step.
                                values.curCoins -= slot1p;
                                if (values.slot1art == 1)
                                {
                                    values.artefact1 = true;
                                }
                                if (values.slot1art == 2)
                                {
                                    values.artefact2 = true;
                                }
                                if (values.slot1art == 3)
                                {
                                    values.artefact3 = true;
                                }
                                if (values.slot1art == 4)
                                {
                                    values.artefact4 = true;
                                }
                                if (values.slot1art == 5)
                                {
                                    values.artefact5 = true;
                                }
                                if (values.slot1art == 6)
                                {
                                    values.artefact6 = true;
                                }
                                if (values.slot1art == 7)
                                {
                                    values.artefact7 = true;
                                }
                                if (values.slot1art == 8)
                                {
                                    values.artefact8 = true;
                                }
                                if (values.slot1art == 9)
                                {
                                    values.artefact9 = true;
                                }
                                if (values.slot1art == 10)
                                {
                                    values.artefact10 = true;
                                }
                                if (values.slot1art == 11)
                                {
                                    values.artefact11 = true;
                                }
                                if (values.slot1art == 12)
                                {
                                    values.artefact12 = true;
                                }
                                if (values.slot1art == 13)
                                {
                                    values.artefact13 = true;
                                }
                                if (values.slot1art == 14)
                                {
                                    values.artefact14 = true;
                                }
                                if (values.slot1art == 15)
                                {
                                    values.artefact15 = true;
                                }
                                if (values.slot1art == 16)
                                {
                                    values.artefact16 = true;
                                }
                                // values.slot1open is the stored record of the purchase, while
                                // slot1Price is this screen's guard that stops the same slot being
                                // bought twice.
                                values.slot1open = true;
                                slot1Price = true;
                                // The price label is blanked because the slot is no longer for
                                // sale.
                                slot1Text.text = string.Empty;
                                SkeletonAnimation click = hit.transform.GetComponent<SkeletonAnimation>();
                                // The tapped button plays '3x3_click' on track 1.
                                click.AnimationState.SetAnimation(1, "3x3_click", false);
                                // SetUItext redraws the coin counter after the deduction.
                                SetUItext();
                                // When this purchase fills the last of the three slots, rerolling
                                // is switched off and the reroll button's track 0 is set to
                                // 'reroll_idle' with TimeScale 0, which holds it at the fixed time
                                // 3.2 / 60 ≈ 0.053 s; whichever slot is bought last triggers this.
                                if (slot1Price && slot2Price && slot3Price)
                                {
                                    values.canReroll = false;
                                    SkeletonAnimation rerollAnim = rerollButton.GetComponent<SkeletonAnimation>();
                                    var track = rerollAnim.AnimationState.SetAnimation(0, "reroll_idle", false);
                                    track.TimeScale = 0f;
                                    track.TrackTime = 3.2f / 60f;
                                }
                            }
                        }
                    }
                    // Slot 2 follows slot 1's rules with its own flags, price slot2p, ad callback
                    // HandleShowResult2 and artefact index slot2art.
                    if (hit.transform.name == "Artefact2Btn")
                    {
                        if (!isOptionsActive)
                        {
                            if (!slot2Price && slot2AD)
                            {
                                if (values.NO_ADS)
                                {
                                    // Same direct call with Finished as for slot 1, routed to slot
                                    // 2's handler.
                                    HandleShowResult2(ShowResult.Finished);
                                }
                                else
                                {
                                    // The callback is HandleShowResult2, so the ad result is
                                    // credited to slot 2.
                                    Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = HandleShowResult2 });
                                }
                                AudioManager.instance.PlaySound("Click");
                            }
                            else if (!slot2Price && values.curCoins >= slot2p)
                            {
                                AudioManager.instance.PlaySound("Click");
                                AudioManager.instance.PlaySound("Cash");
                                // slot2p is taken before the artefact flag is chosen; for example
                                // slot2art 12 sets artefact12.
                                values.curCoins -= slot2p;
                                if (values.slot2art == 1)
                                {
                                    values.artefact1 = true;
                                }
                                if (values.slot2art == 2)
                                {
                                    values.artefact2 = true;
                                }
                                if (values.slot2art == 3)
                                {
                                    values.artefact3 = true;
                                }
                                if (values.slot2art == 4)
                                {
                                    values.artefact4 = true;
                                }
                                if (values.slot2art == 5)
                                {
                                    values.artefact5 = true;
                                }
                                if (values.slot2art == 6)
                                {
                                    values.artefact6 = true;
                                }
                                if (values.slot2art == 7)
                                {
                                    values.artefact7 = true;
                                }
                                if (values.slot2art == 8)
                                {
                                    values.artefact8 = true;
                                }
                                if (values.slot2art == 9)
                                {
                                    values.artefact9 = true;
                                }
                                if (values.slot2art == 10)
                                {
                                    values.artefact10 = true;
                                }
                                if (values.slot2art == 11)
                                {
                                    values.artefact11 = true;
                                }
                                if (values.slot2art == 12)
                                {
                                    values.artefact12 = true;
                                }
                                if (values.slot2art == 13)
                                {
                                    values.artefact13 = true;
                                }
                                if (values.slot2art == 14)
                                {
                                    values.artefact14 = true;
                                }
                                if (values.slot2art == 15)
                                {
                                    values.artefact15 = true;
                                }
                                if (values.slot2art == 16)
                                {
                                    values.artefact16 = true;
                                }
                                // slot2open and slot2Price are set together, as for slot 1.
                                values.slot2open = true;
                                slot2Price = true;
                                slot2Text.text = string.Empty;
                                SkeletonAnimation click = hit.transform.GetComponent<SkeletonAnimation>();
                                // Here SetUItext runs before the click animation starts; the order
                                // has no effect on the result.
                                SetUItext();
                                click.AnimationState.SetAnimation(1, "3x3_click", false);
                                // Buying slot 2 last freezes the reroll button the same way.
                                if (slot1Price && slot2Price && slot3Price)
                                {
                                    values.canReroll = false;
                                    SkeletonAnimation rerollAnim = rerollButton.GetComponent<SkeletonAnimation>();
                                    var track = rerollAnim.AnimationState.SetAnimation(0, "reroll_idle", false);
                                    track.TimeScale = 0f;
                                    track.TrackTime = 3.2f / 60f;
                                }
                            } 
                        }
                    }
                    // Slot 3 repeats the same rules with slot3p, slot3art, slot3AD and
                    // HandleShowResult3.
                    if (hit.transform.name == "Artefact3Btn")
                    {
                        if (!isOptionsActive)
                        {
                            if (!slot3Price && slot3AD)
                            {
                                if (values.NO_ADS)
                                {
                                    HandleShowResult3(ShowResult.Finished);
                                }
                                else
                                {
                                    // The ad result is reported to HandleShowResult3.
                                    Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = HandleShowResult3 });
                                }
                                AudioManager.instance.PlaySound("Click");
                            }
                            else if (!slot3Price && values.curCoins >= slot3p)
                            {
                                AudioManager.instance.PlaySound("Click");
                                AudioManager.instance.PlaySound("Cash");
                                // slot3p coins are taken, and slot3art decides which of the
                                // sixteen artefact flags is set.
                                values.curCoins -= slot3p;
                                if (values.slot3art == 1)
                                {
                                    values.artefact1 = true;
                                }
                                if (values.slot3art == 2)
                                {
                                    values.artefact2 = true;
                                }
                                if (values.slot3art == 3)
                                {
                                    values.artefact3 = true;
                                }
                                if (values.slot3art == 4)
                                {
                                    values.artefact4 = true;
                                }
                                if (values.slot3art == 5)
                                {
                                    values.artefact5 = true;
                                }
                                if (values.slot3art == 6)
                                {
                                    values.artefact6 = true;
                                }
                                if (values.slot3art == 7)
                                {
                                    values.artefact7 = true;
                                }
                                if (values.slot3art == 8)
                                {
                                    values.artefact8 = true;
                                }
                                if (values.slot3art == 9)
                                {
                                    values.artefact9 = true;
                                }
                                if (values.slot3art == 10)
                                {
                                    values.artefact10 = true;
                                }
                                if (values.slot3art == 11)
                                {
                                    values.artefact11 = true;
                                }
                                if (values.slot3art == 12)
                                {
                                    values.artefact12 = true;
                                }
                                if (values.slot3art == 13)
                                {
                                    values.artefact13 = true;
                                }
                                if (values.slot3art == 14)
                                {
                                    values.artefact14 = true;
                                }
                                if (values.slot3art == 15)
                                {
                                    values.artefact15 = true;
                                }
                                if (values.slot3art == 16)
                                {
                                    values.artefact16 = true;
                                }
                                // The slot is marked open and its price guard set, so a second tap
                                // falls through both branches.
                                values.slot3open = true;
                                slot3Price = true;
                                slot3Text.text = string.Empty;
                                SkeletonAnimation click = hit.transform.GetComponent<SkeletonAnimation>();
                                SetUItext();
                                click.AnimationState.SetAnimation(1, "3x3_click", false);
                                // Any purchase that leaves all three price guards true also ends
                                // rerolling.
                                if (slot1Price && slot2Price && slot3Price)
                                {
                                    values.canReroll = false;
                                    SkeletonAnimation rerollAnim = rerollButton.GetComponent<SkeletonAnimation>();
                                    var track = rerollAnim.AnimationState.SetAnimation(0, "reroll_idle", false);
                                    track.TimeScale = 0f;
                                    track.TrackTime = 3.2f / 60f;
                                }
                            } 
                        }
                    }
                    // Tapping an artefact icon selects that slot for the info panel; a_curSelected
                    // records the choice, and a tap on the icon already selected does nothing at
                    // all.
                    if (hit.transform.name == "Artefact_icon 1")
                    {
                        if (a_curSelected != 1)
                        {
                            AudioManager.instance.PlaySound("Click");
                            a_curSelected = 1;
                            // The selected icon plays '3x3_click' on track 1, apart from the frame
                            // set on its icon track.
                            SkeletonAnimation sel1Anim = artefact1icon.GetComponent<SkeletonAnimation>();
                            sel1Anim.AnimationState.SetAnimation(1, "3x3_click", false);
                            // slot1art picks both slot 1's 'on' icon frame and the info panel
                            // frame, so the panel always describes the selected slot; a value
                            // outside 1 to 16 leaves both tracks unchanged.
                            if (values.slot1art == 1)
                            {
                                a_icon1Track.TrackTime = a1onFrame;
                                artInfoTrack.TrackTime = art_a1_frame;
                            }
                            if (values.slot1art == 2)
                            {
                                a_icon1Track.TrackTime = a2onFrame;
                                artInfoTrack.TrackTime = art_a2_frame;
                            }
                            if (values.slot1art == 3)
                            {
                                a_icon1Track.TrackTime = a3onFrame;
                                artInfoTrack.TrackTime = art_a3_frame;
                            }
                            if (values.slot1art == 4)
                            {
                                a_icon1Track.TrackTime = a4onFrame;
                                artInfoTrack.TrackTime = art_a4_frame;
                            }
                            if (values.slot1art == 5)
                            {
                                a_icon1Track.TrackTime = a5onFrame;
                                artInfoTrack.TrackTime = art_a5_frame;
                            }
                            if (values.slot1art == 6)
                            {
                                a_icon1Track.TrackTime = a6onFrame;
                                artInfoTrack.TrackTime = art_a6_frame;
                            }
                            if (values.slot1art == 7)
                            {
                                a_icon1Track.TrackTime = a7onFrame;
                                artInfoTrack.TrackTime = art_a7_frame;
                            }
                            if (values.slot1art == 8)
                            {
                                a_icon1Track.TrackTime = a8onFrame;
                                artInfoTrack.TrackTime = art_a8_frame;
                            }
                            if (values.slot1art == 9)
                            {
                                a_icon1Track.TrackTime = a9onFrame;
                                artInfoTrack.TrackTime = art_a9_frame;
                            }
                            if (values.slot1art == 10)
                            {
                                a_icon1Track.TrackTime = a10onFrame;
                                artInfoTrack.TrackTime = art_a10_frame;
                            }
                            if (values.slot1art == 11)
                            {
                                a_icon1Track.TrackTime = a11onFrame;
                                artInfoTrack.TrackTime = art_a11_frame;
                            }
                            if (values.slot1art == 12)
                            {
                                a_icon1Track.TrackTime = a12onFrame;
                                artInfoTrack.TrackTime = art_a12_frame;
                            }
                            if (values.slot1art == 13)
                            {
                                a_icon1Track.TrackTime = a13onFrame;
                                artInfoTrack.TrackTime = art_a13_frame;
                            }
                            if (values.slot1art == 14)
                            {
                                a_icon1Track.TrackTime = a14onFrame;
                                artInfoTrack.TrackTime = art_a14_frame;
                            }
                            if (values.slot1art == 15)
                            {
                                a_icon1Track.TrackTime = a15onFrame;
                                artInfoTrack.TrackTime = art_a15_frame;
                            }
                            if (values.slot1art == 16)
                            {
                                a_icon1Track.TrackTime = a16onFrame;
                                artInfoTrack.TrackTime = art_a16_frame;
                            }
                            // The other two slots are drawn with their 'off' frames, each by its
                            // own index, so two slots holding the same artefact still show
                            // separately.
                            if (values.slot2art == 1)
                            {
                                a_icon2Track.TrackTime = a1offFrame;
                            }
                            if (values.slot2art == 2)
                            {
                                a_icon2Track.TrackTime = a2offFrame;
                            }
                            if (values.slot2art == 3)
                            {
                                a_icon2Track.TrackTime = a3offFrame;
                            }
                            if (values.slot2art == 4)
                            {
                                a_icon2Track.TrackTime = a4offFrame;
                            }
                            if (values.slot2art == 5)
                            {
                                a_icon2Track.TrackTime = a5offFrame;
                            }
                            if (values.slot2art == 6)
                            {
                                a_icon2Track.TrackTime = a6offFrame;
                            }
                            if (values.slot2art == 7)
                            {
                                a_icon2Track.TrackTime = a7offFrame;
                            }
                            if (values.slot2art == 8)
                            {
                                a_icon2Track.TrackTime = a8offFrame;
                            }
                            if (values.slot2art == 9)
                            {
                                a_icon2Track.TrackTime = a9offFrame;
                            }
                            if (values.slot2art == 10)
                            {
                                a_icon2Track.TrackTime = a10offFrame;
                            }
                            if (values.slot2art == 11)
                            {
                                a_icon2Track.TrackTime = a11offFrame;
                            }
                            if (values.slot2art == 12)
                            {
                                a_icon2Track.TrackTime = a12offFrame;
                            }
                            if (values.slot2art == 13)
                            {
                                a_icon2Track.TrackTime = a13offFrame;
                            }
                            if (values.slot2art == 14)
                            {
                                a_icon2Track.TrackTime = a14offFrame;
                            }
                            if (values.slot2art == 15)
                            {
                                a_icon2Track.TrackTime = a15offFrame;
                            }
                            if (values.slot2art == 16)
                            {
                                a_icon2Track.TrackTime = a16offFrame;
                            }
                            // Slot 3 is drawn unselected by its own index, the same way as slot 2.
                            if (values.slot3art == 1)
                            {
                                a_icon3Track.TrackTime = a1offFrame;
                            }
                            if (values.slot3art == 2)
                            {
                                a_icon3Track.TrackTime = a2offFrame;
                            }
                            if (values.slot3art == 3)
                            {
                                a_icon3Track.TrackTime = a3offFrame;
                            }
                            if (values.slot3art == 4)
                            {
                                a_icon3Track.TrackTime = a4offFrame;
                            }
                            if (values.slot3art == 5)
                            {
                                a_icon3Track.TrackTime = a5offFrame;
                            }
                            if (values.slot3art == 6)
                            {
                                a_icon3Track.TrackTime = a6offFrame;
                            }
                            if (values.slot3art == 7)
                            {
                                a_icon3Track.TrackTime = a7offFrame;
                            }
                            if (values.slot3art == 8)
                            {
                                a_icon3Track.TrackTime = a8offFrame;
                            }
                            if (values.slot3art == 9)
                            {
                                a_icon3Track.TrackTime = a9offFrame;
                            }
                            if (values.slot3art == 10)
                            {
                                a_icon3Track.TrackTime = a10offFrame;
                            }
                            if (values.slot3art == 11)
                            {
                                a_icon3Track.TrackTime = a11offFrame;
                            }
                            if (values.slot3art == 12)
                            {
                                a_icon3Track.TrackTime = a12offFrame;
                            }
                            if (values.slot3art == 13)
                            {
                                a_icon3Track.TrackTime = a13offFrame;
                            }
                            if (values.slot3art == 14)
                            {
                                a_icon3Track.TrackTime = a14offFrame;
                            }
                            if (values.slot3art == 15)
                            {
                                a_icon3Track.TrackTime = a15offFrame;
                            }
                            if (values.slot3art == 16)
                            {
                                a_icon3Track.TrackTime = a16offFrame;
                            }
                        }
                    }
                    // Selecting slot 2 turns its icon on, sets the info panel from slot2art, and
                    // turns slots 1 and 3 off.
                    if (hit.transform.name == "Artefact_icon 2")
                    {
                        if (a_curSelected != 2)
                        {
                            AudioManager.instance.PlaySound("Click");
                            a_curSelected = 2;
                            SkeletonAnimation sel2Anim = artefact2icon.GetComponent<SkeletonAnimation>();
                            sel2Anim.AnimationState.SetAnimation(1, "3x3_click", false);
                            // Each branch sets slot 2's 'on' frame together with the info frame
                            // for the same artefact.
                            if (values.slot2art == 1)
                            {
                                a_icon2Track.TrackTime = a1onFrame;
                                artInfoTrack.TrackTime = art_a1_frame;
                            }
                            if (values.slot2art == 2)
                            {
                                a_icon2Track.TrackTime = a2onFrame;
                                artInfoTrack.TrackTime = art_a2_frame;
                            }
                            if (values.slot2art == 3)
                            {
                                a_icon2Track.TrackTime = a3onFrame;
                                artInfoTrack.TrackTime = art_a3_frame;
                            }
                            if (values.slot2art == 4)
                            {
                                a_icon2Track.TrackTime = a4onFrame;
                                artInfoTrack.TrackTime = art_a4_frame;
                            }
                            if (values.slot2art == 5)
                            {
                                a_icon2Track.TrackTime = a5onFrame;
                                artInfoTrack.TrackTime = art_a5_frame;
                            }
                            if (values.slot2art == 6)
                            {
                                a_icon2Track.TrackTime = a6onFrame;
                                artInfoTrack.TrackTime = art_a6_frame;
                            }
                            if (values.slot2art == 7)
                            {
                                a_icon2Track.TrackTime = a7onFrame;
                                artInfoTrack.TrackTime = art_a7_frame;
                            }
                            if (values.slot2art == 8)
                            {
                                a_icon2Track.TrackTime = a8onFrame;
                                artInfoTrack.TrackTime = art_a8_frame;
                            }
                            if (values.slot2art == 9)
                            {
                                a_icon2Track.TrackTime = a9onFrame;
                                artInfoTrack.TrackTime = art_a9_frame;
                            }
                            if (values.slot2art == 10)
                            {
                                a_icon2Track.TrackTime = a10onFrame;
                                artInfoTrack.TrackTime = art_a10_frame;
                            }
                            if (values.slot2art == 11)
                            {
                                a_icon2Track.TrackTime = a11onFrame;
                                artInfoTrack.TrackTime = art_a11_frame;
                            }
                            if (values.slot2art == 12)
                            {
                                a_icon2Track.TrackTime = a12onFrame;
                                artInfoTrack.TrackTime = art_a12_frame;
                            }
                            if (values.slot2art == 13)
                            {
                                a_icon2Track.TrackTime = a13onFrame;
                                artInfoTrack.TrackTime = art_a13_frame;
                            }
                            if (values.slot2art == 14)
                            {
                                a_icon2Track.TrackTime = a14onFrame;
                                artInfoTrack.TrackTime = art_a14_frame;
                            }
                            if (values.slot2art == 15)
                            {
                                a_icon2Track.TrackTime = a15onFrame;
                                artInfoTrack.TrackTime = art_a15_frame;
                            }
                            if (values.slot2art == 16)
                            {
                                a_icon2Track.TrackTime = a16onFrame;
                                artInfoTrack.TrackTime = art_a16_frame;
                            }
                            // Slot 1 is switched to its 'off' frame by its own index.
                            if (values.slot1art == 1)
                            {
                                a_icon1Track.TrackTime = a1offFrame;
                            }
                            if (values.slot1art == 2)
                            {
                                a_icon1Track.TrackTime = a2offFrame;
                            }
                            if (values.slot1art == 3)
                            {
                                a_icon1Track.TrackTime = a3offFrame;
                            }
                            if (values.slot1art == 4)
                            {
                                a_icon1Track.TrackTime = a4offFrame;
                            }
                            if (values.slot1art == 5)
                            {
                                a_icon1Track.TrackTime = a5offFrame;
                            }
                            if (values.slot1art == 6)
                            {
                                a_icon1Track.TrackTime = a6offFrame;
                            }
                            if (values.slot1art == 7)
                            {
                                a_icon1Track.TrackTime = a7offFrame;
                            }
                            if (values.slot1art == 8)
                            {
                                a_icon1Track.TrackTime = a8offFrame;
                            }
                            if (values.slot1art == 9)
                            {
                                a_icon1Track.TrackTime = a9offFrame;
                            }
                            if (values.slot1art == 10)
                            {
                                a_icon1Track.TrackTime = a10offFrame;
                            }
                            if (values.slot1art == 11)
                            {
                                a_icon1Track.TrackTime = a11offFrame;
                            }
                            if (values.slot1art == 12)
                            {
                                a_icon1Track.TrackTime = a12offFrame;
                            }
                            if (values.slot1art == 13)
                            {
                                a_icon1Track.TrackTime = a13offFrame;
                            }
                            if (values.slot1art == 14)
                            {
                                a_icon1Track.TrackTime = a14offFrame;
                            }
                            if (values.slot1art == 15)
                            {
                                a_icon1Track.TrackTime = a15offFrame;
                            }
                            if (values.slot1art == 16)
                            {
                                a_icon1Track.TrackTime = a16offFrame;
                            }
                            // Slot 3 is switched off the same way.
                            if (values.slot3art == 1)
                            {
                                a_icon3Track.TrackTime = a1offFrame;
                            }
                            if (values.slot3art == 2)
                            {
                                a_icon3Track.TrackTime = a2offFrame;
                            }
                            if (values.slot3art == 3)
                            {
                                a_icon3Track.TrackTime = a3offFrame;
                            }
                            if (values.slot3art == 4)
                            {
                                a_icon3Track.TrackTime = a4offFrame;
                            }
                            if (values.slot3art == 5)
                            {
                                a_icon3Track.TrackTime = a5offFrame;
                            }
                            if (values.slot3art == 6)
                            {
                                a_icon3Track.TrackTime = a6offFrame;
                            }
                            if (values.slot3art == 7)
                            {
                                a_icon3Track.TrackTime = a7offFrame;
                            }
                            if (values.slot3art == 8)
                            {
                                a_icon3Track.TrackTime = a8offFrame;
                            }
                            if (values.slot3art == 9)
                            {
                                a_icon3Track.TrackTime = a9offFrame;
                            }
                            if (values.slot3art == 10)
                            {
                                a_icon3Track.TrackTime = a10offFrame;
                            }
                            if (values.slot3art == 11)
                            {
                                a_icon3Track.TrackTime = a11offFrame;
                            }
                            if (values.slot3art == 12)
                            {
                                a_icon3Track.TrackTime = a12offFrame;
                            }
                            if (values.slot3art == 13)
                            {
                                a_icon3Track.TrackTime = a13offFrame;
                            }
                            if (values.slot3art == 14)
                            {
                                a_icon3Track.TrackTime = a14offFrame;
                            }
                            if (values.slot3art == 15)
                            {
                                a_icon3Track.TrackTime = a15offFrame;
                            }
                            if (values.slot3art == 16)
                            {
                                a_icon3Track.TrackTime = a16offFrame;
                            }
                        }
                    }
                    // Selecting slot 3 sets slots 1 and 2 off first and slot 3 on last; each track
                    // is written once, so the order does not change the result.
                    if(hit.transform.name == "Artefact_icon 3")
                    {
                        if(a_curSelected != 3)
                        {
                            AudioManager.instance.PlaySound("Click");
                            a_curSelected = 3;
                            SkeletonAnimation sel3Anim = artefact3icon.GetComponent<SkeletonAnimation>();
                            sel3Anim.AnimationState.SetAnimation(1, "3x3_click", false);
                            // Slot 1's icon gets the 'off' frame of the artefact it holds.
                            if (values.slot1art == 1)
                            {
                                a_icon1Track.TrackTime = a1offFrame;
                            }
                            if (values.slot1art == 2)
                            {
                                a_icon1Track.TrackTime = a2offFrame;
                            }
                            if (values.slot1art == 3)
                            {
                                a_icon1Track.TrackTime = a3offFrame;
                            }
                            if (values.slot1art == 4)
                            {
                                a_icon1Track.TrackTime = a4offFrame;
                            }
                            if (values.slot1art == 5)
                            {
                                a_icon1Track.TrackTime = a5offFrame;
                            }
                            if (values.slot1art == 6)
                            {
                                a_icon1Track.TrackTime = a6offFrame;
                            }
                            if (values.slot1art == 7)
                            {
                                a_icon1Track.TrackTime = a7offFrame;
                            }
                            if (values.slot1art == 8)
                            {
                                a_icon1Track.TrackTime = a8offFrame;
                            }
                            if (values.slot1art == 9)
                            {
                                a_icon1Track.TrackTime = a9offFrame;
                            }
                            if (values.slot1art == 10)
                            {
                                a_icon1Track.TrackTime = a10offFrame;
                            }
                            if (values.slot1art == 11)
                            {
                                a_icon1Track.TrackTime = a11offFrame;
                            }
                            if (values.slot1art == 12)
                            {
                                a_icon1Track.TrackTime = a12offFrame;
                            }
                            if (values.slot1art == 13)
                            {
                                a_icon1Track.TrackTime = a13offFrame;
                            }
                            if (values.slot1art == 14)
                            {
                                a_icon1Track.TrackTime = a14offFrame;
                            }
                            if (values.slot1art == 15)
                            {
                                a_icon1Track.TrackTime = a15offFrame;
                            }
                            if (values.slot1art == 16)
                            {
                                a_icon1Track.TrackTime = a16offFrame;
                            }
                            // Slot 2's icon gets the 'off' frame of the artefact it holds.
                            if (values.slot2art == 1)
                            {
                                a_icon2Track.TrackTime = a1offFrame;
                            }
                            if (values.slot2art == 2)
                            {
                                a_icon2Track.TrackTime = a2offFrame;
                            }
                            if (values.slot2art == 3)
                            {
                                a_icon2Track.TrackTime = a3offFrame;
                            }
                            if (values.slot2art == 4)
                            {
                                a_icon2Track.TrackTime = a4offFrame;
                            }
                            if (values.slot2art == 5)
                            {
                                a_icon2Track.TrackTime = a5offFrame;
                            }
                            if (values.slot2art == 6)
                            {
                                a_icon2Track.TrackTime = a6offFrame;
                            }
                            if (values.slot2art == 7)
                            {
                                a_icon2Track.TrackTime = a7offFrame;
                            }
                            if (values.slot2art == 8)
                            {
                                a_icon2Track.TrackTime = a8offFrame;
                            }
                            if (values.slot2art == 9)
                            {
                                a_icon2Track.TrackTime = a9offFrame;
                            }
                            if (values.slot2art == 10)
                            {
                                a_icon2Track.TrackTime = a10offFrame;
                            }
                            if (values.slot2art == 11)
                            {
                                a_icon2Track.TrackTime = a11offFrame;
                            }
                            if (values.slot2art == 12)
                            {
                                a_icon2Track.TrackTime = a12offFrame;
                            }
                            if (values.slot2art == 13)
                            {
                                a_icon2Track.TrackTime = a13offFrame;
                            }
                            if (values.slot2art == 14)
                            {
                                a_icon2Track.TrackTime = a14offFrame;
                            }
                            if (values.slot2art == 15)
                            {
                                a_icon2Track.TrackTime = a15offFrame;
                            }
                            if (values.slot2art == 16)
                            {
                                a_icon2Track.TrackTime = a16offFrame;
                            }
                            // Slot 3 gets its 'on' frame, and only here is artInfoTrack changed,
                            // to slot 3's artefact.
                            if (values.slot3art == 1)
                            {
                                a_icon3Track.TrackTime = a1onFrame;
                                artInfoTrack.TrackTime = art_a1_frame;
                            }
                            if (values.slot3art == 2)
                            {
                                a_icon3Track.TrackTime = a2onFrame;
                                artInfoTrack.TrackTime = art_a2_frame;
                            }
                            if (values.slot3art == 3)
                            {
                                a_icon3Track.TrackTime = a3onFrame;
                                artInfoTrack.TrackTime = art_a3_frame;
                            }
                            if (values.slot3art == 4)
                            {
                                a_icon3Track.TrackTime = a4onFrame;
                                artInfoTrack.TrackTime = art_a4_frame;
                            }
                            if (values.slot3art == 5)
                            {
                                a_icon3Track.TrackTime = a5onFrame;
                                artInfoTrack.TrackTime = art_a5_frame;
                            }
                            if (values.slot3art == 6)
                            {
                                a_icon3Track.TrackTime = a6onFrame;
                                artInfoTrack.TrackTime = art_a6_frame;
                            }
                            if (values.slot3art == 7)
                            {
                                a_icon3Track.TrackTime = a7onFrame;
                                artInfoTrack.TrackTime = art_a7_frame;
                            }
                            if (values.slot3art == 8)
                            {
                                a_icon3Track.TrackTime = a8onFrame;
                                artInfoTrack.TrackTime = art_a8_frame;
                            }
                            if (values.slot3art == 9)
                            {
                                a_icon3Track.TrackTime = a9onFrame;
                                artInfoTrack.TrackTime = art_a9_frame;
                            }
                            if (values.slot3art == 10)
                            {
                                a_icon3Track.TrackTime = a10onFrame;
                                artInfoTrack.TrackTime = art_a10_frame;
                            }
                            if (values.slot3art == 11)
                            {
                                a_icon3Track.TrackTime = a11onFrame;
                                artInfoTrack.TrackTime = art_a11_frame;
                            }
                            if (values.slot3art == 12)
                            {
                                a_icon3Track.TrackTime = a12onFrame;
                                artInfoTrack.TrackTime = art_a12_frame;
                            }
                            if (values.slot3art == 13)
                            {
                                a_icon3Track.TrackTime = a13onFrame;
                                artInfoTrack.TrackTime = art_a13_frame;
                            }
                            if (values.slot3art == 14)
                            {
                                a_icon3Track.TrackTime = a14onFrame;
                                artInfoTrack.TrackTime = art_a14_frame;
                            }
                            if (values.slot3art == 15)
                            {
                                a_icon3Track.TrackTime = a15onFrame;
                                artInfoTrack.TrackTime = art_a15_frame;
                            }
                            if (values.slot3art == 16)
                            {
                                a_icon3Track.TrackTime = a16onFrame;
                                artInfoTrack.TrackTime = art_a16_frame;
                            }
                        }
                    }
                }

            }
        }

        // needDown and needUp are exclusive in this chain; if both were set, needDown would run
        // and needUp would wait until it clears. Each frame the camera covers 8 × deltaTime of the
        // remaining distance: at 60 fps that is about 13 percent per frame, so the gap shrinks
        // geometrically.
        if (needDown)
        {
            camera1.transform.position = Vector3.Lerp(camera1.transform.position, downPositon, 8 * Time.deltaTime);
            // Lerp alone would only approach the target, so the move ends once it is within 0.01
            // units.
            if(Vector3.Distance(camera1.transform.position, downPositon) < 0.01f)
            {
                // The camera is snapped exactly onto the target before the flag is cleared, which
                // re-enables the buttons that wait for it.
                camera1.transform.position = downPositon;
                needDown = false;
            }
        }
        else if (needUp)
        {
            // The return to upPosition uses the same rate and the same 0.01 snap threshold.
            camera1.transform.position = Vector3.Lerp(camera1.transform.position, upPosition, 8 * Time.deltaTime);
            if (Vector3.Distance(camera1.transform.position, upPosition) < 0.01f)
            {
                camera1.transform.position = upPosition;
                // Clearing needUp here is what lets Start be tapped again in state 1.
                needUp = false;
            }
        }

        // Opening the shop moves the camera to shopUpPosition and slides the options button, back
        // button and gold/crystal display toward their shop positions at the same rate.
        if (needShopUp)
        {
            options1Btn.transform.position = Vector3.Lerp(options1Btn.transform.position, optUpPos, 8 * Time.deltaTime);
            backButton.transform.position = Vector3.Lerp(backButton.transform.position, backUpPos, 8 * Time.deltaTime);
            goldcryUI.transform.position = Vector3.Lerp(goldcryUI.transform.position, goldUpPos, 8 * Time.deltaTime);
            camera1.transform.position = Vector3.Lerp(camera1.transform.position, shopUpPosition, 8 * Time.deltaTime);
            // Only the camera distance ends the move, so the three UI elements are left wherever
            // the last lerp step put them.
            if (Vector3.Distance(camera1.transform.position, shopUpPosition) < 0.01f)
            {
                camera1.transform.position = shopUpPosition;
                // Clearing needShopUp lets the shop be closed, since both close paths require both
                // shop flags to be clear.
                needShopUp = false;
            }
        }
        // Closing returns the camera to upPosition, the same resting spot needUp uses, and moves
        // the three UI elements to optDwPos, backDwPos and goldDwPos.
        if (needShopDown)
        {
            options1Btn.transform.position = Vector3.Lerp(options1Btn.transform.position, optDwPos, 8 * Time.deltaTime);
            backButton.transform.position = Vector3.Lerp(backButton.transform.position, backDwPos, 8 * Time.deltaTime);
            goldcryUI.transform.position = Vector3.Lerp(goldcryUI.transform.position, goldDwPos, 8 * Time.deltaTime);
            // Because needShopDown and needUp both target upPosition, either one leaves the camera
            // in the state-1 position.
            camera1.transform.position = Vector3.Lerp(camera1.transform.position, upPosition, 8 * Time.deltaTime);
            if (Vector3.Distance(camera1.transform.position, upPosition) < 0.01f)
            {
                camera1.transform.position = upPosition;
                // The back paths check needShopDown before leaving the screen, so clearing it here
                // re-enables them.
                needShopDown = false;
            }
        }

        // Swipes are ignored while missions, passives, achievements or options are open; the shop
        // is not in this list, so heroes can be swiped with the shop open.
        if (!isMissionsActive && !isPassivesActive && !isAchievementsActive && !isOptionsActive)
        {
            if (curState == 1)
            {
                // A left swipe calls SwipeHeroLeft like HeroRightBtn, but plays no click sound and
                // no arrow animation.
                if (MyInputManager.Instance.swipeLeft)
                {
                    if (canChange)
                    {
                        SwipeHeroLeft();
                        // ActivateItems is re-run after a swipe with the shop open, exactly as
                        // after an arrow tap.
                        if (isShopActive)
                        {
                            ActivateItems();
                        }
                    }
                }
                else if (MyInputManager.Instance.swipeRight)
                {
                    // A right swipe shares the same canChange cooldown as the arrows, so a tap and
                    // a swipe cannot both change the hero before it runs out.
                    if (canChange)
                    {
                        SwipeHeroRight();
                        if (isShopActive)
                        {
                            ActivateItems();
                        }
                    }
                }

            }
            else if (curState == 2)
            {
                // In state 2 a right swipe passes true to ChangeState, as the left arrow does, and
                // a left swipe passes false.
                if (MyInputManager.Instance.swipeRight)
                {
                    if (canSwipeModes)
                    {
                        // The flag is cleared before ChangeState here, the reverse of the button
                        // order, which does not change the result.
                        canSwipeModes = false;
                        dungeonButton.GetComponent<DungeonSelect>().ChangeState(true);
                    }  
                }
                else if (MyInputManager.Instance.swipeLeft)
                {
                    if (canSwipeModes)
                    {
                        canSwipeModes = false;
                        dungeonButton.GetComponent<DungeonSelect>().ChangeState(false);
                    }
                }
            }
        }

        // canChange is never cleared here; this block only counts down while it is false and sets
        // it back to true once changeCount reaches zero. Example: at 30 fps the 0.3 s reset takes
        // about 9 frames before hero changes are allowed again.
        if (!canChange)
        {
            if (changeCount <= 0)
            {
                // The counter is reset to 0.3 when the lock ends, so each later lock starts from
                // the full delay; while unlocked it is not decremented.
                changeCount = 0.3f;
                canChange = true;
            }
            else changeCount -= Time.deltaTime;
        }
        // Mode changes use a longer reset of 0.5 s; both the mode arrows and mode swipes above
        // clear canSwipeModes, and this countdown sets it back.
        if (!canSwipeModes)
        {
            if (swipeModesCount <= 0)
            {
                // At 60 fps the 0.5 s reset lasts about 30 frames before modes can change again.
                swipeModesCount = 0.5f;
                canSwipeModes = true;
            }
            else swipeModesCount -= Time.deltaTime;
        }
    }
}
