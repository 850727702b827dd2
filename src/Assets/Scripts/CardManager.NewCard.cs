/*
 * Places one card on the board at grid cell [_i, _j]. The card type id selects which prefab to
 * spawn at the world position _pos, with no rotation (Quaternion(0, 0, 0, 1) is the identity). The
 * card's value is then rolled from integer ranges that grow with the run's counters: gm2bonus,
 * fbonushp, bonusEnemyHP, bonusBossHP, hppCount, armorCount, crystalCount and currentLevel. Hero
 * cards instead get fixed starting stats, which artefact and skill flags in values raise, and
 * these branches also record which artefacts were used. Every placed card then gets its cell and
 * type, is written into the cards, slotsState and cardPositions grids, has its render layer set,
 * and plays the "Card" sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public partial class CardManager : MonoBehaviour
{
    //внесение карт на поле
    public void NewCard(Vector3 _pos, int _i, int _j, int _type, bool _box = false)
    {
        //прототип
        GameObject newCard = null;

        //базовый скрипт
        BaseCard card = null;

      

        //внесение на поле карт игрока
        if (_type == HERO_ID)
        {
            // currentHero chooses among five hero prefabs. Any other value leaves both newCard and
            // card null, so the registration block at the end is skipped and nothing is placed for
            // this call.
            if (currentHero == 1)
            {
                // Hero 1 starts with 10 HP out of 10 and 0 armor out of 8. The artefact and skill
                // steps below then change those numbers in a fixed order.
                newCard = Instantiate(card1, _pos, new Quaternion(0, 0, 0, 1));
                card = newCard.GetComponent<BaseCard>();
                // value and maxHP are always set as a pair in the hero branches, so the hero
                // enters the board at full health.
                card.value = 10;
                card.maxHP = 10;
                // artefact3 assigns 15 instead of adding to the base, so it has to run before the
                // hpOnStart bonus. If the two steps were swapped, the later assignment would wipe
                // out the skill bonus. AddBonusEnemyHP is called every time a hero is spawned
                // while this artefact is active.
                if (values.artefact3)
                {
                    card.value = 15;
                    card.maxHP = 15;
                    AddBonusEnemyHP();
                    // Marks artefact 3 as having taken effect. This is one of the eight a_art
                    // flags checked just below.
                    values.a_art3 = true;
                    // A8 becomes true once all eight a_art flags are set, and the !values.A8 guard
                    // stops it from being set again. The same check follows every a_art
                    // assignment, because the flag set on this spawn might be the last one
                    // missing.
                    if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && !values.A8)
                    {
                        values.A8 = true;
                    }
                }

                // The start-HP skill adds on top of whatever the artefact left. For example, with
                // artefact3 and hpOnStart = 3, the hero starts at 15 + 3 = 18 out of 18. Without
                // the artefact it would be 13 out of 13.
                if (values.pSkill3 > 0)
                {
                    card.value += values.hpOnStart;
                    card.maxHP += values.hpOnStart;
                }

                // Armor always starts empty here. The cap of 8 is the base before artefact8 and,
                // for hero 3, the body bonus.
                card.armor = 0;
                card.maxArmor = 8;
                // artefact8 pre-fills 5 armor and raises the cap by 5, giving 5 out of 13. It then
                // marks a_art8 and repeats the A8 check.
                if (values.artefact8)
                {
                    card.armor = 5;
                    card.maxArmor += 5;
                    values.a_art8 = true;
                    if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && !values.A8)
                    {
                        values.A8 = true;
                    }
                }
            }
            else if (currentHero == 2)
            {
                // Hero 2 uses the same numbers and artefact handling as hero 1. Only the prefab
                // differs.
                newCard = Instantiate(hero2, _pos, new Quaternion(0, 0, 0, 1));
                card = newCard.GetComponent<BaseCard>();
                card.value = 10;
                card.maxHP = 10;
                if (values.artefact3)
                {
                    card.value = 15;
                    card.maxHP = 15;
                    AddBonusEnemyHP();
                    values.a_art3 = true;
                    if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && !values.A8)
                    {
                        values.A8 = true;
                    }
                }

                if (values.pSkill3 > 0)
                {
                    card.value += values.hpOnStart;
                    card.maxHP += values.hpOnStart;
                }

                card.armor = 0;
                card.maxArmor = 8;
                if (values.artefact8)
                {
                    card.armor = 5;
                    card.maxArmor += 5;
                    values.a_art8 = true;
                    if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && !values.A8)
                    {
                        values.A8 = true;
                    }
                }
            }
            else if (currentHero == 3)
            {
                // Hero 3 follows hero 1's numbers, with one extra armor step at the end of the
                // branch.
                newCard = Instantiate(hero3, _pos, new Quaternion(0, 0, 0, 1));
                card = newCard.GetComponent<BaseCard>();
                card.value = 10;
                card.maxHP = 10;
                if (values.artefact3)
                {
                    card.value = 15;
                    card.maxHP = 15;
                    AddBonusEnemyHP();
                    values.a_art3 = true;
                    if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && !values.A8)
                    {
                        values.A8 = true;
                    }
                }

                if (values.pSkill3 > 0)
                {
                    card.value += values.hpOnStart;
                    card.maxHP += values.hpOnStart;
                }

                card.armor = 0;
                card.maxArmor = 8;
                if (values.artefact8)
                {
                    card.armor = 5;
                    card.maxArmor += 5;
                    values.a_art8 = true;
                    if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && !values.A8)
                    {
                        values.A8 = true;
                    }
                }
                // Body 2 raises only the armor cap, not the current armor. It runs after
                // artefact8, so the two stack: 8 + 2 = 10 without the artefact, and 13 + 2 = 15
                // with it.
                if (values.hero3CurBody == 2)
                {
                    card.maxArmor += 2;
                }
            }
            else if (currentHero == 4)
            {
                // Hero 4 starts at 15 HP and carries no armor at all. Both artefacts add health to
                // this hero instead.
                newCard = Instantiate(hero4, _pos, new Quaternion(0, 0, 0, 1));
                card = newCard.GetComponent<BaseCard>();
                card.value = 15;
                card.maxHP = 15;
                // Unlike the other heroes, artefact3 adds 5 here rather than assigning 15, so the
                // base 15 becomes 20.
                if (values.artefact3)
                {
                    card.value += 5;
                    card.maxHP += 5;
                    AddBonusEnemyHP();
                    values.a_art3 = true;
                    if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && !values.A8)
                    {
                        values.A8 = true;
                    }
                }

                if (values.pSkill3 > 0)
                {
                    card.value += values.hpOnStart;
                    card.maxHP += values.hpOnStart;
                }
                // With maxArmor at 0 this hero cannot hold armor. That is why artefact8 below is
                // turned into health.
                card.armor = 0;
                card.maxArmor = 0;
                // artefact8 gives +5 HP here and calls AddBonusEnemyHP again. With both artefacts
                // and hpOnStart = 2, the hero starts at 15 + 5 + 2 + 5 = 27 out of 27, and
                // AddBonusEnemyHP runs twice during the spawn.
                if (values.artefact8)
                {
                    card.value += 5;
                    card.maxHP += 5;
                    AddBonusEnemyHP();
                    values.a_art8 = true;
                    if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && !values.A8)
                    {
                        values.A8 = true;
                    }
                }
            }
            else if (currentHero == 5)
            {
                // Hero 5 repeats hero 1's numbers with its own prefab.
                newCard = Instantiate(valkyriePrafab, _pos, new Quaternion(0, 0, 0, 1));
                card = newCard.GetComponent<BaseCard>();
                card.value = 10;
                card.maxHP = 10;

                if (values.artefact3)
                {
                    card.value = 15;
                    card.maxHP = 15;
                    AddBonusEnemyHP();
                    values.a_art3 = true;
                    if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && !values.A8)
                    {
                        values.A8 = true;
                    }
                }

                if (values.pSkill3 > 0)
                {
                    card.value += values.hpOnStart;
                    card.maxHP += values.hpOnStart;
                }

                card.armor = 0;
                card.maxArmor = 8;
                if (values.artefact8)
                {
                    card.armor = 5;
                    card.maxArmor += 5;
                    values.a_art8 = true;
                    if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 && !values.A8)
                    {
                        values.A8 = true;
                    }
                }
            }
        }

        //внесение на поле бочек
        else if (_type == BARREL_ID)
        {
            // Barrels get no value here, so they keep whatever their prefab holds. The same
            // applies to every branch below that does not assign card.value.
            newCard = Instantiate(barrel1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле монет
        else if (_type == COINS_ID)
        {
            newCard = Instantiate(coins1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The integer overload of UnityEngine.Random.Range excludes its upper bound, so this
            // gives 1, 2 or 3 coins.
            card.value = UnityEngine.Random.Range(1, 4);
        }

        //внеесение на поле книги
        else if (_type == BOOK_ID)
        {
            newCard = Instantiate(book, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле 1-ого потиона
        else if (_type == HP_POTION1_ID)
        {
            newCard = Instantiate(hpPotion1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The roll is 2 to 4 healing, plus hppCount, then capped at 20. For example, hppCount
            // = 17 gives 19 to 21, which is clamped to 19 or 20.
            card.value = UnityEngine.Random.Range(2, 5);
            card.value += hppCount;
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле ловушки
        else if (_type == TRAP1_ID)
        {
            newCard = Instantiate(trap1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The integer Range returns its minimum when both bounds are equal, so the trap's base
            // is always 1. Only the level steps below change it.
            card.value = UnityEngine.Random.Range(1, 1);
            // Each level threshold passed adds 1. Level 3 stays at 1, level 8 gives 3 (it is past
            // 3 and 7), level 14 gives 5, and any level above 18 gives the maximum of 7.
            if (currentLevel > 3)
            {
                card.value++;
            }
            if (currentLevel > 7)
            {
                card.value++;
            }
            if (currentLevel > 9)
            {
                card.value++;
            }
            if (currentLevel > 13)
            {
                card.value++;
            }
            if (currentLevel > 16)
            {
                card.value++;
            }
            if (currentLevel > 18)
            {
                card.value++;
            }
        }

        //внесение на поле 2-ого монстра
        else if (_type == SKELETON1_ID)
        {
            newCard = Instantiate(card2, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The lower bound adds gm2bonus and fbonushp, while the upper bound adds bonusEnemyHP
            // and gm2bonus. For example, gm2bonus 0, fbonushp 2 and bonusEnemyHP 3 give Range(3,
            // 7), which is 3 to 6 HP.
            card.value = UnityEngine.Random.Range(1 + gm2bonus + fbonushp, 4 + bonusEnemyHP + gm2bonus);
            if (currentLevel > 6)
            {
                // cur is 0 to 99, so cur < 35 is a 35% chance. On a hit the monster gets 1 to 3
                // extra HP, but only on levels 7 and up.
                int cur = UnityEngine.Random.Range(0, 100);
                if (cur < 35)
                {
                    card.value += UnityEngine.Random.Range(1, 4);
                }
            }
            // Regular monsters are capped at 40 after every bonus has been applied.
            if (card.value > 40)
            {
                card.value = 40;
            }
        }

        //внесение на поле  3 - ого монстра
        else if (_type == IMP_ENEMY_ID)
        {
            // The imp uses the same formula as the first skeleton, but its late-level bonus chance
            // is 25%.
            newCard = Instantiate(imp_enemy_pf, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            card.value = UnityEngine.Random.Range(1 + gm2bonus + fbonushp, 4 + bonusEnemyHP + gm2bonus);
            if (currentLevel > 6)
            {
                int cur = UnityEngine.Random.Range(0, 100);
                if (cur < 25)
                {
                    card.value += UnityEngine.Random.Range(1, 4);
                }
            }
            if (card.value > 40)
            {
                card.value = 40;
            }
        }

        else if (_type == CRYSTAL_ENEMY_ID)
        {
            newCard = Instantiate(crystal_enemy_pf, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The crystal enemy uses only the base roll, with no level-based bonuses, and the same
            // cap of 40.
            card.value = UnityEngine.Random.Range(1 + gm2bonus + fbonushp, 4 + bonusEnemyHP + gm2bonus);
            if (card.value > 40)
            {
                card.value = 40;
            }
        }

        //внесение на поле 1-ого мимика
        else if (_type == CHESTENEMY_ID)
        {
            newCard = Instantiate(chestenemy, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // This mimic uses the common monster roll but is capped at 20 rather than 40.
            card.value = UnityEngine.Random.Range(1 + gm2bonus + fbonushp, 4 + bonusEnemyHP + gm2bonus);
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 4-ого монстра
        else if (_type == GOBLIN1_ID)
        {
            newCard = Instantiate(goblin1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            card.value = UnityEngine.Random.Range(1 + gm2bonus + fbonushp, 4 + bonusEnemyHP + gm2bonus);
            if (currentLevel > 3)
            {
                // fbonushp / 2 uses integer division. fbonushp 5 gives Range(0, 2), so the extra
                // is 0 or 1. With fbonushp 0 or 1 the bounds are both 0 and the extra is always 0.
                card.value += UnityEngine.Random.Range(0, fbonushp / 2);
            }
            if (currentLevel > 6)
            {
                int cur = UnityEngine.Random.Range(0, 100);
                if (cur < 25)
                {
                    card.value += UnityEngine.Random.Range(1, 4);
                }
            }
            if (card.value > 40)
            {
                card.value = 40;
            }
        }

        //внесение на поле 5-ого монстра
        else if (_type == SKELETON2_ID)
        {
            newCard = Instantiate(card3, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The second skeleton matches the imp: a base roll, a 25% chance of 1 to 3 extra HP
            // after level 6, and a cap of 40.
            card.value = UnityEngine.Random.Range(1 + gm2bonus + fbonushp, 4 + bonusEnemyHP + gm2bonus);

            if (currentLevel > 6)
            {
                int cur = UnityEngine.Random.Range(0, 100);
                if (cur < 25)
                {
                    card.value += UnityEngine.Random.Range(1, 4);
                }
            }

            if (card.value > 40)
            {
                card.value = 40;
            }
        }

        //внесение на поле 1 - ого босса
        else if (_type == BOSS1_ID)
        {
            newCard = Instantiate(boss1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The boss range is four values wide. For example, bonusBossHP 10 and gm2bonus 2 give
            // Range(15, 19), which is 15 to 18 HP. The cap is 99 instead of 40.
            card.value = UnityEngine.Random.Range(3 + bonusBossHP + gm2bonus, 7 + bonusBossHP + gm2bonus);
            if (card.value > 99)
            {
                card.value = 99;
            }
        }

        //внесение на поле 2 - ого босса
        else if (_type == BOSS_GOBLIN_ID)
        {
            newCard = Instantiate(boss_goblin_pf, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The goblin boss uses the same four-value range and 99 cap as the first boss.
            card.value = UnityEngine.Random.Range(3 + bonusBossHP + gm2bonus, 7 + bonusBossHP + gm2bonus);
            if (card.value > 99)
            {
                card.value = 99;
            }
        }

        //внесение на поле 3 - ого босса
        else if (_type == BOSS5_ID)
        {
            newCard = Instantiate(boss5, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The upper bound here is 6, so this boss rolls one of only three values, such as 15
            // to 17 in the example above.
            card.value = UnityEngine.Random.Range(3 + bonusBossHP + gm2bonus, 6 + bonusBossHP + gm2bonus);
            if (card.value > 99)
            {
                card.value = 99;
            }
        }

        //внесение на поле 1-ого щита
        else if (_type == ARMOR1_ID)
        {
            newCard = Instantiate(shield1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // Shields roll 1 to 4 armor, plus armorCount, capped at 20. armorCount 16 or more
            // always yields 20.
            card.value = UnityEngine.Random.Range(1, 5);
            card.value += armorCount;
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 6-ого монстра
        else if (_type == MONSTER_EYE_ID)
        {
            newCard = Instantiate(unit4, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The eye monster's upper bound starts at 5 instead of 4, so its roll covers one more
            // value than the other regular monsters. Apart from that it follows the goblin's
            // steps.
            card.value = UnityEngine.Random.Range(1 + gm2bonus + fbonushp, 5 + bonusEnemyHP + gm2bonus);
            if (currentLevel > 3)
            {
                card.value += UnityEngine.Random.Range(0, fbonushp / 2);
            }
            if (currentLevel > 6)
            {
                int cur = UnityEngine.Random.Range(0, 100);
                if (cur < 25)
                {
                    card.value += UnityEngine.Random.Range(1, 4);
                }
            }
            if (card.value > 40)
            {
                card.value = 40;
            }
        }

        //внесение на поле 7 - ого монстра
        else if (_type == SPIDER_ID)
        {
            newCard = Instantiate(unit5, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The spider follows the imp's steps: a base roll, a 25% late-level bonus, and a cap
            // of 40.
            card.value = UnityEngine.Random.Range(1 + gm2bonus + fbonushp, 4 + bonusEnemyHP + gm2bonus);

            if (currentLevel > 6)
            {
                int cur = UnityEngine.Random.Range(0, 100);
                if (cur < 25)
                {
                    card.value += UnityEngine.Random.Range(1, 4);
                }
            }
            if (card.value > 40)
            {
                card.value = 40;
            }
        }

        //внесение на поле 1-ого огня, нанесет урон монстрам
        else if (_type == FIRE_SPELL_ID)
        {
            newCard = Instantiate(fire1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The fire spell's range is only one value wide before bonuses. With every counter at
            // 0 it is Range(1, 2), so the value is exactly 1. The cap is 20.
            card.value = UnityEngine.Random.Range(1 + gm2bonus + fbonushp, 2 + bonusEnemyHP + gm2bonus);
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 1-ого сундука
        else if (_type == CHEST1_ID)
        {
            newCard = Instantiate(chest1, _pos, new Quaternion(0, 0, 0, 1));
            // Chests, the altar and the second chest carry no rolled value. Their behaviour comes
            // from the prefab.
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле алтаря
        else if (_type == ALTAR_ID)
        {
            newCard = Instantiate(altar, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле 2-ого сундука
        else if (_type == CHEST2_ID)
        {
            newCard = Instantiate(chest2, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесенение на поле 1-ого энергии, восстановит игроку здоровье
        else if (_type == ENERGY_SPELL_ID)
        {
            newCard = Instantiate(energy1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The energy spell uses exactly the fire spell's formula and cap. Only the prefab
            // differs.
            card.value = UnityEngine.Random.Range(1 + gm2bonus + fbonushp, 2 + bonusEnemyHP + gm2bonus);
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 2-ого щита
        else if (_type == ARMOR2_ID)
        {
            newCard = Instantiate(shield2, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The second shield rolls exactly like the first one: 1 to 4 plus armorCount, capped
            // at 20.
            card.value = UnityEngine.Random.Range(1, 5);
            card.value += armorCount;
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 2-ого потиона
        else if (_type == HP_POTION2_ID)
        {
            newCard = Instantiate(hpPotion2, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The second potion is stronger, at 3 to 5 plus hppCount, under the same cap of 20.
            card.value = UnityEngine.Random.Range(3, 6);
            card.value += hppCount;
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 1-ой бомбы
        else if (_type == BOMB_ID)
        {
            newCard = Instantiate(bomb1, _pos, new Quaternion(0, 0, 0, 1));
            // Bombs and the three food cards keep their prefab values.
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле 1-ой еды
        else if (_type == FOOD1_ID)
        {
            newCard = Instantiate(food1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле 2-ой еды
        else if (_type == FOOD2_ID)
        {
            newCard = Instantiate(food2, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле 3-ой еды
        else if (_type == FOOD3_ID)
        {
            newCard = Instantiate(food3, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле Ловушки с ядом
        else if (_type == POISON_TRAP_ID)
        {
            newCard = Instantiate(poison1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The poison trap leaves fbonushp out of its lower bound. For example, gm2bonus 1 and
            // bonusEnemyHP 2 give Range(2, 6), which is 2 to 5. The cap is 20.
            card.value = UnityEngine.Random.Range(1 + gm2bonus, 3 + bonusEnemyHP + gm2bonus);
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 4 - ого босса
        else if (_type == BOSS2_ID)
        {
            newCard = Instantiate(boss2, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // This boss's range is only two values wide, such as 13 or 14 with bonusBossHP 10 and
            // gm2bonus 0.
            card.value = UnityEngine.Random.Range(3 + bonusBossHP + gm2bonus, 5 + bonusBossHP + gm2bonus);
            if (card.value > 99)
            {
                card.value = 99;
            }
        }

        //внесение на поле артефакта, увеличивающий игроку опыт
        else if (_type == ARTEFACT_EXP_ID)
        {
            newCard = Instantiate(artefact9, _pos, new Quaternion(0, 0, 0, 1));
            // None of the artefact cards set a value here. Whatever they do is carried by their
            // prefabs.
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, приносящий игроку здоровье
        else if (_type == ARTEFACT_HP_ID)
        {
            newCard = Instantiate(artefact16, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, приносящий игроку броню
        else if (_type == ARTEFACT_ARMOR_ID)
        {
            newCard = Instantiate(artefact15, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поля артефакта, приносящий игроку здоровье после победы над боссом
        else if (_type == ARTEFACT_BOSS_ID)
        {
            newCard = Instantiate(artefact14, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, восстанавливающий все здоровье игроку
        else if (_type == ARTEFACT_LIFEST_ID)
        {
            newCard = Instantiate(artefact13, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, приносящий игроку кристаллы после победы над боссом
        else if (_type == ARTEFACT_CRYSTAL_ID)
        {
            newCard = Instantiate(artefact12, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, наносящий всем монстрам на поле урон
        else if (_type == ARTEFACT_METEOR_ID)
        {
            newCard = Instantiate(artefact11, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, восстаноавливающий кристаллы
        else if (_type == ARTEFACT_FIREPART_ID)
        {
            newCard = Instantiate(artefact10, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле клюя, который заменяет жертвоприношение
        else if (_type == ARTEFACT_KEY_ID)
        {
            newCard = Instantiate(artefact1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, сердце дракона, дапющий дополнительную жизнь игроку в бою с боссом
        else if (_type == ARTEFACT_HEART_ID)
        {
            newCard = Instantiate(artefact2, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на артефакта, кольцо здоровья, дающий дополнительную здоровье игроку в бою с боссом
        else if (_type == ARTEFACT_RING_ID)
        {
            newCard = Instantiate(artefact3, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, рука силы, дающий дополнительную броню игроку в бою с боссом
        else if (_type == ARTEFACT_BRACER_ID)
        {
            newCard = Instantiate(artefact8, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, сердце змеи, сдвигающий карты на одну позицию вправо
        else if (_type == ARTEFACT_POISON_ID)
        {
            newCard = Instantiate(artefact4, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, увеличивающий игроку количество золота
        else if (_type == ARTEFACT_GOLD_ID)
        {
            newCard = Instantiate(artefact5, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, крысолов, уничтожающий всех монстров и поднимающий игроку опыт
        else if (_type == ARTEFACT_LIGHT_ID)
        {
            newCard = Instantiate(artefact6, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле артефакта, поднимающий игроку умение использовать один из навыков в активную навыку без остывания
        else if (_type == ARTEFACT_SKILLS_ID)
        {
            newCard = Instantiate(artefact7, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
        }

        //внесение на поле 4-ого монстра
        else if (_type == ICE_ENEMY_ID)
        {
            newCard = Instantiate(enemy5, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The ice enemy starts higher than the other regular monsters, with a base of 2 and an
            // upper bound of 6 before bonuses.
            card.value = UnityEngine.Random.Range(2 + gm2bonus + fbonushp, 6 + bonusEnemyHP + gm2bonus);
            if (currentLevel > 4)
            {
                // After level 4 it adds Range(1, fbonushp / 2). For example, fbonushp 6 gives
                // Range(1, 3), which adds 1 or 2, and fbonushp 2 gives Range(1, 1), which always
                // adds 1.
                card.value += UnityEngine.Random.Range(1, fbonushp / 2);
            }
            if (currentLevel > 6)
            {
                // From level 7 on there is a 35% chance of 1 to 3 more HP, then the cap of 40
                // applies.
                int cur = UnityEngine.Random.Range(0, 100);
                if (cur < 35)
                {
                    card.value += UnityEngine.Random.Range(1, 4);
                }
            }
            if (card.value > 40)
            {
                card.value = 40;
            }
        }

        //внесение на поле 2-ого мимика
        else if (_type == CHEST_MIMIK_ID)
        {
            newCard = Instantiate(enemy6, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // Mimics drop bonusEnemyHP entirely. fbonushp raises only the lower bound and gm2bonus
            // only the upper. With all counters at 0 this is 1 to 3 HP, capped at 20.
            card.value = UnityEngine.Random.Range(1 + fbonushp, 4 + gm2bonus);
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 3 - ого мимна
        else if (_type == BARREL_MIMIK_ID)
        {
            newCard = Instantiate(enemy7, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The barrel mimic uses the chest mimic's exact range and cap of 20.
            card.value = UnityEngine.Random.Range(1 + fbonushp, 4 + gm2bonus);
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 8 - ого монстра
        else if (_type == SHAMAN_ENEMY_ID)
        {
            newCard = Instantiate(enemy8, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The shaman repeats the ice enemy's formula: a base of 2 to 5 plus counters, the
            // level-4 fbonushp step, a 35% bonus after level 6, and a cap of 40.
            card.value = UnityEngine.Random.Range(2 + gm2bonus + fbonushp, 6 + bonusEnemyHP + gm2bonus);
            if (currentLevel > 4)
            {
                card.value += UnityEngine.Random.Range(1, fbonushp / 2);
            }
            if (currentLevel > 6)
            {
                int cur = UnityEngine.Random.Range(0, 100);
                if (cur < 35)
                {
                    card.value += UnityEngine.Random.Range(1, 4);
                }
            }
            if (card.value > 40)
            {
                card.value = 40;
            }
        }

        //внесение на поле 9-ого монстра
        else if (_type == PUDGE_ENEMY_ID)
        {
            newCard = Instantiate(enemy9, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // This monster is the third copy of the ice enemy's formula, with the same thresholds
            // and cap.
            card.value = UnityEngine.Random.Range(2 + gm2bonus + fbonushp, 6 + bonusEnemyHP + gm2bonus);
            if (currentLevel > 4)
            {
                card.value += UnityEngine.Random.Range(1, fbonushp / 2);
            }
            if (currentLevel > 6)
            {
                int cur = UnityEngine.Random.Range(0, 100);
                if (cur < 35)
                {
                    card.value += UnityEngine.Random.Range(1, 4);
                }
            }
            if (card.value > 40)
            {
                card.value = 40;
            }
        }

        //внесение на поле 3 - ого щита
        else if (_type == FULL_ARMOR_ID)
        {
            newCard = Instantiate(shield3, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The full-armor card always has value 1 and ignores every counter.
            card.value = 1;
        }

        //внесение на поле меча
        else if (_type == SWORDCARD_ID)
        {
            newCard = Instantiate(swordcard, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The sword card rolls eight possible values shifted by bonusEnemyHP. For example,
            // bonusEnemyHP 3 gives 5 to 12. It has no cap.
            card.value = UnityEngine.Random.Range(2 + bonusEnemyHP, 10 + bonusEnemyHP);
        }

        //внесение на поле яиц
        else if (_type == EGGS_ID)
        {
            newCard = Instantiate(eggs, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // Eggs roll 3 to 5 and ignore every counter.
            card.value = UnityEngine.Random.Range(3, 6);
        }

        //внесение на поле 1-ого кристалла
        else if (_type == CRYSTALS1_ID)
        {
            newCard = Instantiate(crystals1, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // Small crystals are 1 to 3 plus crystalCount, capped at 20.
            card.value = UnityEngine.Random.Range(1, 4);
            card.value += crystalCount;
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 2-ого кристалла
        else if (_type == CRYSTALS2_ID)
        {
            newCard = Instantiate(crystals2, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // Medium crystals are 5 to 7 plus crystalCount, under the same cap.
            card.value = UnityEngine.Random.Range(5, 8);
            card.value += crystalCount;
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 3 - его кристалла
        else if (_type == CRYSTALS3_ID)
        {
            newCard = Instantiate(crystals3, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // Large crystals are 10 to 14 plus crystalCount. From crystalCount 10 upward even the
            // lowest roll reaches 20, so the result is always 20.
            card.value = UnityEngine.Random.Range(10, 15);
            card.value += crystalCount;
            if (card.value > 20)
            {
                card.value = 20;
            }
        }

        //внесение на поле 1-ых монет
        else if (_type == COINS2_ID)
        {
            newCard = Instantiate(coins2, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The second coin pile holds 4 to 6 and has no cap.
            card.value = UnityEngine.Random.Range(4, 7);
        }

        //внесениее на поле 2-ых монет
        else if (_type == COINS3_ID)
        {
            newCard = Instantiate(coins3, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // The third coin pile holds 8 to 11 and has no cap.
            card.value = UnityEngine.Random.Range(8, 12);
        }

        //внесение на поле 5 - ого босса
        else if (_type == BOSS3_ID)
        {
            newCard = Instantiate(boss3, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // This boss uses the narrow three-value boss range with a cap of 99.
            card.value = UnityEngine.Random.Range(3 + bonusBossHP + gm2bonus, 6 + bonusBossHP + gm2bonus);
            if (card.value > 99)
            {
                card.value = 99;
            }
        }

        //внесение на поле 6 - ого босса
        else if (_type == BOSS4_ID)
        {
            newCard = Instantiate(boss4, _pos, new Quaternion(0, 0, 0, 1));
            card = newCard.GetComponent<BaseCard>();
            // Same three-value boss range and cap of 99 as the previous boss.
            card.value = UnityEngine.Random.Range(3 + bonusBossHP + gm2bonus, 6 + bonusBossHP + gm2bonus);
            if (card.value > 99)
            {
                card.value = 99;
            }
        }

        //внесение на поле улья
        else if (_type == BEE_NEST)
        {
            newCard = Instantiate(beeNest, _pos, new Quaternion(0, 0, 0, 1));
            // The bee nest keeps its prefab value.
            card = newCard.GetComponent<BaseCard>();
        }

        //внесениие на поле зелья опыта
        else if (_type == POTION_EXP)
        {
            newCard = Instantiate(potionEXP, _pos, new Quaternion(0, 0, 0, 1));
            // The experience potion keeps its prefab value as well.
            card = newCard.GetComponent<BaseCard>();
        }

        // card is null when _type matches no branch, or when a hero id is outside 1 to 5. In those
        // cases nothing was instantiated, and the board grids are left untouched.
        if (card != null)
        {
            // The card keeps its own cell and type so other code can map it back to cards[_i, _j]
            // and tell what it is.
            card.curx = _i;
            card.cury = _j;
            card.type = _type;
            // fromBox copies the optional _box argument, which is false unless the caller passes
            // true.
            card.fromBox = _box;
            // The grid slot is written unconditionally. slotsState is not consulted first, so any
            // reference already stored at [_i, _j] is replaced.
            cards[_i, _j] = newCard;
            // Marks the cell as occupied. This stays consistent with cards[_i, _j], since both are
            // written in the same step.
            slotsState[_i, _j] = true;
            // Just after Instantiate with a position, transform.position equals _pos. The cell's
            // rest position is therefore recorded in world space.
            cardPositions[_i, _j] = newCard.transform.position;
            // Sorting layer and order depend on the cell indices. This runs after the grid is
            // filled, using the renderer of the instance that was just created.
            SetLayerAndOrder(newCard.GetComponent<MeshRenderer>(), _i, _j);
            // The card sound plays once per successful placement and never for a call that placed
            // nothing.
            AudioManager.instance.PlaySound("Card");
        }
    }
}
