/*
 * Decides which card spawns next and moves cards on the card grid. GetNextCardType tries sources
 * in a fixed order and returns the first that applies: a due boss, then pending one-shot request
 * flags, then a forced enemy when enemies are short, then a weighted random roll. While doing so
 * it sets and clears shared flags and cooldowns (isBossAlive, isSpellAlive, topdropcd,
 * bombcountdown and others) that later calls read. MoveCard2 shifts a grid card next to the
 * player, queues the vacated cell for clearing and can queue a replacement typed by
 * GetNextCardType. CheckEggs and CheckZombies count cards down and collect expired ones into lists
 * while blocking movement.
 */
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Boomlagoon.JSON;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Purchasing.Security;

public partial class CardManager : MonoBehaviour
{
    /// <summary>
    /// Counts down every egg card on the grid by one per call. A card whose lowered value would be
    /// zero or less is not changed. Instead it is appended to eggsList, and the method clears
    /// canMove and sets waitForEggs. Cards above that get the lowered value through setHP, and the
    /// label at their cell is refreshed. Example: an egg at 3 becomes 2, while an egg at 1 would
    /// reach 0, so it keeps 1 and is queued.
    /// </summary>
    public void CheckEggs()
    {
        // While isBlind is set, eggs are neither counted down nor queued, so they stay frozen for
        // as long as the flag holds.
        if (isBlind) return;

        for (int i = 0; i < maxi; i++)
        {
            for (int j = 0; j < maxj; j++)
            {
                // Empty cells are null, so they are skipped before any GetComponent call.
                if (cards[i, j] != null)
                {
                    BaseCard card = cards[i, j].GetComponent<BaseCard>();

                    if (card.type == EGGS_ID)
                    {
                        int newValue = card.value - 1;
                        // The lowered value is only tested here and not written back, so a queued
                        // card keeps its last positive value.
                        if (newValue <= 0)
                        {
                            canMove = false;
                            waitForEggs = true;
                            eggsList.Add(card);
                        }
                        else
                        {
                            card.setHP(newValue);
                            // The label refresh uses the card's own curx and cury, so those must
                            // match its grid cell; MoveCard2 keeps them in step when cards move.
                            ShowLabels(1, true, card.curx, card.cury);
                        }                        
                    }
                }
            }
        }
    }


