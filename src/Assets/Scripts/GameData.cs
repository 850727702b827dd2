/*
 * Serializable container for the player's persistent progress and settings: currencies, audio
 * toggles, equipped gear per hero, artefact and slot state, hero unlocks, statistics, potion
 * levels, item, ability and achievement flags, per-hero records, and timing and ad counters. It
 * has no methods, so the field initialisers alone define a brand-new save, and every default here
 * is what a first-time player starts with. [System.Serializable] lets Unity's serializers include
 * these public fields, and they match fields by name, so renaming a field stops older saved data
 * from filling it.
 */
using UnityEngine;

[System.Serializable]
public class GameData {
    public string cur_lang = "en"; 
    public int maxScore = 0;
	/// <summary>
	/// Spendable balances, kept apart from the curCoinsCol and curCrystalsCol statistics and the
	/// a_coinsCollected and a_cryCollected achievement counters further down.
	/// </summary>
	public int curCoins = 0;
	public int curCrystals = 0;
	/// <summary>
	/// Both audio toggles start on for a new save.
	/// </summary>
	public bool isSounds = true;
	public bool isMusic = true;
	/// <summary>
	/// Starts true, so a fresh save begins with the tutorial flag set.
	/// </summary>
	public bool needTutorial = true;

	//Knight
	public int hero1CurSword = 0;
	/// <summary>
	/// Each hero has three int fields for its currently selected gear, and all of them start at
	/// index 0.
	/// </summary>
	public int hero1CurBody = 0;
	public int hero1CurHelm = 0;

	//Rouge
	public int hero2CurClaws = 0;
	public int hero2CurBelt = 0;
	public int hero2CurCape = 0;

	//Nec
	public int hero3CurWeapon = 0;
	public int hero3CurBody = 0;
	public int hero3CurHead = 0;

	//Berserk
	public int hero4CurAxe = 0;
	public int hero4CurBracer = 0;
	public int hero4CurBody = 0;

	//Valkiria
	public int hero5CurSpear = 0;
	public int hero5CurBody = 0;
	public int hero5CurHelm = 0;

	//Artefacts
	public bool artefact1 = false;
	/// <summary>
	/// Sixteen artefact flags, numbered like the sixteen a_art flags in the achievement block.
	/// </summary>
	public bool artefact2 = false;
	public bool artefact3 = false;
	public bool artefact4 = false;
	public bool artefact5 = false;
	public bool artefact6 = false;
	public bool artefact7 = false;
	public bool artefact8 = false;
	public bool artefact9 = false;
	public bool artefact10 = false;
	public bool artefact11 = false;
	public bool artefact12 = false;
	public bool artefact13 = false;
	public bool artefact14 = false;
	public bool artefact15 = false;
	public bool artefact16 = false;
	/// <summary>
	/// All three slots start closed, with slot contents and mission values at 0.
	/// </summary>
	public bool slot1open = false;
	public bool slot2open = false;
	public bool slot3open = false;
	public int slot1art = 0;
	public int slot2art = 0;
	public int slot3art = 0;
	public int mission1 = 0;
	public int mission2 = 0;
	public int mission3 = 0;

	//Unlocks
	public bool hero1unlock = true;
	/// <summary>
	/// hero1unlock is the only unlock flag that starts true, which matches curHero defaulting to 1
	/// below.
	/// </summary>
	public bool hero2unlock = false;
	public bool hero3unlock = false;
	public bool hero4unlock = false;
	public bool hero5unlock = false;

	//Statistic
	public float curSkeletons = 0f;
	/// <summary>
	/// Twenty counters stored as floats, all starting at 0f.
	/// </summary>
	public float curEggs = 0f;
	public float curEnemiesDes = 0f;
	public float curNestOpened = 0f;
	public float curTraps = 0f;
	public float curBlind = 0f;
	public float curBosses = 0f;
	public float curLvlUP = 0f;
	public float curChestsOpened = 0f;
	public float curCoinsCol = 0f;
	public float curCrystalsCol = 0f;
	public float curSpellKills = 0f;
	public float curSkillUsed = 0f;
	public float curArtFind = 0f;
	public float curMimicKill = 0f;
	public float curBarrelOpened = 0f;
	public float curHPregen = 0f;
	public float curBomb = 0f;
	public float curExpUsed = 0f;
	public float curZombiesBlow = 0f;

	//Potions
	public int pSkill1 = 0;
	/// <summary>
	/// Six pSkill levels and six bonus values, all ints starting at 0.
	/// </summary>
	public int pSkill2 = 0;
	public int pSkill3 = 0;
	public int pSkill4 = 0;
	public int pSkill5 = 0;
	public int pSkill6 = 0;
	public int bonusGold = 0;
	public int bonusExp = 0;
	public int bonusSkill = 0;
	public int dropArtefacts = 0;
	public int hpOnStart = 0;
	public int chanceToRes = 0;

	//Items
	public bool hero1item1open = false;
	/// <summary>
	/// Fifteen open flags (five heroes with three items each), kept separate from the fifteen
	/// heroNitemM flags that follow.
	/// </summary>
	public bool hero1item2open = false;
	public bool hero1item3open = false;
	public bool hero2item1open = false;
	public bool hero2item2open = false;
	public bool hero2item3open = false;
	public bool hero3item1open = false;
	public bool hero3item2open = false;
	public bool hero3item3open = false;
	public bool hero4item1open = false;
	public bool hero4item2open = false;
	public bool hero4item3open = false;
	public bool hero5item1open = false;
	public bool hero5item2open = false;
	public bool hero5item3open = false;
	//---- Hero 1
	public bool hero1item1 = false;
	public bool hero1item2 = false;
	public bool hero1item3 = false;
	//---- Hero 2
	public bool hero2item1 = false;
	public bool hero2item2 = false;
	public bool hero2item3 = false;
	//---- Hero 3
	public bool hero3item1 = false;
	public bool hero3item2 = false;
	public bool hero3item3 = false;
	//---- Hero 4
	public bool hero4item1 = false;
	public bool hero4item2 = false;
	public bool hero4item3 = false;
	//---- Hero 5
	public bool hero5item1 = false;
	public bool hero5item2 = false;
	public bool hero5item3 = false;

