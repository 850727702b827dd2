/*
 * Handles the hero's experience and levels, armageddon mode's damage tick over the board, and the
 * current hero's three skill objects. ReceiveExp adds bonus-scaled experience and performs at most
 * one level-up per call. A level-up raises the coin multiplier and the next threshold and unlocks
 * skills and saved items for the current hero, and afterwards the experience and coin displays are
 * refreshed. ArmageddonDmg walks the whole card grid and takes one point from each listed enemy
 * and from the hero. Enemies that reach zero are queued in armgList while moves are blocked. The
 * skill toggles act only outside armageddon mode.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class CardManager : MonoBehaviour
{
    public void ReceiveExp(int exp)
    {
        // At level 20 experience is ignored entirely, including the display refresh at the end.
        if (currentLevel >= 20)
            return;

        // The percentage bonus is truncated to an int before it is added. For example, 30 exp with
        // a 15% bonus adds 30 + (int)4.5 = 34.
        curEXP += exp + (int)(exp * (globalExpBonus / 100f));

        // Hero 2 gains a flat 5 extra on each gain while not in wolf form. The player card must be
        // a Hero2Card here.
        if (currentHero == 2 && !(cards[playerx, playery].GetComponent<BaseCard>() as Hero2Card).switchWolf)
            curEXP += 5;

        // Only one level is gained per call. The surplus stays in curEXP, so a large gain can
        // leave curEXP above the new threshold until the next call.
        if (curEXP >= maxEXP)
        {
            GameObject labelinst = Instantiate(lvluplabel, cardPositions[playerx, playery], Quaternion.identity);

            // The level-up choice is flagged only if the hero is alive or can be revived. The
            // level itself rises either way.
            if (cards[playerx, playery].GetComponent<BaseCard>().value > 0 || canRevive)
                needLvlUp = true;

            curEXP = curEXP - maxEXP;
            currentLevel++;

            // Levels 2, 4, 6 and 8 always raise the multiplier. In armageddon mode, every other
            // level raises it too until it reaches 5.
            if (currentLevel == 2 || currentLevel == 4 || currentLevel == 6 || currentLevel == 8)
            {
                coinMultiplier++;
            }
            else if (armageddonMode && coinMultiplier < 5)
            {
                coinMultiplier++;
            }

            fbonushp++;

            // The threshold grows with the new level. Reaching levels 2 and 3 adds 50 each, levels
            // 4 to 6 add 100 each, levels 7 and 8 add 200 each, and from level 9 the threshold is
            // fixed at 1000.
            if (currentLevel < 4)
                maxEXP += 50;
            else if (currentLevel < 7)
                maxEXP += 100;
            else if (currentLevel < 9)
                maxEXP += 200;
            else
                maxEXP = 1000;

            // This flag needs the level flags of heroes 1 to 4; hero 5's flag is not part of it.
            if (values.a_lvlhero1 && values.a_lvlhero2 && values.a_lvlhero3 && values.a_lvlhero4 && !values.A6)
                values.A6 = true;

            // If any of the three mission slots is set to 8, level-ups are counted, capped at
            // maxLvlUP.
            if (values.mission1 == 8 || values.mission2 == 8 || values.mission3 == 8)
            {
                values.curLvlUP++;

                if (values.curLvlUP > values.maxLvlUP)
                    values.curLvlUP = values.maxLvlUP;
            }

            // The five hero branches follow one pattern: the level 20 flag, skills at levels 1, 3
            // and 7 unless armageddon mode is on, and saved items 2 and 3 at levels 5 and 10.
            // Because the checks use >=, a skill or item that is still closed opens at any later
            // level.
            if (currentHero == 1)
            {
                if(currentLevel >= 20)
                    values.a_lvlhero1 = true;

                if (!armageddonMode)
                {
                    if (currentLevel >= 1 && !skill1open)
                        skill1hero1.OpenSkill();

                    if (currentLevel >= 3 && !skill2open)
                        skill2hero1.OpenSkill();

                    if (currentLevel >= 7 && !skill3open)
                        skill3hero1.OpenSkill(); //из-за предыдущего условия может открыться сразу 2 скилла
                }

                if (currentLevel >= 5 && !values.hero1item2open)
                    values.hero1item2open = true;

                if (currentLevel >= 10 && !values.hero1item3open)
                    values.hero1item3open = true;
            }
            else if (currentHero == 2)
            {
                if (currentLevel >= 20)
                    values.a_lvlhero2 = true;

                if (!armageddonMode)
                {
                    if (currentLevel >= 1 && !skill1open)
                        skill1hero2.OpenSkill();

                    if (currentLevel >= 3 && !skill2open)
                        skill2hero2.OpenSkill();

                    if (currentLevel >= 7 && !skill3open)
                        skill3hero2.OpenSkill();
                }

                if (currentLevel >= 5 && !values.hero2item2open)
                    values.hero2item2open = true;

                if (currentLevel >= 10 && !values.hero2item3open)
                    values.hero2item3open = true;
            }
            else if (currentHero == 3)
            {
                if (currentLevel >= 20)
                    values.a_lvlhero3 = true;

                if (!armageddonMode)
                {
                    if (currentLevel >= 1 && !skill1open)
                        skill1hero3.OpenSkill();

                    if (currentLevel >= 3 && !skill2open)
                        skill2hero3.OpenSkill();

                    if (currentLevel >= 7 && !skill3open)
                        skill3hero3.OpenSkill();
                }

                if (currentLevel >= 5 && !values.hero3item2open)
                    values.hero3item2open = true;

                if (currentLevel >= 10 && !values.hero3item3open)
                    values.hero3item3open = true;
            }
            else if (currentHero == 4)
            {
                if (currentLevel >= 20)
                    values.a_lvlhero4 = true;

                if (!armageddonMode)
                {
                    if (currentLevel >= 1 && !skill1open)
                        skill1hero4.OpenSkill();

                    if (currentLevel >= 3 && !skill2open)
                        skill2hero4.OpenSkill();

                    if (currentLevel >= 7 && !skill3open)
                        skill3hero4.OpenSkill();
                }

                if (currentLevel >= 5 && !values.hero4item2open)
                    values.hero4item2open = true;

                if (currentLevel >= 10 && !values.hero4item3open)
                    values.hero4item3open = true;
            }
            else if (currentHero == 5)
            {
                if (currentLevel >= 20)
                    values.a_lvlhero5 = true;

                if (!armageddonMode)
                {
                    if (currentLevel >= 1 && !skill1open)
                        skill1hero5.OpenSkill();

                    if (currentLevel >= 3 && !skill2open)
                        skill2hero5.OpenSkill();

                    if (currentLevel >= 7 && !skill3open)
                        skill3hero5.OpenSkill();
                }

                if (currentLevel >= 5 && !values.hero5item2open)
                    values.hero5item2open = true;

                if (currentLevel >= 10 && !values.hero5item3open)
                    values.hero5item3open = true;
            }
        }

        // Runs on each accepted gain, with or without a level-up.
        expText.setExp(currentLevel, curEXP, maxEXP);
        coinsText.setCoins(curCoins, coinMultiplier);
    }

    public void ArmageddonDmg()
    {
        // Outside armageddon mode this does nothing.
        if (armageddonMode)
        {
            BaseCard bc;
            int temp;

            for (int i = 0; i < maxi; i++)
            {
                for (int j = 0; j < maxj; j++)
                {
                    if (cards[i, j] != null)
                    {
                        bc = cards[i, j].GetComponent<BaseCard>();

                        var type = bc.type;

                        // Only these enemy kinds and the hero lose a point; other cards are left
                        // as they are.
                        if (type == BOSS1_ID ||
                           type == BOSS2_ID ||
                           type == BOSS3_ID ||
                           type == BOSS4_ID ||
                           type == ICE_ENEMY_ID ||
                           type == MONSTER_EYE_ID ||
                           type == PUDGE_ENEMY_ID ||
                           type == SHAMAN_ENEMY_ID ||
                            type == SKELETON1_ID ||
                            type == SKELETON2_ID ||
                            type == SPIDER_ID ||
                            type == BARREL_MIMIK_ID ||
                            type == CHEST_MIMIK_ID ||
                            type == GOBLIN1_ID ||
                            type == BOSS5_ID ||
                            type == IMP_ENEMY_ID ||
                            type == CRYSTAL_ENEMY_ID ||
                            type == BOSS_GOBLIN_ID ||
                            type == CHESTENEMY_ID ||
                            type == HERO_ID)
                        {
                            // Cards already at zero or below are skipped, and each card loses at
                            // most one point per call.
                            if (bc.value > 0)
                            {
                                temp = bc.value - 1;

                                // The hero always gets a damage label. It carries the armor flag
                                // when that hero's armor is above zero, except hero 4, which
                                // always shows it without. The hero's value can reach zero here.
                                if (type == HERO_ID)
                                {
                                    if (currentHero == 1)
                                    {
                                        if ((bc as Hero1Card).armor > 0)
                                            ShowLabelsInst(1, true, i, j, true);
                                        else
                                            ShowLabelsInst(1, true, i, j, false);
                                    }
                                    else if (currentHero == 2)
                                    {
                                        if ((bc as Hero2Card).armor > 0)
                                            ShowLabelsInst(1, true, i, j, true);
                                        else
                                            ShowLabelsInst(1, true, i, j, false);
                                    }
                                    else if (currentHero == 3)
                                    {
                                        if ((bc as Hero3Card).armor > 0)
                                            ShowLabelsInst(1, true, i, j, true);
                                        else
                                            ShowLabelsInst(1, true, i, j, false);
                                    }
                                    else if (currentHero == 4)
                                        ShowLabelsInst(1, true, i, j, false);
                                    else if (currentHero == 5)
                                    {
                                        if ((bc as ValkyrieCard).armor > 0)
                                            ShowLabelsInst(1, true, i, j, true);
                                        else
                                            ShowLabelsInst(1, true, i, j, false);
                                    }
                                }
                                else if (temp <= 0)
                                {
                                    // These four kinds are held at 1 and get no label, so
                                    // armageddon never finishes them. For example, a pudge at 1
                                    // stays at 1.
                                    if(type == PUDGE_ENEMY_ID || type == CHESTENEMY_ID || type == BARREL_MIMIK_ID || type == CHEST_MIMIK_ID) // неубиваемые враги
                                        temp = 1;
                                    else
                                    {
                                        ShowLabelsInst(1, true, i, j, false);
                                        // Any other enemy that reaches zero blocks moves and is
                                        // added to armgList, instead of being removed here.
                                        canMove = false;
                                        waitForArmg = true;
                                        armgList.Add(bc);
                                    }
                                }
                                else
                                    ShowLabelsInst(1, true, i, j, false);

                                // The new value goes through the card's own setHP override, with
                                // both flags set to true.
                                bc.setHP(temp, true, true);
                            }
                        }
                    }
                }
            }
        }
    }

    private void HideSkills()
    {
		// Hides the current hero's three skill objects; in armageddon mode, or for a hero number
		// outside 1 to 5, it does nothing.
		if(currentHero == 1)
		{
            if (!armageddonMode)
            {
                skill1hero1.gameObject.SetActive(false);
                skill2hero1.gameObject.SetActive(false);
                skill3hero1.gameObject.SetActive(false);
            }
		}
		else if(currentHero == 2)
		{
            if (!armageddonMode)
            {
                skill1hero2.gameObject.SetActive(false);
                skill2hero2.gameObject.SetActive(false);
                skill3hero2.gameObject.SetActive(false);
            }
		}
		else if(currentHero == 3)
		{
            if (!armageddonMode)
            {
                skill1hero3.gameObject.SetActive(false);
                skill2hero3.gameObject.SetActive(false);
                skill3hero3.gameObject.SetActive(false);
            }
		}
		else if(currentHero == 4)
		{
            if (!armageddonMode)
            {
                skill1hero4.gameObject.SetActive(false);
                skill2hero4.gameObject.SetActive(false);
                skill3hero4.gameObject.SetActive(false);
            }
		}
        else if (currentHero == 5)
        {
            if (!armageddonMode)
            {
                skill1hero5.gameObject.SetActive(false);
                skill2hero5.gameObject.SetActive(false);
                skill3hero5.gameObject.SetActive(false);
            }
        }
    }

    private void ShowSkills()
    {
        // Reverse of HideSkills, with the same armageddon and hero-number conditions.
        if (currentHero == 1)
        {
            if (!armageddonMode)
            {
                skill1hero1.gameObject.SetActive(true);
                skill2hero1.gameObject.SetActive(true);
                skill3hero1.gameObject.SetActive(true);
            }
        }
        else if (currentHero == 2)
        {
            if (!armageddonMode)
            {
                skill1hero2.gameObject.SetActive(true);
                skill2hero2.gameObject.SetActive(true);
                skill3hero2.gameObject.SetActive(true);
            }
        }
        else if (currentHero == 3)
        {
            if (!armageddonMode)
            {
                skill1hero3.gameObject.SetActive(true);
                skill2hero3.gameObject.SetActive(true);
                skill3hero3.gameObject.SetActive(true);
            }
        }
        else if (currentHero == 4)
        {
            if (!armageddonMode)
            {
                skill1hero4.gameObject.SetActive(true);
                skill2hero4.gameObject.SetActive(true);
                skill3hero4.gameObject.SetActive(true);
            }
        }
        else if (currentHero == 5)
        {
            if (!armageddonMode)
            {
                skill1hero5.gameObject.SetActive(true);
                skill2hero5.gameObject.SetActive(true);
                skill3hero5.gameObject.SetActive(true);
            }
        }
    }
}