    /// <summary>
    /// Applies the same countdown as CheckEggs to PUDGE_ENEMY_ID cards, filling zombiesList and
    /// setting waitForZombies. Unlike CheckEggs it has no isBlind guard, so these cards count down
    /// on every call.
    /// </summary>
    public void CheckZombies()
    {
        for (int i = 0; i < maxi; i++)
        {
            for (int j = 0; j < maxj; j++)
            {
                if (cards[i, j] != null)
                {
                    BaseCard card = cards[i, j].GetComponent<BaseCard>();

                    if (card.type == PUDGE_ENEMY_ID)
                    {
                        int newValue = card.value - 1;
                        // A pudge card at value 1 is queued rather than set to 0. One at value 4
                        // becomes 3 and stays on the board.
                        if (newValue <= 0)
                        {
                            canMove = false;
                            waitForZombies = true;
                            zombiesList.Add(card);
                        }
                        else
                        {
                            card.setHP(newValue);
                            ShowLabels(1, true, card.curx, card.cury);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the card in cell (playerx + dirx + dir1, playery + diry + dir2) into cell (playerx +
    /// dirx, playery + diry). Example: with the player at (1,1), dirx 1, diry 0, dir1 1 and dir2 0,
    /// the card at (3,1) moves into (2,1). Indices are not bounds-checked, so the caller must pass
    /// offsets that stay on the grid. The source cell must hold a card, or the GetComponent call
    /// fails.
    /// </summary>
    void MoveCard2(int dirx, int diry, int dir1, int dir2, bool _needCreate = false)	{
			// Nothing moves while a reload is in progress, or when no follow-up move has been
			// requested through needNextMove.
			if (isReloading) return;

			if (!needNextMove)
				return;

			// Only the reference is copied. The source cell is not nulled here; it is queued in
			// clearList below, so for now both cells point at the same card.
			cards [playerx + dirx, playery + diry] = cards [playerx + dirx + dir1, playery + diry + dir2];

			BaseCard card = cards [playerx + dirx, playery + diry].GetComponent<BaseCard>();
			// The card's own coordinates are updated to its new cell, because label and layer code
			// in this file locate it through curx and cury.
			card.curx = playerx + dirx;
			card.cury = playery + diry;

			clearList.Add (new Vector2(playerx + dirx + dir1, playery + diry + dir2));
			// Only the first queued slot starts the clearCountdown of 0.8. Slots queued while
			// needClearSlot is already set share that running timer instead of restarting it.
			if (!needClearSlot) {
				needClearSlot = true;
				clearCountdown = 0.8f;
			}

			// The grid already holds the new cell. needMove and targetPos leave the visual slide
			// to the card itself, and SetLayerAndOrder re-sorts rendering for the destination
			// cell.
			card.needMove = true;
			card.targetPos = cardPositions [playerx + dirx, playery + diry];
			SetLayerAndOrder (card.GetComponent<MeshRenderer> (), card.curx, card.cury);
			// A replacement is queued for the vacated source cell. Its type is chosen right now,
			// so GetNextCardType's side effects (consumed flags, a new boss, cooldown resets)
			// happen at queue time, not when the card appears. needCreateCard and initCountdown
			// are set only when no creation is pending, so several moves share one creation timer.
			if (_needCreate) {
				cardsList.Add (new CardInfo (playerx + dirx + dir1, playery + diry + dir2, GetNextCardType (), false));
				if (!needCreateCard) {
					needCreateCard = true;
					initCountdown = 0;
				}
			}
		}

    /// <summary>
    /// Returns an enemy type from an 11-way roll: Random.Range(1, 12) on ints gives 1 to 11, each
    /// with chance 1/11. Stronger types unlock above a currentLevel threshold and fall back to a
    /// weaker enemy below it. The final else catches the only remaining value, 11. Example: at
    /// level 3 a roll of 4 gives ICE_ENEMY_ID, while at level 2 it gives SKELETON1_ID. At level 1,
    /// SKELETON1_ID comes from rolls 1, 4 and 10, so 3/11 of the time.
    /// </summary>
    public int GetNextCardTypeArmg()
    {
        int cardType = UnityEngine.Random.Range(1, 12);
        if (cardType == 1)
        {
            return SKELETON1_ID;
        }
        else if (cardType == 2)
        {
            return SKELETON2_ID;
        }
        else if (cardType == 3)
        {
            return MONSTER_EYE_ID;
        }
        else if (cardType == 9)
        {
            return GOBLIN1_ID;
        }
        else if (cardType == 4)
        {
            if(currentLevel > 2)
                return ICE_ENEMY_ID;
            else
                return SKELETON1_ID;
        }
        else if (cardType == 5)
        {
            if (currentLevel > 3)
                return SHAMAN_ENEMY_ID;            
            else
                return GOBLIN1_ID;
        }
        else if (cardType == 6)
        {
            if (currentLevel > 4)
                return PUDGE_ENEMY_ID;                
            else
               return MONSTER_EYE_ID;
        }
        else if (cardType == 7)
        {
            if (currentLevel > 2)
            {
                // canNest allows a single BEE_NEST and is cleared when used. Until it is set
                // again, roll 7 yields MONSTER_EYE_ID.
                if (canNest)
                {
                    canNest = false;
                    return BEE_NEST;
                }
                else
                    return MONSTER_EYE_ID;
            }               
            else
                return MONSTER_EYE_ID;
        }
        else if (cardType == 8)
        {
            if (currentLevel > 2)
                return EGGS_ID;
            else
                return SKELETON2_ID;
        }
        else if (cardType == 10)
        {
            if (currentLevel > 5)
                return IMP_ENEMY_ID ;
            else
                return SKELETON1_ID; 
        }
        else
        {
            if (currentLevel > 7)
            {
                // Past level 7, roll 11 is split again. Values 0 to 19 of 100 give
                // CRYSTAL_ENEMY_ID, so crystal enemies make up 20% of 1/11, about 1.8% of rolls.
                int sr = UnityEngine.Random.Range(0, 100);

                if (sr < 20)
                    return CRYSTAL_ENEMY_ID;
                else
                    return GOBLIN1_ID;
            }
            else
                return GOBLIN1_ID;
        }
    }

    /// <summary>
    /// Chooses the type of the next card by trying sources in priority order and returning the
    /// first that applies. The order is: a boss once nextBossCount has run out, then one-shot
    /// request flags, then a forced enemy while enemiesCount is below minEnemiesCount, then a
    /// weighted random roll repeated until it yields a type. A call can clear flags and reset
    /// counters and cooldowns, so every call counts as a real spawn.
    /// </summary>
    public int GetNextCardType()
		{
            // First decide whether a healing or armor card is due. In mode 1, with curRegen under
            // 3, 6 or more enemies always set needhp. Four or more set it only when curRegen is 0,
            // and 3 or more only when curRegen is 0 and there are at least 2 traps. Example: 5
            // enemies with curRegen 1 give no request, but the same 5 with curRegen 0 set needhp.
            // Modes other than 1 and 2 never set it here.
            if (!needhp && gameMode == 1)
            {
                if (curRegen < 3)
                {
                    if (enemiesCount >= 6)
                        needhp = true;
                    else if (enemiesCount >= 4 && curRegen < 1)
                        needhp = true;
                    else if (enemiesCount >= 3 && curTraps >= 2 && curRegen < 1)
                        needhp = true;
                }
            }
            else if (!needhp && gameMode == 2)
            {
                // Mode 2 uses higher thresholds: 12 enemies with curRegen under 3, or 8 enemies
                // with curRegen at 0. It has no trap rule.
                if (curRegen < 3)
                {
                    if (enemiesCount >= 12)
                        needhp = true;
                    else if(enemiesCount >= 8 && curRegen < 1)
                        needhp = true;
                }
            }                              

			// A boss is due once nextBossCount is zero or below; this method resets it but never
			// lowers it. Each boss lengthens the wait for the next by one move, capped at 20. It
			// also raises bonusBossHP by 1, plus 1 above level 6, plus 1 above level 8, plus 2
			// above level 14. Example: at level 15 bonusBossHP grows by 5 per boss; at level 7 it
			// grows by 2.
			if (nextBossCount <= 0) {
                maxNextBossMoves++;
                if (maxNextBossMoves > 20)
                    maxNextBossMoves = 20;

                bonusBossHP = bonusBossHP + 1;
                if(currentLevel > 6)
                    bonusBossHP = bonusBossHP + 1;
                if(currentLevel > 8)
                    bonusBossHP = bonusBossHP + 1;
                if (currentLevel > 14)
                    bonusBossHP = bonusBossHP + 2;
                
                nextBossCount = maxNextBossMoves;

				isBossAlive = true;


				int nextBoss = 1;

				bool bossFound = false;
				// Random.Range(1, 7) gives 1 to 6, and the roll repeats until it differs from
				// values.prevBoss, so the same boss never comes twice in a row. Each try succeeds
				// with chance 5/6. If prevBoss holds a value outside 1 to 6, the first roll is
				// accepted.
				while (!bossFound) {

					nextBoss = UnityEngine.Random.Range (1, 7);

					if (values.prevBoss != nextBoss) {						
						values.prevBoss = nextBoss;

						bossFound = true;
					}
						
				}

				// Every value from 1 to 6 has a branch, so this block always returns a boss. Boss
				// 3 sets eggCounter to 1; the needEgg branch below sets it to 2.
				bossType = nextBoss;
				if (nextBoss == 1) {
					return BOSS1_ID;
				} else if (nextBoss == 2) {
					return BOSS2_ID;
				} else if (nextBoss == 3) {
					eggCounter = 1;
					return BOSS3_ID;
				} else if (nextBoss == 4) {
					return BOSS4_ID;
				} else if (nextBoss == 5) {
					return BOSS5_ID;
				} else if (nextBoss == 6) {
					return BOSS_GOBLIN_ID;
				}

			}
            
            // One-shot requests follow, each cleared as it is served. At most one is honored per
            // call, and the rest wait for later calls in this order: needbee, needRandomChest,
            // needTreasure, needCrystals, needEgg, needhp. A needhp set just above can therefore
            // be delayed behind an earlier flag.
            if(needbee)
            {
               
                needbee = false;
                return FOOD3_ID;                
            }

            if (needRandomChest)
            {
                needRandomChest = false;
                return CHEST1_ID;
            }

			if (needTreasure) {
				needTreasure = false;
				return CHEST2_ID;
			}

			if (needCrystals) {
				needCrystals = false;
				return CRYSTALS1_ID;
			}

			if (needEgg) {
                eggCounter = 2;
                needEgg = false;				
				return EGGS_ID;
			}

			// Random.Range(1, 5) gives 1 to 4, so one of the four types is always picked and
			// cardType never stays 0.
			if (needhp) {
				needhp = false;
                int type = UnityEngine.Random.Range(1,5);
                int cardType = 0;
                if (type == 1)
                    cardType = HP_POTION1_ID;
                else if (type == 2)
                    cardType = HP_POTION2_ID;
                else if (type == 3)
                    cardType = ARMOR1_ID;
                else if (type == 4)
                    cardType = ARMOR2_ID;

                return cardType;
			}

            // When enemies are short and no reload is under way, the enemy table is used directly.
            // The roll covers 1 to 11 and every value has a branch, so this block always returns.
            // It matches GetNextCardTypeArmg case for case.
            if (enemiesCount < minEnemiesCount && !isReloading)
            {
                int cardTypeD = UnityEngine.Random.Range(1, 12);
                if (cardTypeD == 1)
                {
                    return SKELETON1_ID;
                }
                else if (cardTypeD == 2)
                {
                    return SKELETON2_ID;
                }
                else if (cardTypeD == 3)
                {
                    return MONSTER_EYE_ID;
                }
                else if (cardTypeD == 9)
                {
                    return GOBLIN1_ID;
                }
                else if (cardTypeD == 4)
                {
                    if (currentLevel > 2)
                        return ICE_ENEMY_ID;
                    else
                        return SKELETON1_ID;
                }
                else if (cardTypeD == 5)
                {
                    if (currentLevel > 3)
                        return SHAMAN_ENEMY_ID;
                    else
                        return GOBLIN1_ID;
                }
                else if (cardTypeD == 6)
                {
                    if (currentLevel > 4)
                        return PUDGE_ENEMY_ID;
                    else
                        return MONSTER_EYE_ID;
                }
                else if (cardTypeD == 7)
                {
                    if (currentLevel > 2)
                    {
                        if (canNest)
                        {
                            canNest = false;
                            return BEE_NEST;
                        }
                        else
                            return MONSTER_EYE_ID;
                    }
                    else
                        return MONSTER_EYE_ID;
                }
                else if (cardTypeD == 8)
                {
                    if (currentLevel > 2)
                        return EGGS_ID;
                    else
                        return SKELETON2_ID;
                }
                else if (cardTypeD == 10)
                {
                    if (currentLevel > 5)
                        return IMP_ENEMY_ID;
                    else
                        return SKELETON1_ID;
                }
                else if (cardTypeD == 11)
                {
                    if (currentLevel > 7)
                    {
                        int sr = UnityEngine.Random.Range(0, 100);

                        if (sr < 20)
                            return CRYSTAL_ENEMY_ID;
                        else
                            return GOBLIN1_ID;
                    }
                    else
                        return GOBLIN1_ID;
                }
            }
            
            // Main roll: rand1 from 0 to 99 picks a band. Under 20 gives enemies, 20 to 49
            // healing, armor or coins, under 65 traps, under 80 spells, under 90 barrels and
            // supplies, and the rest rare drops. A band with an extra condition passes to the next
            // band when that condition fails. Example: rand1 55 with curTraps at 2 goes to the
            // spell band, and if a spell is alive it goes on to the barrel band. The loop repeats
            // only when the enemy band rolls 8, which has no branch here.
            while (true) {
				int rand1 = UnityEngine.Random.Range (0, 100);

				if (rand1 < 20) {
					int cardType = UnityEngine.Random.Range(1, 12);
                    if (cardType == 1)
                    {
                        return SKELETON1_ID;
                    }
                    else if (cardType == 2)
                    {
                        return SKELETON2_ID;
                    }
                    else if (cardType == 3)
                    {
                        return MONSTER_EYE_ID;
                    }
                    else if (cardType == 9)
                    {
                        return GOBLIN1_ID;
                    }
                    else if (cardType == 4)
                    {
                        if (currentLevel > 2)
                            return ICE_ENEMY_ID;
                        else
                            return SKELETON1_ID;
                    }
                    else if (cardType == 5)
                    {
                        if (currentLevel > 3)
                            return SHAMAN_ENEMY_ID;
                        else
                            return GOBLIN1_ID;
                    }
                    else if (cardType == 6)
                    {
                        if (currentLevel > 4)
                            return PUDGE_ENEMY_ID;
                        else
                            return MONSTER_EYE_ID;
                    }
                    else if (cardType == 7)
                    {
                        // Unlike the earlier tables, roll 7 here gives BEE_NEST above level 2
                        // without checking or clearing canNest. Roll 8 has no branch, so EGGS_ID
                        // never comes from this band.
                        if (currentLevel > 2)
                            return BEE_NEST;
                        else
                            return MONSTER_EYE_ID;
                    }
                    else if (cardType == 10)
                    {
                        if (currentLevel > 5)
                            return IMP_ENEMY_ID;
                        else
                            return SKELETON1_ID;
                    }
                    else if (cardType == 11)
                    {
                        if (currentLevel > 7)
                        {
                            int sr = UnityEngine.Random.Range(0, 100);

                            if (sr < 20)
                                return CRYSTAL_ENEMY_ID;
                            else
                                return GOBLIN1_ID;
                        }
                        else
                            return GOBLIN1_ID;
                    }
				}	else if (rand1 < 50) {
					// rand runs 1 to 3. Values 1 and 2 pick healing or armor only while curRegen
					// is under 3. Value 3, or any value once curRegen reaches 3, gives coins or a
					// barrel.
					int rand = UnityEngine.Random.Range (1, 4);
					if (rand == 1 && curRegen < 3) {

                        int cardType = UnityEngine.Random.Range(1, 5);
                        if (cardType == 1)
                        {
                            return HP_POTION1_ID;
                        }
                        else if (cardType == 2)
                        {
                            return HP_POTION2_ID;
                        }
                        else if (cardType == 3)
                        {
                            // For hero 3 the food slots turn into poison traps, so that hero gets
                            // potions or poison traps from this branch.
                            if (currentHero == 3)
                                return POISON_TRAP_ID;
                            else
                                return FOOD1_ID;
                        }
                        else if (cardType == 4)
                        {
                            if (currentHero == 3)
                                return POISON_TRAP_ID;
                            else
                                return FOOD2_ID;
                        }
					
					} else if (rand == 2 && curRegen < 3) {

                        int cardType = UnityEngine.Random.Range(1, 4);
                   
                        if (cardType == 1)
                        {
                            return ARMOR1_ID;
                        }
                        else if (cardType == 2)
                        {
                            return ARMOR2_ID;
                        }
                        else if (cardType == 3)
                        {
                            return FULL_ARMOR_ID;
                        }

					
					} else {
						// Values 0 to 49 give COINS_ID (50%), 50 to 69 COINS2_ID (20%), 70 to 89
						// COINS3_ID (20%) and 90 to 99 BARREL_ID (10%).
						int cardType = UnityEngine.Random.Range (0, 100);
						if (cardType < 50) {
							return COINS_ID;
						} else if (cardType < 70) {
							return COINS2_ID;
						} else if (cardType < 90) {
							return COINS3_ID;
						} else {
							return BARREL_ID;
						}
					}
				} else if (rand1 < 65 && curTraps < 2) {


					// This band is reached only while curTraps is under 2. rnd 1 gives TRAP1_ID.
					// rnd 2 gives POISON_TRAP_ID, except for hero 3, who gets FOOD1_ID or FOOD2_ID
					// instead.
					int rnd = UnityEngine.Random.Range (1,3);
					if (rnd == 1) {
						return TRAP1_ID;
					} else if(rnd == 2){
                        if (currentHero == 3)
                        {
                            int cardType = UnityEngine.Random.Range(1, 3);
                            if (cardType == 1)
                            {
                                return FOOD1_ID;
                            }
                            else
                                return FOOD2_ID;

                        }
                        return POISON_TRAP_ID;
					}
				
				} else if (rand1 < 80 && !isSpellAlive) {
					// isSpellAlive is set before returning, so this band is skipped while it stays
					// true.
					isSpellAlive = true;

					int rnd = UnityEngine.Random.Range (1,3);
					if (rnd == 1) {
						return FIRE_SPELL_ID;
					} else if(rnd == 2){
						return ENERGY_SPELL_ID;
					}

				} else if (rand1 < 90) {
					// Random.Range(1, 101) gives 1 to 100. Values 1 to 34 give a barrel, and 35 to
					// 49 give an experience potion if none is alive (otherwise a barrel). Values
					// 50 to 79 give armor while curRegen is under 3. Everything else, including 50
					// to 79 once curRegen reaches 3, drops to the coin split below.
					int cardType = UnityEngine.Random.Range (1, 101);
					if (cardType < 35) {
						return BARREL_ID;
					} else if (cardType < 50) {
                        if (!isExpAlive)
                        {
                            isExpAlive = true;
                            return POTION_EXP;
                        }
                        else
                            return BARREL_ID;
					} else if (cardType < 80 && curRegen < 3) {
                        int cardType1 = UnityEngine.Random.Range(1, 4);
                        if (cardType1 == 1)
                        {
                            return ARMOR1_ID;
                        }
                        else if (cardType1 == 2)
                        {
                            return ARMOR2_ID;
                        }
                        else
                        {
                            return FULL_ARMOR_ID;
                        }
                    }
                    // Coin split: 0 to 69 gives COINS_ID, 70 to 94 COINS2_ID and 95 to 99
                    // COINS3_ID.
                    int cardType2 = UnityEngine.Random.Range(0, 100);
                    if (cardType2 < 70)
                    {
                        return COINS_ID;
                    }
                    else if (cardType2 < 95)
                    {
                        return COINS2_ID;
                    }
                    else
                    {
                        return COINS3_ID;
                    }
				} else {
					// Only rand1 90 to 99 reaches here, because every lower value matches the
					// rand1 < 90 band. The lower half of this roll tries for a bomb, and the upper
					// half tries chests and crystals. topdropcd works as a cooldown: a top drop is
					// given only at 0 and resets it to 10, and this method never lowers it.
					int cardType = UnityEngine.Random.Range (0, 100);
					if (cardType < 50) {
						// A bomb needs no bomb alive and bombcountdown at 0. Giving one sets both,
						// so no further bomb comes from here until bombcountdown is back at 0.
						if (!isBombAlive && bombcountdown == 0) {
							//bomb
							isBombAlive = true;
                            bombcountdown = 20;
                            return BOMB_ID;
						} else {

                            if (topdropcd == 0)
                            {
                                topdropcd = 10;

                                bool artFound = false;
                                int cardType6 = COINS_ID;
                                // Below level 3 the top drop is a fixed split: 15% altar, 15%
                                // sword card, 30% book, 20% ring and 20% bracer. This sword card
                                // leaves canswordcard untouched.
                                if (currentLevel < 3)
                                {
                                    int cardType7 = UnityEngine.Random.Range(0, 100);
                                    if (cardType7 < 15)
                                        return ALTAR_ID;
                                    else if (cardType7 < 30)
                                        return SWORDCARD_ID;
                                    else if (cardType7 < 60)
                                        return BOOK_ID;
                                    else if (cardType7 < 80)
                                        return ARTEFACT_RING_ID;
                                    else
                                        return ARTEFACT_BRACER_ID;
									
                                }
                                else
                                {
                                    // Rolls 1 to 16 until the chosen artefact's condition holds.
                                    // Rings (3) and bracers (8) have no condition, so each try
                                    // succeeds with at least 2/16 chance and the loop ends.
                                    // cardType6 starts as COINS_ID but is always replaced before
                                    // the return. Other artefacts are skipped while their flag is
                                    // set or their counter has reached its limit. For example,
                                    // ARTEFACT_FIREPART_ID comes only while fireCount is under 4,
                                    // and the key, heart and ARTEFACT_LIFEST_ID also need a level
                                    // above 5.
                                    while (!artFound)
                                    {
                                        int cardType1 = UnityEngine.Random.Range(1, 17);
                                        if (cardType1 == 1)
                                        {
                                            if (!needKey && currentLevel > 5)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_KEY_ID;
                                            }
                                        }
                                        else if (cardType1 == 2)
                                        {
                                            if (!canRevive && canHeart && currentLevel > 5)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_HEART_ID;
                                            }
                                        }
                                        else if (cardType1 == 3)
                                        {
                                                artFound = true;
                                                cardType6 = ARTEFACT_RING_ID;
                                        }
                                        else if (cardType1 == 4)
                                        {
                                            if (!poisonProtection)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_POISON_ID;
                                            }
                                        }
                                        else if (cardType1 == 5)
                                        {
                                            if (!bonusGold)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_GOLD_ID;
                                            }
                                        }
                                        else if (cardType1 == 6)
                                        {
                                            if (!canLightning)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_LIGHT_ID;
                                            }
                                        }
                                        else if (cardType1 == 7)
                                        {
                                            if (!bonusSkillExp)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_SKILLS_ID;
                                            }
                                        }

                                        else if (cardType1 == 8)
                                        {
                                            artFound = true;
                                            cardType6 = ARTEFACT_BRACER_ID;
                                        }
                                        else if (cardType1 == 9)
                                        {
                                            if (!artExtBoost)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_EXP_ID;
                                            }
                                        }
                                        else if (cardType1 == 10)
                                        {
                                            if (fireCount < 4)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_FIREPART_ID;
                                            }
                                        }
                                        else if (cardType1 == 11)
                                        {
                                            if (!canArtMeteor)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_METEOR_ID;
                                            }
                                        }
                                        else if (cardType1 == 12)
                                        {
                                            if (crystalCount < 5)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_CRYSTAL_ID;
                                            }
                                        }
                                        else if (cardType1 == 13)
                                        {
                                            if (lifestCount < 3 && currentLevel > 5)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_LIFEST_ID;
                                            }
                                        }
                                        else if (cardType1 == 14)
                                        {
                                            if (!canArtBoss)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_BOSS_ID;
                                            }
                                        }
                                        else if (cardType1 == 15)
                                        {
                                            if (armorCount < 5)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_ARMOR_ID;
                                            }
                                        }

                                        else if (cardType1 == 16)
                                        {
                                            if (hppCount < 5)
                                            {
                                                artFound = true;
                                                cardType6 = ARTEFACT_HP_ID;
                                            }
                                        }

                                    }

                                    return cardType6;
                                }
                                
                            }
                            else
                            {
                                // While topdropcd is above 0, this half falls back to ALTAR_ID at
                                // 15% and BARREL_ID otherwise.
                                int cardType1 = UnityEngine.Random.Range(0, 100);
                                if (cardType1 < 15)
                                {
                                    return ALTAR_ID;
                                }
                                else
                                    return BARREL_ID;
                            }
						}
					} else {

                        if (topdropcd == 0)
                        {
                            topdropcd = 10;
                            // canRandomChest allows a single CHESTENEMY_ID. Once it is cleared,
                            // the top drop becomes CRYSTALS1_ID (50%), CRYSTALS2_ID (30%),
                            // ALTAR_ID (15%) or BOOK_ID (5%).
                            if (canRandomChest)
                            {
                                canRandomChest = false;
                                return CHESTENEMY_ID;
                            }
                            else
                            {
                                int rand = UnityEngine.Random.Range(0, 100);
                                if (rand < 50)
                                {
                                    return CRYSTALS1_ID;
                                }
                                else if (rand < 80)
                                {
                                    return CRYSTALS2_ID;
                                }
                                else if (rand < 95)
                                {
                                    return ALTAR_ID;
                                }
                                else
                                    return BOOK_ID;

                            }
                        }
                        else
                        {
                            int rand = UnityEngine.Random.Range(0, 100);
                            if (rand < 50)
                            {
                                return COINS3_ID;
                            }
                            else {
                                
                                // While topdropcd is above 0, half of these rolls give COINS3_ID.
                                // The other half give one SWORDCARD_ID while canswordcard allows
                                // it, setting swordcardcount to 25, and ALTAR_ID after that.
                                if (canswordcard)
                                {
                                    canswordcard = false;
                                    swordcardcount = 25;
                                    return SWORDCARD_ID;
                                }
                                else
                                    return ALTAR_ID;
                            }
                        }
					}
				} 
			
			}

		}


    /// <summary>
    /// Spawns a description panel from descInfoPrefab and passes it the type t to show. No
    /// reference to the panel is kept here.
    /// </summary>
    void ShowInfo(int t)
    {
        GameObject panel = Instantiate(descInfoPrefab);
        panel.GetComponent<DescInfo>().type = t;
    }
}