	//Active abilities
	public bool A1 = false;
	/// <summary>
	/// A1 to A15 pair by number with f_A1 to f_A15 below; all thirty start false.
	/// </summary>
	public bool A2 = false;
	public bool A3 = false;
	public bool A4 = false;
	public bool A5 = false;
	public bool A6 = false;
	public bool A7 = false;
	public bool A8 = false;
	public bool A9 = false;
	public bool A10 = false;
	public bool A11 = false;
	public bool A12 = false;
	public bool A13 = false;
	public bool A14 = false;
	public bool A15 = false;

	//Active finished status
	public bool f_A1 = false;
	public bool f_A2 = false;
	public bool f_A3 = false;
	public bool f_A4 = false;
	public bool f_A5 = false;
	public bool f_A6 = false;
	public bool f_A7 = false;
	public bool f_A8 = false;
	public bool f_A9 = false;
	public bool f_A10 = false;
	public bool f_A11 = false;
	public bool f_A12 = false;
	public bool f_A13 = false;
	public bool f_A14 = false;
	public bool f_A15 = false;

	//Achievement Stats
	public int a_missionsComplete = 0;
	/// <summary>
	/// Achievement progress: three int totals, four boss flags, five per-hero level flags and
	/// sixteen art flags.
	/// </summary>
	public int a_coinsCollected = 0;
	public int a_cryCollected = 0;
	public bool a_boss1 = false;
	public bool a_boss2 = false;
	public bool a_boss3 = false;
	public bool a_boss4 = false;
	public bool a_lvlhero1 = false;
	public bool a_lvlhero2 = false;
	public bool a_lvlhero3 = false;
	public bool a_lvlhero4 = false;
	public bool a_lvlhero5 = false;
	public bool a_art1 = false;
	public bool a_art2 = false;
	public bool a_art3 = false;
	public bool a_art4 = false;
	public bool a_art5 = false;
	public bool a_art6 = false;
	public bool a_art7 = false;
	public bool a_art8 = false;
	public bool a_art9 = false;
	public bool a_art10 = false;
	public bool a_art11 = false;
	public bool a_art12 = false;
	public bool a_art13 = false;
	public bool a_art14 = false;
	public bool a_art15 = false;
	public bool a_art16 = false;

	/// <summary>
	/// Further achievement counters kept as ints, all starting at 0.
	/// </summary>
	public int a_hpRegen = 0;
	public int a_block = 0;
	public int a_wolf = 0;
	public int a_items = 0;
	public int a_upgrade = 0;
	public int a_sacrifice = 0;

	//Records
	//Knight
	public int knightMaxLvl = 0;
	/// <summary>
	/// Every record group below uses the same six int fields with a different prefix, all starting
	/// at 0.
	/// </summary>
	public int knightMaxScore = 0;
	public int knightBossesKilled = 0;
	public int knightTotalDeaths = 0;
	public int knightGoldEarned = 0;
	public int knightCrystalsEarned = 0;

	//Wolf
	public int wolfMaxLvl = 0;
	public int wolfMaxScore = 0;
	public int wolfBossesKilled = 0;
	public int wolfTotalDeaths = 0;
	public int wolfGoldEarned = 0;
	public int wolfCrystalsEarned = 0;

	//Necr
	public int necrMaxLvl = 0;
	public int necrMaxScore = 0;
	public int necrBossesKilled = 0;
	public int necrTotalDeaths = 0;
	public int necrGoldEarned = 0;
	public int necrCrystalsEarned = 0;

	//Bers
	public int bersMaxLvl = 0;
	public int bersMaxScore = 0;
	public int bersBossesKilled = 0;
	public int bersTotalDeaths = 0;
	public int bersGoldEarned = 0;
	public int bersCrystalsEarned = 0;

	//Valk
	public int valkMaxLvl = 0;
	public int valkMaxScore = 0;
	public int valkBossesKilled = 0;
	public int valkTotalDeaths = 0;
	public int valkGoldEarned = 0;
	public int valkCrystalsEarned = 0;

	/// <summary>
	/// These flags start false, while canReroll starts true.
	/// </summary>
	public bool needNewShop = false;
	public bool needNewMission = false;
	public bool needNewSkills = false;
	public bool needNewAchievements = false;
	public bool canReroll = true;

	/// <summary>
	/// curTime starts null rather than empty, so code that reads it on a new save meets a null
	/// string; needGenerate starts true.
	/// </summary>
	public string curTime = null;
	public bool needGenerate = true;
	public bool canAd = true;
	/// <summary>
	/// countToAd starts at 4 and canAd starts true; NO_ADS starts false.
	/// </summary>
	public int countToAd = 4;
	public bool NO_ADS = false;
	public int curHero = 1;

	/// <summary>
	/// curDailyDate starts as an empty string and curDailyDay at 1.
	/// </summary>
	public string curDailyDate = "";
	public int curDailyDay = 1;

}
