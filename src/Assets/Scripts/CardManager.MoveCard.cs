/*
 * Resolves one player step on the card grid. The card in the chosen direction from the hero is
 * examined by type and then either handled where it stands or consumed so that the hero moves into
 * its cell. Barrels, enemy chests, mimics, bee nests, chests, bombs and lightning spells return
 * early and leave the hero in place, as does hero 2 attacking a boss while switchWolf is false.
 * Every other case kills the target, moves the hero object into its slot, queues the old slot in
 * clearList, and then applies the card's effect to the hero: gold, healing, armor, buffs,
 * artefacts or enemy damage. Only steps that complete a move reach the tail, which refreshes skill
 * fills, runs the per-turn behaviour of traps, shamans and imps, and ticks the boss, bomb, drop
 * and sword-card counters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public partial class CardManager : MonoBehaviour{
	/// <summary>
	/// _dirx and _diry are step offsets added to playerx/playery, and the target is
	/// cards[playerx+_dirx, playery+_diry]. Nothing here checks bounds, so the caller must pass a
	/// step that stays inside the grid. rnd is declared at method scope because the altar roll made
	/// before the move is read again in the effect section after it.
	/// </summary>
	private void MoveCard (int _dirx, int _diry) {
		int rnd = 0;
		// needNextMove starts true on every step. Each early-return branch that leaves the hero in
		// place sets it back to false, except the bomb branch, which returns with it still true.
		// Plain moves keep it true.
		needNextMove = true;

		// While isBlind is set, every step adds to curBlind when any of the three mission slots
		// holds 6, clamped to maxBlind. This runs before the target is looked at, so steps that
		// end in an early return are counted too.
		if(isBlind) {
			if(values.mission1 == 6 || values.mission2 == 6 || values.mission3 == 6) {
				values.curBlind ++;
				if(values.curBlind > values.maxBlind) { values.curBlind = values.maxBlind; }
			}
		}

		// The target's value and type are copied into locals because baseCard is later repointed
		// at the hero card, and every later effect still needs the consumed card's numbers.
		BaseCard baseCard = cards[playerx+_dirx, playery+_diry].GetComponent<BaseCard>();
		int curValue = baseCard.value;
		int curType = baseCard.type;

		// лечащий камень
		if(curType == BARREL_ID) {
			// A barrel is only broken. The score rises by 1, the card is killed with isOpening
			// raised, and the hero stays put with canMove and needNextMove off.
			AudioManager.instance.PlaySound("Click");
			cur_score = cur_score + 1;
			canMove = false;
			needNextMove = false;
			isOpening = true;
			baseCard.KillCard ();
			return;
		}

		// wolf attack
		if(currentHero == 2) {
			// Hero 2 stepping onto any boss while switchWolf is false, and with a lower value than
			// the boss, trades blows. The boss loses the hero's value and the hero is set to 0,
			// with no move. Example: hero 5 against boss 12 leaves the boss at 7 and the hero at
			// 0. With an equal or higher value the step falls through to the normal enemy branch.
			if(curType == BOSS1_ID || curType == BOSS2_ID || curType == BOSS3_ID || curType == BOSS4_ID || curType == BOSS5_ID || curType == BOSS_GOBLIN_ID) {
				if(!(cards[playerx, playery].GetComponent<BaseCard>() as Hero2Card).switchWolf && cards[playerx, playery].GetComponent<BaseCard>().value < baseCard.value) {
					baseCard.setHP(baseCard.value - cards[playerx, playery].GetComponent<BaseCard>().value, true, false);
					cards[playerx, playery].GetComponent<BaseCard>().setHP(0, true, false);
					canMove = false;
					needNextMove = false;
					return;
				}
			}
		}

		// An enemy chest is fought without moving. The score rises by 50 and the chest is killed.
		// baseCard is then repointed at the hero card, so the gold, block and damage code below
		// acts on the hero and not on the chest.
		if(curType == CHESTENEMY_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Hit");
			cur_score = cur_score + 50;
			canMove = false;
			needNextMove = false;
			isOpening = true;
			baseCard.KillCard ();
			baseCard = cards[playerx, playery].GetComponent<BaseCard>();

			// Hero 2's skill1 fill only advances while switchWolf is true and armageddonMode is
			// off. The cast to Hero2Card relies on the hero card being that type whenever
			// currentHero is 2.
			if(currentHero == 2 && !armageddonMode) {
				if((baseCard as Hero2Card).switchWolf) { skill1hero2.UpdateFill(); }
			}

			// Gold is the chest's value times coinMultiplier, multiplied by 1.6 and truncated when
			// bonusGold is set. Example: value 5 with multiplier 2 gives 10, or 16 with bonusGold.
			// This branch does not add the pSkill1 percentage.
			int goldvalue = curValue * coinMultiplier;
			if(bonusGold) { goldvalue = (int)(goldvalue*1.6); }

			// When any mission slot holds 10, the gold also counts into curCoinsCol, clamped at
			// maxCoinsCol.
			if(values.mission1 == 10 || values.mission2 == 10 || values.mission3 == 10) {
				values.curCoinsCol += goldvalue;
				if(values.curCoinsCol > values.maxCoinsCol) { values.curCoinsCol = values.maxCoinsCol; }
			}
			curCoins += goldvalue;
			// The lifetime a_coinsCollected tally saturates at 100000, and reaching it raises A3.
			// The stored value is held at the cap rather than growing past it.
			values.a_coinsCollected += goldvalue;
			if(values.a_coinsCollected >= 100000) {
				values.a_coinsCollected = 100000;
				if(!values.A3) { values.A3 = true; }
			}
			coinsText.setCoins (curCoins, coinMultiplier);

			// Hero 1 can block. A roll in 0–99 that is below l_blockChance, capped at 50, blocks
			// only if the hero has armor. Example: an l_blockChance of 70 is treated as 50, so
			// rolls 0–49 block. A block spawns the labels prefab, adds 2 armor when hero1CurBody
			// is 2, and increments a_block (capped at 100, which sets A10). Otherwise the hero
			// takes the chest's value.
			if(currentHero == 1) {
				int rndBlock = Random.Range(0,100);
				int block = l_blockChance;
				if(block > 50) { block = 50; }
				if(rndBlock < block && baseCard.armor > 0) {
					Instantiate(labels, cardPositions[baseCard.curx, baseCard.cury], Quaternion.identity);
					if(values.hero1CurBody == 2) { baseCard.setArmor(baseCard.armor+2); }
					values.a_block += 1;
					if(values.a_block >= 100) {
						values.a_block = 100;
						if(!values.A10) { values.A10 = true; }
					}
				} else {
					baseCard.setHP(baseCard.value-curValue, true, true);
				}
			} else {
				// Every other hero takes the full hit: setHP receives the hero's value minus the
				// chest's value, with both flags true, as in every damage path of this method.
				baseCard.setHP(baseCard.value-curValue, true, true);
			}
			// The hit effect goes on the target's cell, since the hero has not moved.
			Instantiate(hitEnemyFX).transform.position = cardPositions[playerx+_dirx, playery+_diry];
			return;
		}

		// сундуки
		if(curType == CHEST1_ID || curType == CHEST2_ID) {
			AudioManager.instance.PlaySound("Click");
			// An ordinary chest with no key held starts the lock minigame instead of opening. The
			// chest's coordinates are saved in curChestX/curChestY, isPaused is set and timeScale
			// becomes 0. Every card and the HUD pieces are hidden and cameraLock is shown.
			if(!(baseCard as ChestCard).isMimik && !needKey) {
				curChestX = baseCard.curx;
				curChestY = baseCard.cury;
				canMove = false;
				isPaused = true;
				needNextMove = false;
				Instantiate(lockGame);
				Time.timeScale = 0;
				// The hide loop walks the whole maxi by maxj grid and calls SetActive on every
				// slot without a null check, so every slot must hold a card object at this point.
				for(int i = 0; i < maxi; i++) {
					for(int j = 0; j < maxj; j++) {
						cards[i,j].SetActive(false);
					}
				}
				HideSkills();
				coinsText.gameObject.SetActive(false);
				expText.gameObject.SetActive(false);
				exitBtn.SetActive(false);
				bossObjects.SetActive(false);
				artefactUI.gameObject.SetActive(false);
				cameraLock.SetActive(true);
				return;
			}
			// With a key held, or for a chest flagged isMimik, the chest opens directly and one
			// key is spent. keysCount is clamped at 0. Reaching 0 clears needKey and artefact1, so
			// the five keys from the key artefact open five chests.
			keysCount--;
			if(keysCount <= 0) {
				keysCount = 0;
				needKey = false;
				values.artefact1 = false;
			}
			artefactUI.UpdateArtefacts();
			AudioManager.instance.PlaySound("Open");
			canMove = false;
			needNextMove = false;
			isOpening = true;
			baseCard.KillCard ();
			return;
		}

		// мимик
		if(curType == CHEST_MIMIK_ID || curType == BARREL_MIMIK_ID) {
			// Mimics fight like the enemy chest but score 5. The mimic is killed, baseCard
			// switches to the hero, gold is paid from the mimic's value, and the hero takes that
			// value as damage, all without moving.
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Hit");
			cur_score = cur_score + 5;
			canMove = false;
			needNextMove = false;
			isOpening = true;
			baseCard.KillCard ();
			baseCard = cards[playerx, playery].GetComponent<BaseCard>();

			if(currentHero == 2 && !armageddonMode) {
				if((baseCard as Hero2Card).switchWolf) { skill1hero2.UpdateFill(); }
			}

			int goldvalue = curValue * coinMultiplier;
			if(bonusGold) { goldvalue = (int)(goldvalue*1.6); }

			if(values.mission1 == 10 || values.mission2 == 10 || values.mission3 == 10) {
				values.curCoinsCol += goldvalue;
				if(values.curCoinsCol > values.maxCoinsCol) { values.curCoinsCol = values.maxCoinsCol; }
			}
			curCoins += goldvalue;
			values.a_coinsCollected += goldvalue;
			if(values.a_coinsCollected >= 100000) {
				values.a_coinsCollected = 100000;
				if(!values.A3) { values.A3 = true; }
			}
			coinsText.setCoins (curCoins, coinMultiplier);

			if(currentHero == 1) {
				int rndBlock = Random.Range(0,100);
				int block = l_blockChance;
				if(block > 50) { block = 50; }
				if(rndBlock < block && baseCard.armor > 0) {
					Instantiate(labels, cardPositions[baseCard.curx, baseCard.cury], Quaternion.identity);
					if(values.hero1CurBody == 2) { baseCard.setArmor(baseCard.armor+2); }
					values.a_block += 1;
					if(values.a_block >= 100) {
						values.a_block = 100;
						if(!values.A10) { values.A10 = true; }
					}
				} else {
					baseCard.setHP(baseCard.value-curValue, true, true);
				}
			} else if(currentHero == 5 && baseCard.armor <= 0) {
				// Hero 5 without armor is not brought to exactly zero by this hit: when the damage
				// equals current HP, the result becomes 1. Example: HP 4 against a mimic of 4
				// leaves 1, while HP 4 against 6 still passes −2.
				int dmg = baseCard.value - curValue;
				if(baseCard.value == curValue) {
					dmg = 1;
				}
				baseCard.setHP(dmg, true, true);
			} else {
				baseCard.setHP(baseCard.value-curValue, true, true);
			}

			// When hero 5's third skill is open, each mimic kill adds 1 to skill3hero5.bonushp and
			// refreshes its display.
			if(currentHero == 5 && skill3open) {
				skill3hero5.bonushp += 1;
				skill3hero5.UpdateBonus();
			}

			Instantiate(hitEnemyFX).transform.position = cardPositions[playerx+_dirx, playery+_diry];
			return;
		}

		// гнездо пчел
		if(curType == BEE_NEST) {
			// A bee nest is struck without moving. The hero is hit first unless hero 1 blocks.
			// Damage is 1, plus 1 for each currentLevel threshold passed: above 4, above 9 and
			// above 15. Example: level 12 takes 3 and level 16 takes 4.
			canMove = false;
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Hit");

			// player is the hero card. baseCard still refers to the nest throughout this branch,
			// so the value test below reads the nest's own value.
			BaseCard player = cards[playerx, playery].GetComponent<BaseCard>();

			if(currentHero == 1) {
				int rndBlock = Random.Range(0,100);
				int block = l_blockChance;
				if(block > 50) { block = 50; }
				if(rndBlock < block && player.armor > 0) {
					Instantiate(labels, cardPositions[playerx, playery], Quaternion.identity);
					if(values.hero1CurBody == 2) { player.setArmor(player.armor+2); }
					values.a_block += 1;
					if(values.a_block >= 100) {
						values.a_block = 100;
						if(!values.A10) { values.A10 = true; }
					}
				} else {
					int hpDamage = 1;
					if(currentLevel > 4) { hpDamage++; }
					if(currentLevel > 9) { hpDamage++; }
					if(currentLevel > 15) { hpDamage++; }
					ShowLabels(hpDamage, true, playerx, playery, player.armor > 0);
					player.setHP(player.value-hpDamage, true, true);
					// While a type-2 boss is alive, each BOSS2 card on the board regains
					// bossbouns2 whenever the hero takes unblocked nest damage. The scan reads
					// every slot without a null check.
					if(isBossAlive && bossType == 2) {
						for(int i = 0; i < maxi; i++) {
							for(int j = 0; j < maxj; j++) {
								BaseCard card = cards[i,j].GetComponent<BaseCard>();
								if(card.type == BOSS2_ID) {
									card.setHP(card.value+bossbouns2, false, false);
									ShowLabels(bossbouns2, false, card.curx, card.cury, false);
								}
							}
						}
					}
				}
			} else {
				int hpDamage = 1;
				if(currentLevel > 4) { hpDamage++; }
				if(currentLevel > 9) { hpDamage++; }
				if(currentLevel > 15) { hpDamage++; }
				ShowLabels(hpDamage, true, playerx, playery, player.armor > 0);
				player.setHP(player.value-hpDamage, true, true);
				if(isBossAlive && bossType == 2) {
					for(int i = 0; i < maxi; i++) {
						for(int j = 0; j < maxj; j++) {
							BaseCard card = cards[i,j].GetComponent<BaseCard>();
							if(card.type == BOSS2_ID) {
								card.setHP(card.value+bossbouns2, false, false);
								ShowLabels(bossbouns2, false, card.curx, card.cury, false);
							}
						}
					}
				}
			}

			Instantiate(hitEnemyFX).transform.position = cardPositions[playerx+_dirx, playery+_diry];

			// A nest at 1 or less is destroyed. curValue is that same small nest value, so the
			// payout is small. 20 experience is granted, isBee and isOpening are raised, and the
			// score rises by 1. A nest above 1 takes a hit instead.
			if(baseCard.value <= 1) {
				int goldvalue = curValue * coinMultiplier;
				if(bonusGold) { goldvalue = (int)(goldvalue*1.6); }
				// When pSkill1 is above 0, the values.bonusGold percentage of the gold is added,
				// truncated. Example: nest value 1, multiplier 4 and the gold artefact give 6, and
				// at 50 percent that becomes 9.
				if(values.pSkill1 > 0) { goldvalue += (int)(goldvalue*(values.bonusGold/100f)); }
				if(values.mission1 == 10 || values.mission2 == 10 || values.mission3 == 10) {
					values.curCoinsCol += goldvalue;
					if(values.curCoinsCol > values.maxCoinsCol) { values.curCoinsCol = values.maxCoinsCol; }
				}
				curCoins += goldvalue;
				values.a_coinsCollected += goldvalue;
				if(values.a_coinsCollected >= 100000) {
					values.a_coinsCollected = 100000;
					if(!values.A3) { values.A3 = true; }
				}
				coinsText.setCoins (curCoins, coinMultiplier);

				ReceiveExp(20);
				if(currentHero == 5 && skill3open) { skill3hero5.bonushp += 1; skill3hero5.UpdateBonus(); }
				canMove = false;
				needNextMove = false;
				isOpening = true;
				isBee = true;
				baseCard.KillCard ();
				if(currentHero == 2 && !armageddonMode) {
					if((cards[playerx, playery].GetComponent<BaseCard>() as Hero2Card).switchWolf) { skill1hero2.UpdateFill(); }
				}
				cur_score = cur_score+1;
			} else {
				// The nest survives this hit through HitNest with isNestHit raised. The hero stays
				// put and nothing is paid.
				needNextMove = false;
				isNestHit = true;
				(baseCard as BeeNestCard).HitNest();
			}

			return;
		}

		// бомба
		if(curType == BOMB_ID) {
			// A bomb scores 5, counts toward curBomb for mission slot 18 (clamped to maxBomb) and
			// calls ClearDesk. It returns without changing canMove or needNextMove and without
			// moving the hero.
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Explosion");
			cur_score +=  5;

			if(values.mission1 == 18 || values.mission2 == 18 || values.mission3 == 18) {
				values.curBomb++;
				if(values.curBomb > values.maxBomb) { values.curBomb = values.maxBomb; }
			}

			ClearDesk();
			return;
		}

		// спелл: огненный шар
		if(curType == FIRE_SPELL_ID) {
			// The fire spell passes the spell's cell, the cell on the hero's far side
			// (playerx−_dirx, playery−_diry) and the spell's value to CreateFireBalls. It does not
			// return, so the hero then moves onto the spell's cell, and no later type branch
			// matches it.
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Fire");
			cur_score +=  1;
			canMove = false;

			CreateFireBalls(baseCard.curx, baseCard.cury, playerx-_dirx, playery-_diry, curValue);

			baseCard.KillCard ();
		// спелл: молния
		} else if(curType == ENERGY_SPELL_ID) {
			// Lightning is cast from the spell's cell toward the hero's current cell with the
			// spell's value, and the hero stays in place.
			AudioManager.instance.PlaySound("Click");
			cur_score +=  1;
			canMove = false;

			CreateLightning(baseCard.curx, baseCard.cury, playerx, playery, curValue);

			needNextMove = false;
			baseCard.KillCard ();
			return;
		} else if(curType == ALTAR_ID) {
			// алтарь
			rnd = Random.Range(0,100);
			// The altar roll happens here, before the move, and is kept in rnd so the effect
			// section after the move uses the same outcome. Rolls 0–64 (65 in 100) set statType 1
			// and rolls 65–99 set statType 2 on the altar card before it is killed.
			if(rnd < 65) {
				(baseCard as AltarCard).statType = 1;
			} else {
				(baseCard as AltarCard).statType = 2;
			}
			canMove = false;
			// уменьшаем кол-во боссов
			if(!isBossAlive) {
				// An altar taken while no boss is alive brings nextBossCount one step closer to
				// zero, floored at 0, and refreshes bossTextUI.
				nextBossCount -= 1;
				if(nextBossCount <= 0) { nextBossCount = 0; }
				bossTextUI.text = nextBossCount.ToString();
			}
			baseCard.KillCard ();
		} else {
			// Every other type, including pickups, artefacts, food and all regular enemies and
			// bosses, is killed here. A fight with an enemy therefore ends with the enemy gone and
			// the hero on its cell. These moves also count down nextBossCount while no boss is
			// alive.
			canMove = false;
			// уменьшаем кол-во боссов
			if(!isBossAlive) {
				nextBossCount -= 1;
				if(nextBossCount <= 0) { nextBossCount = 0; }
				bossTextUI.text = nextBossCount.ToString();
			}
			baseCard.KillCard ();
		}

		// The hero advances. Its GameObject is copied into the target slot, so at this point the
		// old slot and the new slot reference the same hero object. The old coordinates are queued
		// in clearList.
		playerx = playerx + _dirx;
		playery = playery + _diry;
		cards[playerx, playery] = cards[playerx - _dirx, playery - _diry];
		// From here on baseCard is the hero card and curValue is still the consumed card's value.
		// playerx−_dirx / playery−_diry now names the hero's previous cell, where several effects
		// below place their labels and FX.
		baseCard = cards[playerx, playery].GetComponent<BaseCard>();
		baseCard.curx = playerx;
		baseCard.cury = playery;
		clearList.Add(new Vector2((playerx - _dirx),(playery - _diry)));
		// clearCountdown is set to 0.8 only when no clear is pending. A quick second move
		// therefore adds to clearList without restarting the timer.
		if(!needClearSlot) {
			needClearSlot = true;
			clearCountdown = 0.8f;
		}
		baseCard.needMove = true;

		// монеты
		if(curType == COINS_ID || curType == COINS2_ID || curType == COINS3_ID){
			// Coin pickups use the same gold formula as the enemy chest, without the pSkill1
			// percentage, and feed mission slot 10 and the A3 tally.
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Coins");
			int goldvalue = curValue * coinMultiplier;
			if(bonusGold) { goldvalue = (int)(goldvalue*1.6); }
			if(values.mission1 == 10 || values.mission2 == 10 || values.mission3 == 10) {
				values.curCoinsCol += goldvalue;
				if(values.curCoinsCol > values.maxCoinsCol) { values.curCoinsCol = values.maxCoinsCol; }
			}
			curCoins += goldvalue;
			values.a_coinsCollected += goldvalue;
			if(values.a_coinsCollected >= 100000) {
				values.a_coinsCollected = 100000;
				if(!values.A3) { values.A3 = true; }
			}
			coinsText.setCoins (curCoins, coinMultiplier);
		} else if(curType == ALTAR_ID) {
			// The effect follows the pre-move roll. An rnd below 65 picks one of five gains (rnd1
			// 0–4); otherwise it picks one of two losses (rnd1 0–1).
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			// алтарь
			if(rnd < 65) {
				int rnd1 = Random.Range(0,5);
				// X
				if(rnd1 == 0) {
					// Adds 3 HP. Hero 2 gets it only while switchWolf is true; otherwise the altar
					// does nothing to hero 2.
					if(currentHero == 2) {
						if((baseCard as Hero2Card).switchWolf) {
							baseCard.setHP(baseCard.value+3, false, false);
							Instantiate(hpCircleFX).transform.position = cardPositions[playerx-_dirx, playery-_diry];
							ShowLabelsInst(3, false, playerx-_dirx, playery-_diry, false);
						}
					} else {
						baseCard.setHP(baseCard.value+3, false, false);
						Instantiate(hpCircleFX).transform.position = cardPositions[playerx-_dirx, playery-_diry];
						ShowLabelsInst(3, false, playerx-_dirx, playery-_diry, false);
					}
				// A
				} else if(rnd1 == 1) {
					// Adds 3 armor. Hero 4 gets HP instead, equal to the altar's value times
					// l_hpToArmor, truncated and at least 1. Example: value 3 with l_hpToArmor 0.5
					// gives 1. The label call still passes 3 with its last flag true.
					if(currentHero == 2) {
						if((baseCard as Hero2Card).switchWolf) {
							baseCard.setArmor(baseCard.armor+3);
							Instantiate(armorFX).transform.position = cardPositions[playerx-_dirx, playery-_diry];
							ShowLabelsInst(3, false, playerx-_dirx, playery-_diry, true);
						}
					} else {
						if(currentHero != 4) {
							baseCard.setArmor(baseCard.armor+3);
						} else {
							int addHP = (int)(curValue*l_hpToArmor);
							if(addHP < 1) { addHP = 1; }
							baseCard.setHP(baseCard.value+addHP, false, false);
						}
						ShowLabelsInst(3, false, playerx-_dirx, playery-_diry, true);
						Instantiate(armorFX).transform.position = cardPositions[playerx-_dirx, playery-_diry];
					}
				// SPECIAL 1
				} else if(rnd1 == 2) {
					// Adds 1 max HP (capped at 50) and 1 current HP. AddBonusEnemyHP is called
					// alongside, as in the sword card and ring branches, and setHP then re-applies
					// the new value.
					baseCard.maxHP ++;
					if(baseCard.maxHP > 50) { baseCard.maxHP = 50; }
					baseCard.value ++;
					AddBonusEnemyHP();
					ShowBigLabel(1, false, false, playerx-_dirx, playery-_diry);
					baseCard.setHP(baseCard.value, false, false);
				// SPECIAL 2
				} else if(rnd1 == 3) {
					// Adds 1 max armor (capped at 50) and 1 armor. Hero 4 receives 1 max HP and 1
					// HP instead.
					if(currentHero != 4) {
						baseCard.maxArmor ++;
						if(baseCard.maxArmor > 50) { baseCard.maxArmor = 50; }
						baseCard.armor ++;
						baseCard.setArmor(baseCard.armor);
						ShowBigLabel(1, false, true, playerx-_dirx, playery-_diry);
					} else {
						baseCard.maxHP ++;
						if(baseCard.maxHP > 50) { baseCard.maxHP = 50; }
						baseCard.value ++;
						baseCard.setHP(baseCard.value, false, false);
						ShowBigLabel(1, false, false, playerx-_dirx, playery-_diry);
					}
				// SPECIAL 3
				} else if(rnd1 == 4) {
					// Starts the food heal over time through the hero card's ActivateFoodBuff,
					// healCount and needHeal. Hero 2 gets it only while switchWolf is true and
					// uses foodBuffDuration turns; the others use 3.
					if(currentHero == 2) {
						if((baseCard as Hero2Card).switchWolf) {
							(baseCard as Hero2Card).ActivateFoodBuff();
							healCount = foodBuffDuration;
							needHeal = true;
							Instantiate(hpCircleFX).transform.position = cardPositions[playerx-_dirx, playery-_diry];
						}
					} else {
						if(currentHero == 1) {
							(baseCard as Hero1Card).ActivateFoodBuff();
						} else if(currentHero == 3) {
							(baseCard as Hero3Card).ActivateFoodBuff();
						} else if(currentHero == 4) {
							(baseCard as Hero4Card).ActivateFoodBuff();
						} else if(currentHero == 5) {
							(baseCard as ValkyrieCard).ActivateFoodBuff();
						}
						healCount = 3;
						needHeal = true;
						Instantiate(hpCircleFX).transform.position = cardPositions[playerx-_dirx, playery-_diry];
					}
				}
			} else {
				// On the loss side, rnd1 0 costs 1 HP and rnd1 1 poisons the hero.
				int rnd1 = Random.Range(0,2);
				// X
				if(rnd1 == 0) {
					// The loss goes through the damage path with both flags true. Without armor
					// the result is floored at 1, so a hero at 1 HP stays at 1. With armor, value
					// minus 1 is passed unchanged.
					int curBonus = baseCard.value - 1;
					if(baseCard.armor > 0) {
						ShowLabels(1, true, playerx-_dirx, playery-_diry, true);
					} else {
						ShowLabels(1, true, playerx-_dirx, playery-_diry, false);
						if(curBonus < 1) { curBonus = 1; }
					}
					baseCard.setHP(curBonus, true, true);
				// A
				} else if(rnd1 == 1) {
					// Poison sets poisonCount 3 and poisonDamage 1. Hero 3 instead gets
					// poisonDamage equal to the altar's value, and the local curValue is zeroed.
					if(currentHero == 1) {
						(baseCard as Hero1Card).ActivatePoisonBuff();
					} else if(currentHero == 2) {
						(baseCard as Hero2Card).ActivatePoisonBuff();
					} else if(currentHero == 3) {
						(baseCard as Hero3Card).ActivatePoisonBuff();
					} else if(currentHero == 4) {
						(baseCard as Hero4Card).ActivatePoisonBuff();
					} else if(currentHero == 5) {
						(baseCard as ValkyrieCard).ActivatePoisonBuff();
					}
					poisonCount = 3;
					needPoison = true;
					poisonDamage = 1;
					if(currentHero == 3) { poisonDamage = curValue; }
					if(currentHero == 3) { curValue = 0; }
				}
			}
		// кристаллы
		} else if(curType == CRYSTALS1_ID || curType == CRYSTALS2_ID || curType == CRYSTALS3_ID){
			// Crystals add their value to curCrystals, to curCrystalsCol for mission slot 11
			// (clamped), and to a_cryCollected, which saturates at 1000 and sets A4.
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Coins");
			curCrystals = curCrystals + curValue;
			if(values.mission1 == 11 || values.mission2 == 11 || values.mission3 == 11) {
				values.curCrystalsCol += curValue;
				if(values.curCrystalsCol > values.maxCrystalsCol) { values.curCrystalsCol = values.maxCrystalsCol; }
			}
			values.a_cryCollected += curValue;
			if(values.a_cryCollected >= 1000) {
				values.a_cryCollected = 1000;
				if(!values.A4) { values.A4 = true; }
			}
			coinsText.ShowCrystals ();
		// хил
		} else if(curType == HP_POTION1_ID || curType == HP_POTION2_ID) {
			// Potions heal by their value, and hero 2 is healed only while switchWolf is true.
			// curHPregen for mission slot 17 and the a_hpRegen tally (cap 5000, sets A9) count the
			// full value either way.
			AudioManager.instance.PlaySound("Potion");
			AudioManager.instance.PlaySound("Click");
			cur_score = cur_score + 2;
			if(currentHero == 2) {
				if((baseCard as Hero2Card).switchWolf) {
					baseCard.setHP(baseCard.value+curValue, false, false);
					Instantiate(hpCircleFX).transform.position = cardPositions[playerx, playery];
				}
			} else {
				baseCard.setHP(baseCard.value+curValue, false, false);
				Instantiate(hpCircleFX).transform.position = cardPositions[playerx, playery];
			}
			if(values.mission1 == 17 || values.mission2 == 17 || values.mission3 == 17) {
				values.curHPregen += curValue;
				if(values.curHPregen > values.maxHPregen) { values.curHPregen = values.maxHPregen; }
			}
			values.a_hpRegen += curValue;
			if(values.a_hpRegen >= 5000) {
				values.a_hpRegen = 5000;
				if(!values.A9) { values.A9 = true; }
			}
		// зелье опыта
		} else if(curType == POTION_EXP) {
			// The experience potion scores 5, counts toward curExpUsed for mission slot 19, and
			// grants 40 experience through ReceiveExp.
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Potion");
			cur_score = cur_score + 5;

			if(values.mission1 == 19 || values.mission2 == 19 || values.mission3 == 19) {
				values.curExpUsed++;
				if(values.curExpUsed > values.maxExpUsed) { values.curExpUsed = values.maxExpUsed; }
			}

			ReceiveExp(40);
		// броня
		} else if(curType == ARMOR1_ID || curType == ARMOR2_ID || curType == FULL_ARMOR_ID) {
			// Armor cards add their value as armor. FULL_ARMOR rolls Random.Range(1, maxArmor)
			// with an exclusive upper bound, so maxArmor 6 adds 1–5. Hero 1 gets one extra point
			// from ordinary armor cards. Hero 4 converts armor to HP through l_hpToArmor, with a
			// floor of 1 for ordinary cards but none for the full roll.
			AudioManager.instance.PlaySound("Armor");
			AudioManager.instance.PlaySound("Click");
			cur_score = cur_score + 2;
			if(currentHero == 2) {
				if((baseCard as Hero2Card).switchWolf) {
					if(curType == FULL_ARMOR_ID) { baseCard.setArmor(baseCard.armor+Random.Range(1,baseCard.maxArmor)); }
					else { baseCard.setArmor(baseCard.armor+curValue); }
					Instantiate(armorFX).transform.position = cardPositions[playerx, playery];
				}
			} else {
				if(curType == FULL_ARMOR_ID) { 
					if(currentHero != 4) {
						baseCard.setArmor(baseCard.armor+Random.Range(1,baseCard.maxArmor)); 
					} else {
						int bonushp = (int)(Random.Range(1,baseCard.maxHP)*l_hpToArmor);
						baseCard.setHP(baseCard.value+bonushp, false, false);
					} 
				} else {
					if(currentHero == 1) { 
						baseCard.setArmor(baseCard.armor+curValue+1);
					} else if(currentHero != 4) { 
						baseCard.setArmor(baseCard.armor+curValue); 
					} else {
						int bonushp = (int)(curValue*l_hpToArmor);
						if(bonushp < 1) { bonushp = 1; }
						baseCard.setHP(baseCard.value+bonushp, false, false);
					}
				}
				Instantiate(armorFX).transform.position = cardPositions[playerx, playery];
			}
		// SKILL BOOK
		} else if(curType == BOOK_ID) {
			// A skill book scores 50 and opens the level-up UI right away.
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			ShowlvlupUI();
		// ARTEFACT HEART
		} else if(curType == ARTEFACT_HEART_ID) {
			// Every artefact branch follows one pattern. It adds 50 score, sets its
			// values.artefactN flag and its in-run effect, refreshes artefactUI, adds to
			// curArtFind for mission slot 14 (clamped), and sets its a_artN flag. A8 is raised
			// once all sixteen a_art flags are true. The heart enables canRevive and clears
			// canHeart.
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			canRevive = true;
			canHeart = false;
			values.artefact2 = true;
			artefactUI.UpdateArtefacts();

			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art2 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT KEY
		} else if(curType == ARTEFACT_KEY_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			// The key artefact grants 5 keys and sets needKey. The chest branch above then opens
			// chests directly instead of starting the lock minigame.
			needKey = true;
			values.artefact1 = true;
			keysCount = 5;
			artefactUI.UpdateArtefacts();

			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art1 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT EXP
		} else if(curType == ARTEFACT_EXP_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			// The experience artefact adds 50 to globalExpBonus on each pickup, so repeat pickups
			// stack.
			artExtBoost = true;
			globalExpBonus += 50;
			values.artefact9 = true;
			artefactUI.UpdateArtefacts();

			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art9 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT BOSS
		} else if(curType == ARTEFACT_BOSS_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			// canArtBoss enables the board-wide strike in the enemy branch each time the hero
			// takes a boss's cell.
			canArtBoss = true;
			values.artefact14 = true;
			artefactUI.UpdateArtefacts();

			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art14 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT FIRE
		} else if(curType == ARTEFACT_FIREPART_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			// The fire, crystal, life-steal, armor and HP artefacts each raise a counter per
			// pickup (fireCount, crystalCount, lifestCount, armorCount, hppCount), so duplicates
			// add up instead of only setting a flag.
			canArtFire = true;
			fireCount++;
			values.artefact10 = true;
			artefactUI.UpdateArtefacts();

			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art10 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT CRYSTAL
		} else if(curType == ARTEFACT_CRYSTAL_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			crystalCount++;
			values.artefact12 = true;
			artefactUI.UpdateArtefacts();

			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art12 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT LIFE STEAL
		} else if(curType == ARTEFACT_LIFEST_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			lifestCount++;
			values.artefact13 = true;
			artefactUI.UpdateArtefacts();

			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art13 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT ARMOR
		} else if(curType == ARTEFACT_ARMOR_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			armorCount++;
			values.artefact15 = true;
			artefactUI.UpdateArtefacts();

			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art15 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT HP
		} else if(curType == ARTEFACT_HP_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			hppCount++;
			values.artefact16 = true;
			artefactUI.UpdateArtefacts();

			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art16 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// SWORD CARD
		} else if(curType == SWORDCARD_ID) {
			// The sword card compares the hero's HP with the card's value. At least equal gives 1
			// max HP (capped at 50) and 1 HP, and hero 4 gets a second max-HP point. Lower HP
			// costs 1 HP, floored at 1. Example: HP 6 against a card of 8 leaves HP 5.
			AudioManager.instance.PlaySound("Click");
			cur_score = cur_score + 50;

			if(baseCard.value >= curValue) {
				AudioManager.instance.PlaySound("Magic");
				baseCard.maxHP ++;
				if(baseCard.maxHP > 50) { baseCard.maxHP = 50; }
				baseCard.value ++;
				AddBonusEnemyHP();
				if(currentHero == 4) {
					baseCard.maxHP ++;
					if(baseCard.maxHP > 50) { baseCard.maxHP = 50; }
					ShowBigLabel(2, false, false, playerx-_dirx, playery-_diry);
				} else {
					ShowBigLabel(1, false, false, playerx-_dirx, playery-_diry);
				}
				baseCard.setHP(baseCard.value, false, false);
			} else {
				// When the loss is floored at 1, no minus label is shown. The label sits at the
				// hero's previous cell, computed from curx−_dirx.
				int newvalue = baseCard.value-1;
				if(newvalue < 1) { newvalue = 1; }
				else { ShowLabelsInst(1, true, baseCard.curx-_dirx, baseCard.cury-_diry, false); }
				baseCard.setHP(newvalue, false, false);
				AudioManager.instance.PlaySound("Locked");
			}
		// ARTEFACT RING
		} else if(curType == ARTEFACT_RING_ID) {
			// Besides ringCount, the ring grants the same 1 max HP and 1 HP as the sword card's
			// success case, with two max-HP points for hero 4.
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			values.artefact3 = true;
			ringCount++;
			artefactUI.UpdateArtefacts();

			baseCard.maxHP ++;
			if(baseCard.maxHP > 50) { baseCard.maxHP = 50; }
			baseCard.value ++;
			AddBonusEnemyHP();
			if(currentHero == 4) {
				baseCard.maxHP ++;
				if(baseCard.maxHP > 50) { baseCard.maxHP = 50; }
				ShowBigLabel(2, false, false, playerx-_dirx, playery-_diry);
			} else {
				ShowBigLabel(1, false, false, playerx-_dirx, playery-_diry);
			}
			baseCard.setHP(baseCard.value, false, false);
			
			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art3 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT BRACER
		} else if(curType == ARTEFACT_BRACER_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			values.artefact8 = true;
			bracerCount++;
			artefactUI.UpdateArtefacts();

			// The bracer mirrors altar option rnd1 3: 1 max armor and 1 armor, or 1 max HP and 1
			// HP for hero 4.
			if(currentHero != 4) {
				baseCard.maxArmor ++;
				if(baseCard.maxArmor > 50) { baseCard.maxArmor = 50; }
				baseCard.armor ++;
				baseCard.setArmor(baseCard.armor);
				ShowBigLabel(1, false, true, playerx-_dirx, playery-_diry);
			} else {
				baseCard.maxHP ++;
				if(baseCard.maxHP > 50) { baseCard.maxHP = 50; }
				baseCard.value ++;
				baseCard.setHP(baseCard.value, false, false);
				ShowBigLabel(1, false, false, playerx-_dirx, playery-_diry);
			}
			
			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art8 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT POISON
		} else if(curType == ARTEFACT_POISON_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			values.artefact4 = true;
			// poisonProtection, bonusGold, canLightning, canArtMeteor and bonusSkillExp are plain
			// switches. Repeat pickups only set them again, while still adding to the mission
			// count.
			poisonProtection = true;
			artefactUI.UpdateArtefacts();
			
			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art4 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT GOLD
		} else if(curType == ARTEFACT_GOLD_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			values.artefact5 = true;
			// Setting bonusGold here turns on the 1.6 gold factor used by every gold calculation
			// in this method.
			bonusGold = true;
			artefactUI.UpdateArtefacts();
			
			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art5 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT LIGHTNING
		} else if(curType == ARTEFACT_LIGHT_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			values.artefact6 = true;
			canLightning = true;
			artefactUI.UpdateArtefacts();
			
			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art6 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT METEOR
		} else if(curType == ARTEFACT_METEOR_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			values.artefact11 = true;
			canArtMeteor = true;
			artefactUI.UpdateArtefacts();
			
			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art11 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ARTEFACT SKILLS
		} else if(curType == ARTEFACT_SKILLS_ID) {
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Magic");
			cur_score = cur_score + 50;
			values.artefact7 = true;
			bonusSkillExp = true;
			artefactUI.UpdateArtefacts();
			
			if(values.mission1 == 14 || values.mission2 == 14 || values.mission3 == 14) {
				values.curArtFind += 1;
				if(values.curArtFind > values.maxArtFind) { values.curArtFind = values.maxArtFind; }
			}

			values.a_art7 = true;
			if(values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16) {
				if(!values.A8) { values.A8 = true; }
			}
		// ЕДА
		} else if(curType == FOOD1_ID || curType == FOOD2_ID || curType == FOOD3_ID) {
			// FOOD2 calls CheckFood2 and adds 6 to a_hpRegen; other foods call CheckFood1 and add
			// 3. Both calls get the hero's previous cell, and the tally is capped at 5000, which
			// sets A9.
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Eating");
			cur_score = cur_score + 2;
			if(curType == FOOD2_ID) { 
				CheckFood2(playerx-_dirx, playery-_diry);
				values.a_hpRegen += 6;
				if(values.a_hpRegen >= 5000) {
					values.a_hpRegen = 5000;
					if(!values.A9) { values.A9 = true; }
				}
			} else {
				CheckFood1(playerx-_dirx, playery-_diry);
				values.a_hpRegen += 3;
				if(values.a_hpRegen >= 5000) {
					values.a_hpRegen = 5000;
					if(!values.A9) { values.A9 = true; }
				}
			}
			// The heal over time mirrors the altar option. For hero 2, extraFood becomes true for
			// FOOD2 or FOOD3 and is never cleared here. For the other heroes it is assigned true
			// only for FOOD2 and false otherwise.
			if(currentHero == 2) {
				if((baseCard as Hero2Card).switchWolf) {
					(baseCard as Hero2Card).ActivateFoodBuff();
					healCount = foodBuffDuration;
					needHeal = true;
					if(curType == FOOD2_ID || curType == FOOD3_ID) { extraFood = true; }
					Instantiate(hpCircleFX).transform.position = cardPositions[playerx, playery];
				}
			} else {
				if(currentHero == 1) {
					(baseCard as Hero1Card).ActivateFoodBuff();
				} else if(currentHero == 3) {
					(baseCard as Hero3Card).ActivateFoodBuff();
				} else if(currentHero == 4) {
					(baseCard as Hero4Card).ActivateFoodBuff();
				} else if(currentHero == 5) {
					(baseCard as ValkyrieCard).ActivateFoodBuff();
				}
				healCount = 3;
				needHeal = true;
				extraFood = (curType == FOOD2_ID);
				Instantiate(hpCircleFX).transform.position = cardPositions[playerx, playery];
			}
		// ВРАГИ
		} else if(curType == SKELETON1_ID || curType == SKELETON2_ID || curType == MONSTER_EYE_ID || curType == SPIDER_ID || curType == BOSS1_ID || curType == BOSS2_ID || curType == TRAP1_ID || curType == ICE_ENEMY_ID || curType == SHAMAN_ENEMY_ID || curType == PUDGE_ENEMY_ID || curType == EGGS_ID || curType == BOSS3_ID || curType == BOSS4_ID || curType == POISON_TRAP_ID || curType == SHEEP_ID || curType == GOBLIN1_ID || curType == CHESTENEMY_ID || curType == BOSS5_ID || curType == IMP_ENEMY_ID || curType == BOSS_GOBLIN_ID || curType == CRYSTAL_ENEMY_ID) {
			// LS
			if(currentHero == 1) { (baseCard as Hero1Card).needls = true; }
			else if(currentHero == 2) { (baseCard as Hero2Card).needls = true; }
			else if(currentHero == 3) { (baseCard as Hero3Card).needls = true; }
			else if(currentHero == 4) { (baseCard as Hero4Card).needls = true; }
			else if(currentHero == 5) { (baseCard as ValkyrieCard).needls = true; }
			// needls has just been raised on the hero card for every hero. Hero 5's spear also
			// strikes the cell beyond the taken enemy, in the direction of travel, when that card
			// is an enemy type. bonusAtk is 0.35, or 0.45 with hero5CurSpear 2.
			if(currentHero == 5){
				float bonusAtk = 0.35f;
				if(values.hero5CurSpear == 2) { bonusAtk+=0.1f; }
				// вверх
				if(playerx-_dirx == baseCard.curx) {
					//вниз
					if(playery-_diry > baseCard.cury) {
						// A vertical step (the previous x equals the hero's x) toward lower y
						// checks cury−1. Example: moving from (2,3) to (2,2) hits the card at
						// (2,1).
						if(baseCard.cury > 0) {
							BaseCard card = cards[baseCard.curx, baseCard.cury-1].GetComponent<BaseCard>();
							int type = card.type;
							if(type == SKELETON1_ID || type == SKELETON2_ID || type == MONSTER_EYE_ID || type == SPIDER_ID || type == BOSS1_ID || type == BOSS2_ID || type == TRAP1_ID || type == ICE_ENEMY_ID || type == SHAMAN_ENEMY_ID || type == PUDGE_ENEMY_ID || type == EGGS_ID || type == BOSS3_ID || type == BOSS4_ID || type == POISON_TRAP_ID || type == SHEEP_ID || type == GOBLIN1_ID || type == CHESTENEMY_ID || type == BOSS5_ID || type == IMP_ENEMY_ID || type == BOSS_GOBLIN_ID || type == CRYSTAL_ENEMY_ID) {
								Instantiate(hitEnemyFX).transform.position = cardPositions[baseCard.curx, baseCard.cury-1];
								// The spear cut removes bonusAtk of the victim's value, truncated,
								// but always at least 1, and it never leaves less than 1. Example:
								// 10 at 0.35 becomes 7; 2 becomes 1 because the cut truncates to
								// 0; 1 stays 1.
								int newvalue = card.value - (int)(card.value*bonusAtk);
								if(newvalue == card.value) { newvalue = card.value - 1; }
								if(newvalue <= 0) { newvalue = 1; }
								card.setHP(newvalue, false, false);
							}
						}
					} else if(playery-_diry < baseCard.cury && baseCard.cury < maxi-1) {
						// A vertical step toward higher y checks cury+1 in the same way.
						BaseCard card = cards[baseCard.curx, baseCard.cury+1].GetComponent<BaseCard>();
						int type = card.type;
						if(type == SKELETON1_ID || type == SKELETON2_ID || type == MONSTER_EYE_ID || type == SPIDER_ID || type == BOSS1_ID || type == BOSS2_ID || type == TRAP1_ID || type == ICE_ENEMY_ID || type == SHAMAN_ENEMY_ID || type == PUDGE_ENEMY_ID || type == EGGS_ID || type == BOSS3_ID || type == BOSS4_ID || type == POISON_TRAP_ID || type == SHEEP_ID || type == GOBLIN1_ID || type == CHESTENEMY_ID || type == BOSS5_ID || type == IMP_ENEMY_ID || type == BOSS_GOBLIN_ID || type == CRYSTAL_ENEMY_ID) {
							Instantiate(hitEnemyFX).transform.position = cardPositions[baseCard.curx, baseCard.cury+1];
							int newvalue = card.value - (int)(card.value*bonusAtk);
							if(newvalue == card.value) { newvalue = card.value - 1; }
							if(newvalue <= 0) { newvalue = 1; }
							card.setHP(newvalue, false, false);
						}
					}
				// в лево
				} else if(playery-_diry == baseCard.cury) {
					//в право
					if(playerx-_dirx > baseCard.curx) {
						// Horizontal steps work the same along x: moving toward lower x hits
						// curx−1, and moving toward higher x hits curx+1.
						if(baseCard.curx > 0) {
							BaseCard card = cards[baseCard.curx-1, baseCard.cury].GetComponent<BaseCard>();
							int type = card.type;
							if(type == SKELETON1_ID || type == SKELETON2_ID || type == MONSTER_EYE_ID || type == SPIDER_ID || type == BOSS1_ID || type == BOSS2_ID || type == TRAP1_ID || type == ICE_ENEMY_ID || type == SHAMAN_ENEMY_ID || type == PUDGE_ENEMY_ID || type == EGGS_ID || type == BOSS3_ID || type == BOSS4_ID || type == POISON_TRAP_ID || type == SHEEP_ID || type == GOBLIN1_ID || type == CHESTENEMY_ID || type == BOSS5_ID || type == IMP_ENEMY_ID || type == BOSS_GOBLIN_ID || type == CRYSTAL_ENEMY_ID) {
								Instantiate(hitEnemyFX).transform.position = cardPositions[baseCard.curx-1, baseCard.cury];
								int newvalue = card.value - (int)(card.value*bonusAtk);
								if(newvalue == card.value) { newvalue = card.value - 1; }
								if(newvalue <= 0) { newvalue = 1; }
								card.setHP(newvalue, false, false);
							}
						}
					} else if(playerx-_dirx < baseCard.curx && baseCard.curx < maxi-1) {
						BaseCard card = cards[baseCard.curx+1, baseCard.cury].GetComponent<BaseCard>();
						int type = card.type;
						if(type == SKELETON1_ID || type == SKELETON2_ID || type == MONSTER_EYE_ID || type == SPIDER_ID || type == BOSS1_ID || type == BOSS2_ID || type == TRAP1_ID || type == ICE_ENEMY_ID || type == SHAMAN_ENEMY_ID || type == PUDGE_ENEMY_ID || type == EGGS_ID || type == BOSS3_ID || type == BOSS4_ID || type == POISON_TRAP_ID || type == SHEEP_ID || type == GOBLIN1_ID || type == CHESTENEMY_ID || type == BOSS5_ID || type == IMP_ENEMY_ID || type == BOSS_GOBLIN_ID || type == CRYSTAL_ENEMY_ID) {
							Instantiate(hitEnemyFX).transform.position = cardPositions[baseCard.curx+1, baseCard.cury];
							int newvalue = card.value - (int)(card.value*bonusAtk);
							if(newvalue == card.value) { newvalue = card.value - 1; }
							if(newvalue <= 0) { newvalue = 1; }
							card.setHP(newvalue, false, false);
						}
					}
				}
			}
			// Every enemy type scores 1 here and, while hero 5's skill3 is open, adds 1 bonushp.
			AudioManager.instance.PlaySound("Click");
			AudioManager.instance.PlaySound("Hit");
			cur_score = cur_score + 1;
			if(currentHero == 5 && skill3open) { skill3hero5.bonushp += 1; skill3hero5.UpdateBonus();}
			// Taking a boss's cell with canArtBoss set strikes every ordinary enemy on the board,
			// excluding bosses, traps, eggs and sheep. The damage is 1 plus one per level
			// threshold passed (above 3, 6, 9 and 13), and the result is floored at 1. Example:
			// level 10 deals 4, so a skeleton at 3 ends at 1.
			if(curType == BOSS1_ID || curType == BOSS2_ID || curType == BOSS3_ID || curType == BOSS4_ID || curType == BOSS5_ID || curType == BOSS_GOBLIN_ID) {
				if(canArtBoss) {
					for(int i = 0; i < maxi; i++) {
						for(int j = 0; j < maxj; j++) {
							if(cards[i,j] != null){
								BaseCard card = cards[i,j].GetComponent<BaseCard>();
								int ctype = card.type;
								if(ctype == SKELETON1_ID || ctype == SKELETON2_ID || ctype == MONSTER_EYE_ID || ctype == SPIDER_ID || ctype == ICE_ENEMY_ID || ctype == SHAMAN_ENEMY_ID || ctype == PUDGE_ENEMY_ID || ctype == GOBLIN1_ID || ctype == CHESTENEMY_ID || ctype == IMP_ENEMY_ID || ctype == CRYSTAL_ENEMY_ID) {
									int newvalue = 1;
									if(currentLevel > 3) { newvalue+=1; }
									if(currentLevel > 6) { newvalue+=1; }
									if(currentLevel > 9) { newvalue+=1; }
									if(currentLevel > 13) { newvalue+=1; }
									newvalue = card.value - newvalue;
									if(newvalue < 1) { newvalue = 1; }
									card.setHP(newvalue, false, false);
									ShowLabelsInst(newvalue, true, card.curx, card.cury, false);
								}
							}
						}
					}
				}
				// Hero 5's skill3 gains 2 more bonushp for a boss, or 4 with hero5CurHelm 2, on
				// top of the 1 added above.
				if(currentHero == 5 && skill3open) {
					int bonus = 2;
					if(values.hero5CurHelm == 2) { bonus = 4; }
					skill3hero5.bonushp += bonus; skill3hero5.UpdateBonus();
				}
				bossTextUI.text = nextBossCount.ToString();
			}
			// Hero 2's skill1 fill advances for every enemy except the two trap types, and only
			// while switchWolf is set.
			if(curType != POISON_TRAP_ID && curType != TRAP1_ID && currentHero == 2 && !armageddonMode) {
				if((cards[playerx, playery].GetComponent<BaseCard>() as Hero2Card).switchWolf) { skill1hero2.UpdateFill(); }
			}

			// A poison trap starts 3 turns of poison with poisonDamage 1. Hero 3 instead turns the
			// trap's value into poisonDamage and takes no hit, because curValue, which drives both
			// the gold and the damage below, is set to 0.
			if(curType == POISON_TRAP_ID) {
				if(currentHero == 1) {
					(baseCard as Hero1Card).ActivatePoisonBuff();
				} else if(currentHero == 2) {
					(baseCard as Hero2Card).ActivatePoisonBuff();
				} else if(currentHero == 3) {
					(baseCard as Hero3Card).ActivatePoisonBuff();
				} else if(currentHero == 4) {
					(baseCard as Hero4Card).ActivatePoisonBuff();
				} else if(currentHero == 5) {
					(baseCard as ValkyrieCard).ActivatePoisonBuff();
				}
				poisonCount = 3;
				needPoison = true;
				poisonDamage = 1;
				if(currentHero == 3) { poisonDamage = curValue; }
				if(currentHero == 3) { curValue = 0; }	// не получаем урона
			} else if(curType == SKELETON1_ID || curType == SKELETON2_ID || curType == PUDGE_ENEMY_ID) {
				// For hero 3, skeletons and the pudge enemy set isUndeadRegen on the hero card.
				if(currentHero == 3) { (baseCard as Hero3Card).isUndeadRegen = true; }
			}

			// Enemy gold uses the full formula, including the pSkill1 percentage. It depends on
			// curValue, so a poison trap taken by hero 3 pays nothing.
			int currentgold = curValue * coinMultiplier;
			if(bonusGold) { currentgold = (int)(currentgold*1.6); }
			if(values.pSkill1 > 0) { currentgold += (int)(currentgold*(values.bonusGold/100f)); }
			if(values.mission1 == 10 || values.mission2 == 10 || values.mission3 == 10) {
				values.curCoinsCol += currentgold;
				if(values.curCoinsCol > values.maxCoinsCol) { values.curCoinsCol = values.maxCoinsCol; }
			}
			curCoins += currentgold;
			values.a_coinsCollected += currentgold;
			if(values.a_coinsCollected >= 100000) {
				values.a_coinsCollected = 100000;
				if(!values.A3) { values.A3 = true; }
			}
			coinsText.setCoins (curCoins, coinMultiplier);
			// Every enemy type, traps included, grants 20 experience before the damage is applied.
			ReceiveExp(20);
			if(currentHero == 1) {
				int rndBlock = Random.Range(0,100);
				int block = l_blockChance;
				if(block > 50) { block = 50; }
				// Hero 1's block also needs curValue above 0 here, so a zero-damage hit neither
				// blocks nor counts toward a_block.
				if(rndBlock < block && baseCard.armor > 0 && curValue > 0) {
					Instantiate(labels, cardPositions[playerx-_dirx, playery-_diry], Quaternion.identity);
					if(values.hero1CurBody == 2) { baseCard.setArmor(baseCard.armor+2); }
					values.a_block += 1;
					if(values.a_block >= 100) {
						values.a_block = 100;
						if(!values.A10) { values.A10 = true; }
					}
				} else {
					// The type-2 boss regains bossbouns2 only when the hit carries damage
					// (curValue above 0) and was not blocked.
					if(isBossAlive && bossType == 2 && curValue > 0) {
						for(int i = 0; i < maxi; i++) {
							for(int j = 0; j < maxj; j++) {
								BaseCard card = cards[i,j].GetComponent<BaseCard>();
								if(card.type == BOSS2_ID) {
									card.setHP(card.value+bossbouns2, false, false);
									ShowLabels(bossbouns2, false, card.curx, card.cury, false);
								}
							}
						}
					}
					baseCard.setHP(baseCard.value-curValue, true, true);
				}
			} else {
				if(isBossAlive && bossType == 2 && curValue > 0) {
					for(int i = 0; i < maxi; i++) {
						for(int j = 0; j < maxj; j++) {
							BaseCard card = cards[i,j].GetComponent<BaseCard>();
							if(card.type == BOSS2_ID) {
								card.setHP(card.value+bossbouns2, false, false);
								ShowLabels(bossbouns2, false, card.curx, card.cury, false);
							}
						}
					}
				}
				// Hero 5 without armor is again kept at 1 when the hit equals its HP. Every other
				// case takes value minus curValue.
				if(currentHero == 5 && baseCard.armor <= 0) {
					int dmg = baseCard.value - curValue;
					if(baseCard.value == curValue) {
						dmg = 1;
					}
					baseCard.setHP(dmg, true, true);
				} else {
					baseCard.setHP(baseCard.value-curValue, true, true);
				}
			}
			// The experience bar is redrawn after ReceiveExp, and the hit effect plays on the
			// hero's new cell.
			expText.setExp (currentLevel, curEXP, maxEXP);
			Instantiate(hitEnemyFX).transform.position = cardPositions[playerx, playery];
		}

		// targetPos is set to the new cell's position, paired with the needMove flag raised right
		// after the slot swap.
		baseCard.targetPos = cardPositions[playerx, playery];

		// скиллы
		if(currentHero == 1) {
			// Skill fills are refreshed after every completed move unless armageddonMode is on.
			// Hero 2's skill1 is not listed because it only advances in the switchWolf checks
			// above.
			if(!armageddonMode) {
				skill1hero1.UpdateFill();
				skill2hero1.UpdateFill();
				skill3hero1.UpdateFill();
			}
		} else if(currentHero == 2) {
			if(!armageddonMode) {
				skill2hero2.UpdateFill();
				skill3hero2.UpdateFill();
			}
		} else if(currentHero == 3) {
			if(!armageddonMode) {
				skill1hero3.UpdateFill();
				skill2hero3.UpdateFill();
				skill3hero3.UpdateFill();
			}
		} else if(currentHero == 4) {
			if(!armageddonMode) {
				skill1hero4.UpdateFill();
				skill2hero4.UpdateFill();
				skill3hero4.UpdateFill();

				// From level 3, hero 4's skill2 is opened when max HP is above 1 and closed when
				// it is below 2. Below level 3 it is left unchanged.
				BaseCard player = cards[playerx, playery].GetComponent<BaseCard>();
				if(player.maxHP > 1 && currentLevel >= 3) {
					skill2hero4.OpenSkill();
				} else if(player.maxHP < 2 && currentLevel >= 3) {
					skill2hero4.CloseSkill();
				}
			}
		}
		if(currentHero == 5) {
			if(!armageddonMode) {
				skill1hero5.UpdateFill();
				skill2hero5.UpdateFill();
				skill3hero5.UpdateFill();
			}
		}

		// SetLayerAndOrder updates the hero's renderer for its new grid cell.
		SetLayerAndOrder(baseCard.GetComponent<MeshRenderer>(), baseCard.curx, baseCard.cury);

		// перемещение врагов, ловушек и тд

		for(int ig = 0; ig < maxi; ig++) {
			// In the per-turn board pass, every non-null card is visited and spike traps, shamans
			// and imps act. Steps that returned early never get here, so on those steps the board,
			// the skill fills and the counters below stay unchanged.
			for(int jg = 0; jg < maxj; jg++) {
				if(cards[ig,jg] != null) {
					BaseCard card = cards[ig,jg].GetComponent<BaseCard>();
					if(card.type == TRAP1_ID) {
						// Spike traps alternate on each move. Closing saves value into prevValue
						// and sets it to 0; opening restores prevValue.
						if((card as TrapCard).isOpen) {
							(card as TrapCard).isOpen = false;
							(card as TrapCard).prevValue = (card as TrapCard).value;
							(card as TrapCard).value = 0;
							(card as TrapCard).setHP(0, false, false);
						} else {
							(card as TrapCard).isOpen = true;
							(card as TrapCard).value = (card as TrapCard).prevValue;
							(card as TrapCard).setHP((card as TrapCard).value, false, false);
						}
					} else if(card.type == SHAMAN_ENEMY_ID) {
						(card as EnemyCard).turnCount ++;
						// Shamans act every second move, because turnCount runs 1, then 2, which
						// triggers the effect and resets it to 0. Each orthogonal neighbour of an
						// enemy type, bee nest included, gains 1 value, capped at 40.
						if((card as EnemyCard).turnCount > 1) {
							(card as EnemyCard).turnCount = 0;
							// Each side is checked against the grid edge and for null before its
							// card type is read.
							if(card.curx > 0) {	// left
								if(cards[card.curx-1, card.cury] != null) {
									int ctype = cards[card.curx-1, card.cury].GetComponent<BaseCard>().type;
									if(ctype == BOSS1_ID || ctype == BOSS2_ID || ctype == BOSS3_ID || ctype == BOSS4_ID || ctype == EGGS_ID || ctype == ICE_ENEMY_ID || ctype == MONSTER_EYE_ID || ctype == BOSS_GOBLIN_ID || ctype == PUDGE_ENEMY_ID || ctype == SHAMAN_ENEMY_ID || ctype == SKELETON1_ID || ctype == SKELETON2_ID || ctype == SPIDER_ID || ctype == BEE_NEST || ctype == GOBLIN1_ID || ctype == BOSS5_ID || ctype == IMP_ENEMY_ID || ctype == CRYSTAL_ENEMY_ID) {
										int newvalue = cards[card.curx-1, card.cury].GetComponent<BaseCard>().value + 1;
										if(newvalue > 40) { newvalue = 40; }
										ShowLabelsInst(1, false, card.curx-1, card.cury, false);
										cards[card.curx-1, card.cury].GetComponent<BaseCard>().setHP(newvalue, false, false);
									}
								}
							}
							if(card.curx < maxi-1) {	// right
								if(cards[card.curx+1, card.cury] != null) {
									int ctype = cards[card.curx+1, card.cury].GetComponent<BaseCard>().type;
									if(ctype == BOSS1_ID || ctype == BOSS2_ID || ctype == BOSS3_ID || ctype == BOSS4_ID || ctype == EGGS_ID || ctype == ICE_ENEMY_ID || ctype == MONSTER_EYE_ID || ctype == BOSS_GOBLIN_ID || ctype == PUDGE_ENEMY_ID || ctype == SHAMAN_ENEMY_ID || ctype == SKELETON1_ID || ctype == SKELETON2_ID || ctype == SPIDER_ID || ctype == BEE_NEST || ctype == GOBLIN1_ID || ctype == BOSS5_ID || ctype == IMP_ENEMY_ID || ctype == CRYSTAL_ENEMY_ID) {
										int newvalue = cards[card.curx+1, card.cury].GetComponent<BaseCard>().value + 1;
										if(newvalue > 40) { newvalue = 40; }
										ShowLabelsInst(1, false, card.curx+1, card.cury, false);
										cards[card.curx+1, card.cury].GetComponent<BaseCard>().setHP(newvalue, false, false);
									}
								}
							}
							if(card.cury > 0) {	// up
								if(cards[card.curx, card.cury-1] != null) {
									int ctype = cards[card.curx, card.cury-1].GetComponent<BaseCard>().type;
									if(ctype == BOSS1_ID || ctype == BOSS2_ID || ctype == BOSS3_ID || ctype == BOSS4_ID || ctype == EGGS_ID || ctype == ICE_ENEMY_ID || ctype == MONSTER_EYE_ID || ctype == BOSS_GOBLIN_ID || ctype == PUDGE_ENEMY_ID || ctype == SHAMAN_ENEMY_ID || ctype == SKELETON1_ID || ctype == SKELETON2_ID || ctype == SPIDER_ID || ctype == BEE_NEST || ctype == GOBLIN1_ID || ctype == BOSS5_ID || ctype == IMP_ENEMY_ID || ctype == CRYSTAL_ENEMY_ID) {
										int newvalue = cards[card.curx, card.cury-1].GetComponent<BaseCard>().value + 1;
										if(newvalue > 40) { newvalue = 40; }
										ShowLabelsInst(1, false, card.curx, card.cury-1, false);
										cards[card.curx, card.cury-1].GetComponent<BaseCard>().setHP(newvalue, false, false);
									}
								}
							}
							if(card.cury < maxi-1) {	// down
								if(cards[card.curx, card.cury+1] != null) {
									int ctype = cards[card.curx, card.cury+1].GetComponent<BaseCard>().type;
									if(ctype == BOSS1_ID || ctype == BOSS2_ID || ctype == BOSS3_ID || ctype == BOSS4_ID || ctype == EGGS_ID || ctype == ICE_ENEMY_ID || ctype == MONSTER_EYE_ID || ctype == BOSS_GOBLIN_ID || ctype == PUDGE_ENEMY_ID || ctype == SHAMAN_ENEMY_ID || ctype == SKELETON1_ID || ctype == SKELETON2_ID || ctype == SPIDER_ID || ctype == BEE_NEST || ctype == GOBLIN1_ID || ctype == BOSS5_ID || ctype == IMP_ENEMY_ID || ctype == CRYSTAL_ENEMY_ID) {
										int newvalue = cards[card.curx, card.cury+1].GetComponent<BaseCard>().value + 1;
										if(newvalue > 40) { newvalue = 40; }
										ShowLabelsInst(1, false, card.curx, card.cury+1, false);
										cards[card.curx, card.cury+1].GetComponent<BaseCard>().setHP(newvalue, false, false);
									}
								}
							}
						}
					} else if(card.type == IMP_ENEMY_ID) {
						(card as EnemyCard).turnCount ++;
						// Imps use the same two-move cadence but drain 1 from neighbouring HP
						// potions and ordinary armor cards, never below 1. Full armor cards are
						// not affected.
						if((card as EnemyCard).turnCount > 1) {
							(card as EnemyCard).turnCount = 0;
							if(card.curx > 0) {	// left
								if(cards[card.curx-1, card.cury] != null) {
									int ctype = cards[card.curx-1, card.cury].GetComponent<BaseCard>().type;
									if(ctype == HP_POTION1_ID || ctype == HP_POTION2_ID || ctype == ARMOR1_ID || ctype == ARMOR2_ID) {
										int newvalue = cards[card.curx-1, card.cury].GetComponent<BaseCard>().value - 1;
										if(newvalue < 1) { newvalue = 1; }
										ShowLabelsInst(1, true, card.curx-1, card.cury, false);
										cards[card.curx-1, card.cury].GetComponent<BaseCard>().setHP(newvalue, false, false);
									}
								}
							}
							if(card.curx < maxi-1) {	// right
								if(cards[card.curx+1, card.cury] != null) {
									int ctype = cards[card.curx+1, card.cury].GetComponent<BaseCard>().type;
									if(ctype == HP_POTION1_ID || ctype == HP_POTION2_ID || ctype == ARMOR1_ID || ctype == ARMOR2_ID) {
										int newvalue = cards[card.curx+1, card.cury].GetComponent<BaseCard>().value - 1;
										if(newvalue < 1) { newvalue = 1; }
										ShowLabelsInst(1, true, card.curx+1, card.cury, false);
										cards[card.curx+1, card.cury].GetComponent<BaseCard>().setHP(newvalue, false, false);
									}
								}
							}
							if(card.cury > 0) {	// up
								if(cards[card.curx, card.cury-1] != null) {
									int ctype = cards[card.curx, card.cury-1].GetComponent<BaseCard>().type;
									if(ctype == HP_POTION1_ID || ctype == HP_POTION2_ID || ctype == ARMOR1_ID || ctype == ARMOR2_ID) {
										int newvalue = cards[card.curx, card.cury-1].GetComponent<BaseCard>().value - 1;
										if(newvalue < 1) { newvalue = 1; }
										ShowLabelsInst(1, true, card.curx, card.cury-1, false);
										cards[card.curx, card.cury-1].GetComponent<BaseCard>().setHP(newvalue, false, false);
									}
								}
							}
							if(card.cury < maxi-1) {	// down
								if(cards[card.curx, card.cury+1] != null) {
									int ctype = cards[card.curx, card.cury+1].GetComponent<BaseCard>().type;
									if(ctype == HP_POTION1_ID || ctype == HP_POTION2_ID || ctype == ARMOR1_ID || ctype == ARMOR2_ID) {
										int newvalue = cards[card.curx, card.cury+1].GetComponent<BaseCard>().value - 1;
										if(newvalue < 1) { newvalue = 1; }
										ShowLabelsInst(1, true, card.curx, card.cury+1, false);
										cards[card.curx, card.cury+1].GetComponent<BaseCard>().setHP(newvalue, false, false);
									}
								}
							}
						}
					}
				}
			}
		}


		// логика боссов
		if(isBossAlive && bossType == 3) {
			// While a type-3 boss lives, eggCounter drops by one each move. needEgg is raised only
			// when it reaches exactly 0, and nothing here resets the counter.
			eggCounter--;
			if(eggCounter == 0) {
				needEgg = true;
			}
		}
		// bombcountdown and topdropcd tick down once per completed move, floored at 0.
		bombcountdown--;
		if(bombcountdown < 0) { bombcountdown = 0; }
		topdropcd--;
		if(topdropcd < 0) { topdropcd = 0; }
		// The sword card comes back once its cooldown passes zero. Example: from swordcardcount 2
		// it takes three moves (2, 1, 0, then −1, which resets to 0 and sets canswordcard).
		if(!canswordcard) {
			swordcardcount--;
			if(swordcardcount < 0) {
				swordcardcount = 0;
				canswordcard = true;
			}
		}

		// A pending level-up opens its UI only at the end, after every board update of this move.
		if(needLvlUp) { ShowlvlupUI(); }
	}
}
