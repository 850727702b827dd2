/*
 * Switches the hero selection screen between its normal view and two overlay menus, options and
 * missions. ShowOptions and ShowMissions hide the screen's widgets, set a flag that a menu is open
 * and instantiate a menu prefab. CloseOptions saves values, reapplies the language and turns the
 * widgets back on. It then rebuilds the artefact info frame, the info panel for the current
 * i_curState, and the choice between the start and buy buttons for values.curHero. All three
 * methods share the values object (current hero, artefact slots, unlock flags, "new" badge flags)
 * and the fields a_curSelected and i_curState.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Facebook.Unity;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine.SceneManagement;

public partial class SelectManager : MonoBehaviour { //Манагер экрана выбора убиц

    /// <summary>
    /// Hides every widget of the selection screen, sets isOptionsActive and instantiates
    /// optionsMenu on top. _type only matters when it equals 2, which moves the menu to a fixed
    /// position. needScale applies a uniform scale to the menu whatever _type is.
    /// </summary>
    void ShowOptions(int _type) {
        // Only the badge objects are hidden; the values.needNew* flags stay set, so CloseOptions
        // can show the same badges again from those flags.
        newShopBtn.SetActive(false);
        newAchievementsBtn.SetActive(false);
        newMissionsBtn.SetActive(false);
        newSkillsBtn.SetActive(false);
        

        // The options flag is set here, but CloseOptions does not reset it; it sets needoffopt
        // instead.
        isOptionsActive = true;

        // The hero texts are blanked rather than kept, because CloseOptions refills them from
        // values.curHero and i_curState when the menu closes.
        heroInfo.gameObject.SetActive(false);
        heroInfoUI.text = string.Empty;
        perk1UI.text = string.Empty;
        perk2UI.text = string.Empty;
        perk3UI.text = string.Empty;

        backButton.SetActive(false);

        options1Btn.SetActive(false);
        questBtn.SetActive(false);
        shopBtn.SetActive(false);
        passivesBtn.SetActive(false);
        achievementsBtn.SetActive(false);

        heroRightBtn.SetActive(false);
        heroLeftBtn.SetActive(false);
        startBtn.SetActive(false);
        // buybtn is hidden even for a locked hero; CloseOptions decides again, per hero and unlock
        // flag, whether buy or start is shown.
        buybtn.SetActive(false);

        hero1anim.gameObject.SetActive(false);
        hero2anim.gameObject.SetActive(false);
        hero3anim.gameObject.SetActive(false);
        hero4anim.gameObject.SetActive(false);
        hero5anim.gameObject.SetActive(false);
        comingSoonAnim.gameObject.SetActive(false);
        goldcryUI.SetActive(false);
        

        // The info, skills and exit buttons and both panels are hidden whatever the current state,
        // and CloseOptions shows again only the ones that match i_curState.
        i_skillsBtn.gameObject.SetActive(false);
        i_infoBtn.gameObject.SetActive(false);
        i_exitBtn.gameObject.SetActive(false);
        skillsInfo.gameObject.SetActive(false);

        scoreInfo.SetActive(false);


        options2Btn.SetActive(false);
        goldcryUI2.SetActive(false);
        artefact1icon.SetActive(false);
        artefact2icon.SetActive(false);
        artefact3icon.SetActive(false);

        artefactBtn1.SetActive(false);
        artefactBtn2.SetActive(false);
        artefactBtn3.SetActive(false);

        rerollButton.SetActive(false);

        dungeonButton.SetActive(false);
        modeRightBtn.SetActive(false);
        modeLeftBtn.SetActive(false);

        upButton.SetActive(false);

        artInfoAnim.gameObject.SetActive(false);

        // Each call creates a new copy of the prefab, and the reference stays in this local, so
        // this class keeps no handle to the open menu.
        GameObject menu = Instantiate(optionsMenu);
		if (needScale) {
			// The same factor goes on all three axes, so the menu shrinks without changing its
			// proportions.
			menu.transform.localScale = new Vector3 (0.5918576f, 0.5918576f, 0.5918576f);
		}
        if (_type == 2) {
            // With _type 2 the menu sits at (0, -12.35, -3.53). With any other value, for example
            // 1, it keeps the position stored in the prefab.
            menu.transform.position = new Vector3(0f, -12.35f, -3.53f);
        }
	}

	/// <summary>
	/// Restores the selection screen after the options menu. values.SaveData runs first, so the
	/// settings changed in the menu are stored before any widget is shown again. SetLang then
	/// reapplies the language before the texts below are filled in.
	/// </summary>
	public void CloseOptions() {
		values.SaveData ();
        SetLang();
        

        // Each badge comes back only if its flag is still true. ShowMissions clears
        // needNewMission, so after the missions menu has been opened that badge stays hidden.
        if (values.needNewShop == true)
        {
            newShopBtn.SetActive(true);
        }


        if (values.needNewAchievements == true)
        {
            newAchievementsBtn.SetActive(true);
        }

        if (values.needNewMission == true)
        {
            newMissionsBtn.SetActive(true);
        }

        if (values.needNewSkills == true)
        {
            newSkillsBtn.SetActive(true);
        }

        needoffopt = true;

        // heroInfo is switched on here for every state; the state 2 and 3 branches below switch it
        // off again.
        heroInfo.gameObject.SetActive(true);

        backButton.SetActive(true);

        options1Btn.SetActive(true);
        questBtn.SetActive(true);
        shopBtn.SetActive(true);
        passivesBtn.SetActive(true);
        achievementsBtn.SetActive(true);

        heroRightBtn.SetActive(true);
        heroLeftBtn.SetActive(true);
        startBtn.SetActive(true);

        // All five hero animations and comingSoonAnim are reactivated together, whichever hero is
        // currently selected.
        hero1anim.gameObject.SetActive(true);
        hero2anim.gameObject.SetActive(true);
        hero3anim.gameObject.SetActive(true);
        hero4anim.gameObject.SetActive(true);
        hero5anim.gameObject.SetActive(true);
        comingSoonAnim.gameObject.SetActive(true);
        goldcryUI.SetActive(true);


        options2Btn.SetActive(true);
        goldcryUI2.SetActive(true);
        artefact1icon.SetActive(true);
        artefact2icon.SetActive(true);
        artefact3icon.SetActive(true);

        artefactBtn1.SetActive(true);
        artefactBtn2.SetActive(true);
        artefactBtn3.SetActive(true);

        rerollButton.SetActive(true);

        dungeonButton.SetActive(true);
        modeRightBtn.SetActive(true);
        modeLeftBtn.SetActive(true);

        upButton.SetActive(true);


        artInfoAnim.gameObject.SetActive(true);

        // a_curSelected picks which artefact slot the info animation shows: 0 means none, 1 to 3
        // mean slots. TrackTime seeks the animation to the frame stored for the artefact id in
        // that slot. For example, with a_curSelected 2 and values.slot2art 5, the track jumps to
        // art_a5_frame. A slot id outside 1 to 16, or a_curSelected outside 0 to 3, leaves
        // TrackTime where it was.
        if (a_curSelected == 0) {
            artInfoTrack.TrackTime = art_emptyFrame;
        }

        else if (a_curSelected == 1) {
            //slot 1
            if (values.slot1art == 1) {
                artInfoTrack.TrackTime = art_a1_frame;
            } else if (values.slot1art == 2) {
                artInfoTrack.TrackTime = art_a2_frame;
            } else if (values.slot1art == 3) {
                artInfoTrack.TrackTime = art_a3_frame;
            } else if (values.slot1art == 4) {
                artInfoTrack.TrackTime = art_a4_frame;
            } else if (values.slot1art == 5) {
                artInfoTrack.TrackTime = art_a5_frame;
            } else if (values.slot1art == 6) {
                artInfoTrack.TrackTime = art_a6_frame;
            } else if (values.slot1art == 7) {
                artInfoTrack.TrackTime = art_a7_frame;
            } else if (values.slot1art == 8) {
                artInfoTrack.TrackTime = art_a8_frame;
            } else if (values.slot1art == 9) {
                artInfoTrack.TrackTime = art_a9_frame;
            } else if (values.slot1art == 10) {
                artInfoTrack.TrackTime = art_a10_frame;
            } else if (values.slot1art == 11) {
                artInfoTrack.TrackTime = art_a11_frame;
            } else if (values.slot1art == 12) {
                artInfoTrack.TrackTime = art_a12_frame;
            } else if (values.slot1art == 13) {
                artInfoTrack.TrackTime = art_a13_frame;
            } else if (values.slot1art == 14) {
                artInfoTrack.TrackTime = art_a14_frame;
            } else if (values.slot1art == 15) {
                artInfoTrack.TrackTime = art_a15_frame;
            } else if (values.slot1art == 16) {
                artInfoTrack.TrackTime = art_a16_frame;
            }
        }
        else if (a_curSelected == 2) {
            //slot2
            if (values.slot2art == 1) {
                artInfoTrack.TrackTime = art_a1_frame;
            } else if (values.slot2art == 2) {
                artInfoTrack.TrackTime = art_a2_frame;
            } else if (values.slot2art == 3) {
                artInfoTrack.TrackTime = art_a3_frame;
            } else if (values.slot2art == 4) {
                artInfoTrack.TrackTime = art_a4_frame;
            } else if (values.slot2art == 5) {
                artInfoTrack.TrackTime = art_a5_frame;
            } else if (values.slot2art == 6) {
                artInfoTrack.TrackTime = art_a6_frame;
            } else if (values.slot2art == 7) {
                artInfoTrack.TrackTime = art_a7_frame;
            } else if (values.slot2art == 8) {
                artInfoTrack.TrackTime = art_a8_frame;
            } else if (values.slot2art == 9) {
                artInfoTrack.TrackTime = art_a9_frame;
            } else if (values.slot2art == 10) {
                artInfoTrack.TrackTime = art_a10_frame;
            } else if (values.slot2art == 11) {
                artInfoTrack.TrackTime = art_a11_frame;
            } else if (values.slot2art == 12) {
                artInfoTrack.TrackTime = art_a12_frame;
            } else if (values.slot2art == 13) {
                artInfoTrack.TrackTime = art_a13_frame;
            } else if (values.slot2art == 14) {
                artInfoTrack.TrackTime = art_a14_frame;
            } else if (values.slot2art == 15) {
                artInfoTrack.TrackTime = art_a15_frame;
            } else if (values.slot2art == 16) {
                artInfoTrack.TrackTime = art_a16_frame;
            }
        }
        else if (a_curSelected == 3) {
            //slot 3
            if (values.slot3art == 1) {
                artInfoTrack.TrackTime = art_a1_frame;
            } else if (values.slot3art == 2) {
                artInfoTrack.TrackTime = art_a2_frame;
            } else if (values.slot3art == 3) {
                artInfoTrack.TrackTime = art_a3_frame;
            } else if (values.slot3art == 4) {
                artInfoTrack.TrackTime = art_a4_frame;
            } else if (values.slot3art == 5) {
                artInfoTrack.TrackTime = art_a5_frame;
            } else if (values.slot3art == 6) {
                artInfoTrack.TrackTime = art_a6_frame;
            } else if (values.slot3art == 7) {
                artInfoTrack.TrackTime = art_a7_frame;
            } else if (values.slot3art == 8) {
                artInfoTrack.TrackTime = art_a8_frame;
            } else if (values.slot3art == 9) {
                artInfoTrack.TrackTime = art_a9_frame;
            } else if (values.slot3art == 10) {
                artInfoTrack.TrackTime = art_a10_frame;
            } else if (values.slot3art == 11) {
                artInfoTrack.TrackTime = art_a11_frame;
            } else if (values.slot3art == 12) {
                artInfoTrack.TrackTime = art_a12_frame;
            } else if (values.slot3art == 13) {
                artInfoTrack.TrackTime = art_a13_frame;
            } else if (values.slot3art == 14) {
                artInfoTrack.TrackTime = art_a14_frame;
            } else if (values.slot3art == 15) {
                artInfoTrack.TrackTime = art_a15_frame;
            } else if (values.slot3art == 16) {
                artInfoTrack.TrackTime = art_a16_frame;
            }
        }



        // In state 1 the info and skills buttons return and exit stays hidden. In any other state
        // only exit is shown, so info and skills stay hidden as ShowOptions left them.
        if (i_curState == 1) {
            i_exitBtn.gameObject.SetActive(false);
            i_infoBtn.gameObject.SetActive(true);
            i_skillsBtn.gameObject.SetActive(true);
        }
        else {
            i_exitBtn.gameObject.SetActive(true);
        }


        // State 1 shows the hero description panel. The perk labels first return to a two-line
        // layout: perk3 shares perk2's position but its text stays empty.
        if (i_curState == 1) {
            perk1UI.text = string.Empty;
            perk2UI.text = string.Empty;
            perk3UI.text = string.Empty;
            perk1UI.transform.position = new Vector3(0.4f, 3.1f, -0.8f);
            perk2UI.transform.position = new Vector3(0.4f, 2.6f, -0.8f);
            perk3UI.transform.position = new Vector3(0.4f, 2.6f, -0.8f);

            // scoreInfo is not touched in this branch, so it stays hidden from ShowOptions.
            skillsInfo.gameObject.SetActive(false);

            // Heroes 1, 2, 4 and 5 fill two perks. A curHero outside 1 to 5 leaves the texts blank
            // and the track unchanged.
            if (values.curHero == 1) {
                heroInfoTrack.TrackTime = h_hero1Frame;
                heroInfoUI.text = hero1desc;
                perk1UI.text = hero1perk1;
                perk2UI.text = hero1perk2;
            }
            else if (values.curHero == 2) {
                heroInfoTrack.TrackTime = h_hero2Frame;
                heroInfoUI.text = hero2desc;
                perk1UI.text = hero2perk1;
                perk2UI.text = hero2perk2;
            }
            else if (values.curHero == 3) {
                heroInfoTrack.TrackTime = h_hero3Frame;
                heroInfoUI.text = hero3desc;
                perk1UI.text = hero3perk1;
                perk2UI.text = hero3perk2;
                perk3UI.text = hero3perk3;

                // Hero 3 is the only one with three perks, so the labels are spread 0.4 units
                // apart (y 3.2, 2.8, 2.4) instead of the default layout.
                perk1UI.transform.position = new Vector3(0.4f, 3.2f, -0.8f);
                perk2UI.transform.position = new Vector3(0.4f, 2.8f, -0.8f);
                perk3UI.transform.position = new Vector3(0.4f, 2.4f, -0.8f);
            }
            else if (values.curHero == 4) {
                heroInfoTrack.TrackTime = h_hero4Frame;
                heroInfoUI.text = hero4desc;
                perk1UI.text = hero4perk1;
                perk2UI.text = hero4perk2;
            }
            else if (values.curHero == 5)
            {
                heroInfoTrack.TrackTime = h_hero5Frame;
                heroInfoUI.text = hero5desc;
                perk1UI.text = hero5perk1;
                perk2UI.text = hero5perk2;
            }
        }
        else if (i_curState == 2) {
            // State 2 shows the skills panel. heroInfo, turned on above, is turned off again and
            // its texts cleared so they do not show behind the skills panel.
            heroInfo.gameObject.SetActive(false);

            heroInfoUI.text = string.Empty;
            perk1UI.text = string.Empty;
            perk2UI.text = string.Empty;
            perk3UI.text = string.Empty;

            skillsInfo.gameObject.SetActive(true);

            // The skills animation jumps to the hero's frame, and the three skill labels get that
            // hero's descriptions.
            if (values.curHero == 1) {
                skillsInfoTrack.TrackTime = h1SkillsFrame;
                skill1UI.text = h1s1desc;
                skill2UI.text = h1s2desc;
                skill3UI.text = h1s3desc;

            }
            else if (values.curHero == 2) {
                skillsInfoTrack.TrackTime = h2SkillsFrame;
                skill1UI.text = h2s1desc;
                skill2UI.text = h2s2desc;
                skill3UI.text = h2s3desc;
            }
            else if (values.curHero == 3) {
                skillsInfoTrack.TrackTime = h3SkillsFrame;
                skill1UI.text = h3s1desc;
                skill2UI.text = h3s2desc;
                skill3UI.text = h3s3desc;
            }
            else if (values.curHero == 4) {
                skillsInfoTrack.TrackTime = h4SkillsFrame;
                skill1UI.text = h4s1desc;
                skill2UI.text = h4s2desc;
                skill3UI.text = h4s3desc;
            }
            else if (values.curHero == 5) {
                skillsInfoTrack.TrackTime = h5SkillsFrame;
                skill1UI.text = h5s1desc;
                skill2UI.text = h5s2desc;
                skill3UI.text = h5s3desc;
            }
        }
        else if (i_curState == 3) {
            // State 3 shows the per-hero statistics panel. heroInfo and skillsInfo are both
            // switched off so that only scoreInfo is visible.
            heroInfo.gameObject.SetActive(false);

            heroInfoUI.text = string.Empty;
            perk1UI.text = string.Empty;
            perk2UI.text = string.Empty;
            perk3UI.text = string.Empty;

            skillsInfo.gameObject.SetActive(false);

            scoreInfo.SetActive(true);


            // Each statistic is read from the hero's own set of fields in values and shown through
            // ToString. A curHero outside 1 to 5 leaves the labels with whatever text they held.
            if (values.curHero == 1) {
                s_maxLvl.text = values.knightMaxLvl.ToString();
                s_maxScore.text = values.knightMaxScore.ToString();
                s_bossesKilled.text = values.knightBossesKilled.ToString();
                s_totalDeaths.text = values.knightTotalDeaths.ToString();
                s_goldEarned.text = values.knightGoldEarned.ToString();
                s_crystalsEarned.text = values.knightCrystalsEarned.ToString();
            }
            else if (values.curHero == 2) {
                s_maxLvl.text = values.wolfMaxLvl.ToString();
                s_maxScore.text = values.wolfMaxScore.ToString();
                s_bossesKilled.text = values.wolfBossesKilled.ToString();
                s_totalDeaths.text = values.wolfTotalDeaths.ToString();
                s_goldEarned.text = values.wolfGoldEarned.ToString();
                s_crystalsEarned.text = values.wolfCrystalsEarned.ToString();
            }
            else if (values.curHero == 3) {
                s_maxLvl.text = values.necrMaxLvl.ToString();
                s_maxScore.text = values.necrMaxScore.ToString();
                s_bossesKilled.text = values.necrBossesKilled.ToString();
                s_totalDeaths.text = values.necrTotalDeaths.ToString();
                s_goldEarned.text = values.necrGoldEarned.ToString();
                s_crystalsEarned.text = values.necrCrystalsEarned.ToString();
            }
            else if (values.curHero == 4) {
                s_maxLvl.text = values.bersMaxLvl.ToString();
                s_maxScore.text = values.bersMaxScore.ToString();
                s_bossesKilled.text = values.bersBossesKilled.ToString();
                s_totalDeaths.text = values.bersTotalDeaths.ToString();
                s_goldEarned.text = values.bersGoldEarned.ToString();
                s_crystalsEarned.text = values.bersCrystalsEarned.ToString();
            }
            else if (values.curHero == 5) {
                s_maxLvl.text = values.valkMaxLvl.ToString();
                s_maxScore.text = values.valkMaxScore.ToString();
                s_bossesKilled.text = values.valkBossesKilled.ToString();
                s_totalDeaths.text = values.valkTotalDeaths.ToString();
                s_goldEarned.text = values.valkGoldEarned.ToString();
                s_crystalsEarned.text = values.valkCrystalsEarned.ToString();
            }

        }


        // Chooses between start and buy for the current hero. startBtn was turned on above, so a
        // locked hero turns it off again. The price is written as a fixed string for each hero,
        // for example "100000" for hero 2.
        if (values.curHero == 2) {
            if (!values.hero2unlock) {
                startBtn.SetActive(false);
                buybtn.SetActive(true);
                heroprice.text = "100000";

                // The "buybtn idle" animation is set on track 0 without looping. TimeScale 0
                // freezes it, so the button shows the single frame at the given TrackTime.
                TrackEntry t_bb = buybtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "buybtn idle", false);
                t_bb.TimeScale = 0f;
                t_bb.TrackTime = 0.053333335f;
            }
            else {
                buybtn.SetActive(false);
                startBtn.SetActive(true);
            }
        }
        else if (values.curHero == 3) {
            if (!values.hero3unlock) {
                startBtn.SetActive(false);
                buybtn.SetActive(true);
                heroprice.text = "150000";

                TrackEntry t_bb = buybtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "buybtn idle", false);
                t_bb.TimeScale = 0f;
                t_bb.TrackTime = 0.053333335f;
            }
            else {
                
                buybtn.SetActive(false);
                startBtn.SetActive(true);
            }
        }
        else if (values.curHero == 4) {
            if (!values.hero4unlock) {
                startBtn.SetActive(false);
                buybtn.SetActive(true);
                // Heroes 4 and 5 freeze the button at TrackTime 0, while heroes 2 and 3 use
                // 0.053333335, so the two groups show different frames of the same animation.
                heroprice.text = "3000";

                TrackEntry t_bb = buybtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "buybtn idle", false);
                t_bb.TimeScale = 0f;
                t_bb.TrackTime = 0f;
            }
            else {
                buybtn.SetActive(false);
                startBtn.SetActive(true);
            }
        }
        else if (values.curHero == 5)
        {
            if (!values.hero5unlock) {
                startBtn.SetActive(false);
                buybtn.SetActive(true);
                heroprice.text = "2000";

                TrackEntry t_bb = buybtn.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "buybtn idle", false);
                t_bb.TimeScale = 0f;
                t_bb.TrackTime = 0f;
            }
            else {
                buybtn.SetActive(false);
                startBtn.SetActive(true);
            }
        }
		else if (values.curHero == 1) {
			buybtn.SetActive (false);
		}
    }

	/// <summary>
	/// Hides the selection screen's widgets as ShowOptions does, clears the missions badge flag,
	/// sets isMissionsActive and instantiates missionsMenu. goldcryUI is not part of the hidden
	/// set, so it keeps its current state.
	/// </summary>
	void ShowMissions() {
        newShopBtn.SetActive(false);
        newAchievementsBtn.SetActive(false);
        newMissionsBtn.SetActive(false);
        newSkillsBtn.SetActive(false);
        
        // Clearing the flag here keeps the missions badge off when CloseOptions restores the
        // badges. In this file, the change is only written out when values.SaveData runs in
        // CloseOptions.
        values.needNewMission = false;

        heroInfo.gameObject.SetActive(false);
        heroInfoUI.text = string.Empty;
        perk1UI.text = string.Empty;
        perk2UI.text = string.Empty;
        perk3UI.text = string.Empty;

        isMissionsActive = true;

        backButton.SetActive(false);

        options1Btn.SetActive(false);
		questBtn.SetActive(false);
		shopBtn.SetActive(false);
        passivesBtn.SetActive(false);
        achievementsBtn.SetActive(false);

        heroRightBtn.SetActive(false);
		heroLeftBtn.SetActive(false);
		startBtn.SetActive(false);
		buybtn.SetActive(false);

		hero1anim.gameObject.SetActive(false);
		hero2anim.gameObject.SetActive(false);
		hero3anim.gameObject.SetActive(false);
		hero4anim.gameObject.SetActive(false);
        hero5anim.gameObject.SetActive(false);
        comingSoonAnim.gameObject.SetActive(false);

        i_skillsBtn.gameObject.SetActive(false);
        i_infoBtn.gameObject.SetActive(false);
        i_exitBtn.gameObject.SetActive(false);

        options2Btn.SetActive(false);
        goldcryUI2.SetActive(false);
        artefact1icon.SetActive(false);
        artefact2icon.SetActive(false);
        artefact3icon.SetActive(false);

        artefactBtn1.SetActive(false);
        artefactBtn2.SetActive(false);
        artefactBtn3.SetActive(false);

        rerollButton.SetActive(false);

        dungeonButton.SetActive(false);
        modeRightBtn.SetActive(false);
        modeLeftBtn.SetActive(false);

        upButton.SetActive(false);

        artInfoAnim.gameObject.SetActive(false);

        skillsInfo.gameObject.SetActive(false);
        scoreInfo.SetActive(false);


        // The same needScale rule as for the options menu applies. No position is set, so the menu
        // keeps the prefab's position.
        GameObject menu = Instantiate(missionsMenu);
		if (needScale) {
			menu.transform.localScale = new Vector3 (0.5918576f, 0.5918576f, 0.5918576f);
		}
	}
}
