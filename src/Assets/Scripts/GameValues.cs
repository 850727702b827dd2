/*
 * Keeps the player's settings, currency, hero equipment, unlocks, counters and per-hero statistics
 * as public fields on one component. It moves them between those fields, two local JSON files and
 * a PlayFab user-data record. Start builds the file paths, calls LoadData (which fills the fields
 * through SetData), then seeds the three mission numbers when none are stored. SaveData copies the
 * fields into a GameData object, writes identical JSON to both files and, when the PlayFabLogin
 * component on the same GameObject reports an active login, uploads it under the key "gameData".
 * GetUserData pulls that record back and applies it only if its save time is later than the
 * locally loaded one; the other methods send statistics, read leaderboards into the main menu and
 * manage the display name.
 */
using UnityEngine;
using System;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Needs a PlayFabLogin component on the same GameObject, because SaveData reads it after writing
/// the files.
/// </summary>
public class GameValues : MonoBehaviour {

	public string cur_lang="en";
	/// <summary>
	/// Only fields copied in both SaveData and SetData survive between runs. targetTimeScale, the
	/// max* targets, prevBoss, canDailyReward, canStartPlay, myusername, mypfid, canLeaderboards
	/// and the *15 bonus flags keep their initializer or Inspector values on each run.
	/// </summary>
	public float targetTimeScale=1;
	public bool isSounds=true;
	public bool isMusic=true;
	public bool needTutorial=true;
	public int maxScore=0;
	public int curHero=1;
	public int curCoins=0;
	public int curCrystals=0;
	public int hero1CurSword=0;
	public int hero1CurBody=0;
	public int hero1CurHelm=0;
	public int hero2CurClaws=0;
	public int hero2CurBelt=0;
	public int hero2CurCape=0;
	public int hero3CurWeapon=0;
	public int hero3CurBody=0;
	public int hero3CurHead=0;
	public int hero4CurAxe=0;
	public int hero4CurBracer=0;
	public int hero4CurBody=0;
	public int hero5CurSpear=0;
	public int hero5CurBody=0;
	public int hero5CurHelm=0;
	public bool artefact1=false;
	public bool artefact2=false;
	public bool artefact3=false;
	public bool artefact4=false;
	public bool artefact5=false;
	public bool artefact6=false;
	public bool artefact7=false;
	public bool artefact8=false;
	public bool artefact9=false;
	public bool artefact10=false;
	public bool artefact11=false;
	public bool artefact12=false;
	public bool artefact13=false;
	public bool artefact14=false;
	public bool artefact15=false;
	public bool artefact16=false;
	public bool slot1open=false;
	public bool slot2open=false;
	public bool slot3open=false;
	public int slot1art=0;
	public int slot2art=0;
	public int slot3art=0;
	public bool canReroll=true;
	public bool needGenerate=true;
	public int mission1=0;
	public int mission2=0;
	public int mission3=0;
	public bool hero1unlock=true;
	public bool hero2unlock=false;
	public bool hero3unlock=false;
	public bool hero4unlock=false;
	public bool hero5unlock=false;
	/// <summary>
	/// Each cur* counter has a max* partner below with the same suffix. Only the cur* values are
	/// saved and restored.
	/// </summary>
	public float curSkeletons=0;
	public float curEggs=0;
	public float curEnemiesDes=0;
	public float curNestOpened=0;
	public float curTraps=0;
	public float curBlind=0;
	public float curBosses=0;
	public float curLvlUP=0;
	public float curChestsOpened=0;
	public float curCoinsCol=0;
	public float curCrystalsCol=0;
	public float curSpellKills=0;
	public float curSkillUsed=0;
	public float curArtFind=0;
	public float curMimicKill=0;
	public float curBarrelOpened=0;
	public float curHPregen=0;
	public float curBomb=0;
	public float curExpUsed=0;
	public float curZombiesBlow=0;
	/// <summary>
	/// Never written by SaveData or read by SetData, so these targets always come from these
	/// initializers or the Inspector, never from a save file.
	/// </summary>
	public float maxSkeletons=30;
	public float maxEggs=10;
	public float maxEnemiesDes=50;
	public float maxNestOpened=10;
	public float maxTraps=15;
	public float maxBlind=5;
	public float maxBosses=5;
	public float maxLvlUP=20;
	public float maxChestsOpened=10;
	public float maxCoinsCol=1000;
	public float maxCrystalsCol=25;
	public float maxSpellKills=5;
	public float maxSkillUsed=15;
	public float maxArtFind=5;
	public float maxMimicKill=5;
	public float maxBarrelOpened=20;
	public float maxHPregen=50;
	public float maxBomb=3;
	public float maxExpUsed=5;
	public float maxZombiesBlow=5;
	/// <summary>
	/// These have no initializer, so they start at 0 until SetData replaces them from a loaded
	/// record.
	/// </summary>
	public int pSkill1;
	public int pSkill2;
	public int pSkill3;
	public int pSkill4;
	public int pSkill5;
	public int pSkill6;
	public int bonusGold;
	public int bonusExp;
	public int bonusSkill;
	public int dropArtefacts;
	public int hpOnStart;
	public int chanceToRes;
	/// <summary>
	/// The *open flags and the plain item flags below form two parallel sets of fifteen, copied
	/// separately in SaveData and SetData. Adding a hero or item means adding a field to both sets,
	/// to GameData, and to both copy methods.
	/// </summary>
	public bool hero1item1open=true;
	public bool hero1item2open=true;
	public bool hero1item3open=true;
	public bool hero2item1open=false;
	public bool hero2item2open=false;
	public bool hero2item3open=false;
	public bool hero3item1open=false;
	public bool hero3item2open=false;
	public bool hero3item3open=false;
	public bool hero4item1open=false;
	public bool hero4item2open=false;
	public bool hero4item3open=false;
	public bool hero5item1open=false;
	public bool hero5item2open=false;
	public bool hero5item3open=false;
	public bool hero1item1=true;
	public bool hero1item2=true;
	public bool hero1item3=true;
	public bool hero2item1=false;
	public bool hero2item2=false;
	public bool hero2item3=false;
	public bool hero3item1=false;
	public bool hero3item2=false;
	public bool hero3item3=false;
	public bool hero4item1=false;
	public bool hero4item2=false;
	public bool hero4item3=false;
	public bool hero5item1=false;
	public bool hero5item2=false;
	public bool hero5item3=false;
	public bool A1=false;
	public bool A2=false;
	public bool A3=false;
	public bool A4=false;
	public bool A5=false;
	public bool A6=false;
	public bool A7=false;
	public bool A8=false;
	public bool A9=false;
	public bool A10=false;
	public bool A11=false;
	public bool A12=false;
	public bool A13=false;
	public bool A14=false;
	public bool A15=false;
	public bool f_A1=false;
	public bool f_A2=false;
	public bool f_A3=false;
	public bool f_A4=false;
	public bool f_A5=false;
	public bool f_A6=false;
	public bool f_A7=false;
	public bool f_A8=false;
	public bool f_A9=false;
	public bool f_A10=false;
	public bool f_A11=false;
	public bool f_A12=false;
	public bool f_A13=false;
	public bool f_A14=false;
	public bool f_A15=false;
	public int a_missionsComplete=0;
	public int a_coinsCollected=0;
	public int a_cryCollected=0;
	public bool a_boss1=false;
	public bool a_boss2=false;
	public bool a_boss3=false;
	public bool a_boss4=false;
	public bool a_lvlhero1=false;
	public bool a_lvlhero2=false;
	public bool a_lvlhero3=false;
	public bool a_lvlhero4=false;
	public bool a_lvlhero5=false;
	public bool a_art1=false;
	public bool a_art2=false;
	public bool a_art3=false;
	public bool a_art4=false;
	public bool a_art5=false;
	public bool a_art6=false;
	public bool a_art7=false;
	public bool a_art8=false;
	public bool a_art9=false;
	public bool a_art10=false;
	public bool a_art11=false;
	public bool a_art12=false;
	public bool a_art13=false;
	public bool a_art14=false;
	public bool a_art15=false;
	public bool a_art16=false;
	public int a_hpRegen=0;
	public int a_block=0;
	public int a_wolf=0;
	public int a_items=0;
	public int a_upgrade=0;
	public int a_sacrifice=0;
	/// <summary>
	/// Five prefixes with six ints each; all thirty are saved and restored one to one.
	/// </summary>
	public int knightMaxLvl=0;
	public int knightMaxScore=0;
	public int knightBossesKilled=0;
	public int knightTotalDeaths=0;
	public int knightGoldEarned=0;
	public int knightCrystalsEarned=0;
	public int wolfMaxLvl=0;
	public int wolfMaxScore=0;
	public int wolfBossesKilled=0;
	public int wolfTotalDeaths=0;
	public int wolfGoldEarned=0;
	public int wolfCrystalsEarned=0;
	public int necrMaxLvl=0;
	public int necrMaxScore=0;
	public int necrBossesKilled=0;
	public int necrTotalDeaths=0;
	public int necrGoldEarned=0;
	public int necrCrystalsEarned=0;
	public int bersMaxLvl=0;
	public int bersMaxScore=0;
	public int bersBossesKilled=0;
	public int bersTotalDeaths=0;
	public int bersGoldEarned=0;
	public int bersCrystalsEarned=0;
	public int valkMaxLvl=0;
	public int valkMaxScore=0;
	public int valkBossesKilled=0;
	public int valkTotalDeaths=0;
	public int valkGoldEarned=0;
	public int valkCrystalsEarned=0;
	public bool needNewShop=false;
	public bool needNewMission=false;
	public bool needNewSkills=false;
	public bool needNewAchievements=false;
	/// <summary>
	/// Holds the save time string of the record last applied by SetData. GetUserData compares it
	/// with the online copy's save time to decide which record wins.
	/// </summary>
	[HideInInspector]public string curTime;
	/// <summary>
	/// Both files receive the same JSON on every save, so LoadData can fall back to the second when
	/// the first is missing or does not parse.
	/// </summary>
	private string path;
	private string path2;
	/// <summary>
	/// NO_ADS is also raised from the online record in GetUserData whenever that record has it set,
	/// whatever the record's save time.
	/// </summary>
	public bool canAd=true;
	public int countToAd=4;
	public bool NO_ADS=false;
	/// <summary>
	/// Raw JSON text of the last "gameData" record fetched by GetUserData.
	/// </summary>
	private string onlineContent;
	public int prevBoss=-1;
	/// <summary>
	/// curDailyDay and curDailyDate are saved, while canDailyReward is not, so canDailyReward
	/// starts true on every run.
	/// </summary>
	public int curDailyDay=1;
	public string curDailyDate=string.Empty;
	public bool canDailyReward=true;
	public bool canStartPlay=false;
	/// <summary>
	/// Filled from PlayFab by GetUsername and SetUsername; neither is written to the local files.
	/// </summary>
	public string myusername;
	public string mypfid;
	/// <summary>
	/// Set to true only by the success callback of DefaultStatisticsValue.
	/// </summary>
	public bool canLeaderboards=false;
	public bool bonusGold15=false;
	public bool bonusCrystals15=false;
	public bool bonusExp15=false;

	// Use this for initialization
	void Start () {
		// new DateTime() is the minimum DateTime, so this string is older than any real save time.
		// It stays as curTime only when LoadData finds no file, because otherwise SetData
		// overwrites it.
		curTime=new System.DateTime().ToString();
		// The paths must be set before LoadData runs, because LoadData reads these two fields.
		path=Application.persistentDataPath + "/" + filename;
		path2=Application.persistentDataPath + "/" + filename2;
		LoadData();
		// A mission1 of 0 after loading triggers the seeding below.
		if(mission1==0)
		{
			// Random.Range with int arguments excludes the upper bound, so each draw is 1 to 20.
			// The loops redraw until mission2 differs from mission1 and mission3 differs from
			// both. For example, draws 7, 7 (rejected), 12 give mission1 7 and mission2 12.
			mission1=UnityEngine.Random.Range(1,21);
			bool go=false;
			int winner;
			while(go==false)
			{
				winner=UnityEngine.Random.Range(1,21);
				if(winner!=mission1)
				{
					go=true;
					mission2=winner;
				}
			}
			go=false;
			while(go==false)
			{
				winner=UnityEngine.Random.Range(1,21);
				if(winner!=mission1 && winner!=mission2)
				{
					go=true;
					mission3=winner;
				}
			}

			// These assignments come after the draws, so on this path the three missions end up as
			// 1, 3 and 2 whatever was drawn.
			mission1=1;
			mission2=3;
			mission3=2;
		}
	}

	/// <summary>
	/// Field initializers run before Start, so filename and filename2 are ready when Start builds
	/// the paths.
	/// </summary>
	private string filename="data.json";
	private string filename2="data2.json";
	/// <summary>
	/// Reused by every SaveData call and replaced by LoadData; its fields are overwritten one by
	/// one before each save.
	/// </summary>
	private GameData gameData=new GameData();

	/// <summary>
	/// Every field copied here must also be restored in SetData, and a field missing from either is
	/// lost between runs. The time written into the record is DateTime.Now, but the curTime field
	/// itself is not updated by saving.
	/// </summary>
	public void SaveData()
	{
		gameData.cur_lang=cur_lang;
		gameData.isMusic=isMusic;
		gameData.isSounds=isSounds;
		gameData.needTutorial=needTutorial;
		gameData.maxScore=maxScore;
		gameData.curHero=curHero;
		gameData.curCoins=curCoins;
		gameData.curCrystals=curCrystals;
		gameData.hero1CurSword=hero1CurSword;
		gameData.hero1CurBody=hero1CurBody;
		gameData.hero1CurHelm=hero1CurHelm;
		gameData.hero2CurClaws=hero2CurClaws;
		gameData.hero2CurBelt=hero2CurBelt;
		gameData.hero2CurCape=hero2CurCape;
		gameData.hero3CurWeapon=hero3CurWeapon;
		gameData.hero3CurBody=hero3CurBody;
		gameData.hero3CurHead=hero3CurHead;
		gameData.hero4CurAxe=hero4CurAxe;
		gameData.hero4CurBracer=hero4CurBracer;
		gameData.hero4CurBody=hero4CurBody;
		gameData.hero5CurBody=hero5CurBody;
		gameData.hero5CurHelm=hero5CurHelm;
		gameData.hero5CurSpear=hero5CurSpear;
		gameData.artefact1=artefact1;
		gameData.artefact2=artefact2;
		gameData.artefact3=artefact3;
		gameData.artefact4=artefact4;
		gameData.artefact5=artefact5;
		gameData.artefact6=artefact6;
		gameData.artefact7=artefact7;
		gameData.artefact8=artefact8;
		gameData.artefact9=artefact9;
		gameData.artefact10=artefact10;
		gameData.artefact11=artefact11;
		gameData.artefact12=artefact12;
		gameData.artefact13=artefact13;
		gameData.artefact14=artefact14;
		gameData.artefact15=artefact15;
		gameData.artefact16=artefact16;
		gameData.slot1open=slot1open;
		gameData.slot2open=slot2open;
		gameData.slot3open=slot3open;
		gameData.slot1art=slot1art;
		gameData.slot2art=slot2art;
		gameData.slot3art=slot3art;
		gameData.canReroll=canReroll;
		gameData.needGenerate=needGenerate;
		gameData.mission1=mission1;
		gameData.mission2=mission2;
		gameData.mission3=mission3;
		gameData.hero1unlock=hero1unlock;
		gameData.hero2unlock=hero2unlock;
		gameData.hero3unlock=hero3unlock;
		gameData.hero4unlock=hero4unlock;
		gameData.hero5unlock=hero5unlock;
		gameData.curSkeletons=curSkeletons;
		gameData.curEggs=curEggs;
		gameData.curEnemiesDes=curEnemiesDes;
		gameData.curNestOpened=curNestOpened;
		gameData.curTraps=curTraps;
		gameData.curBlind=curBlind;
		gameData.curBosses=curBosses;
		gameData.curLvlUP=curLvlUP;
		gameData.curChestsOpened=curChestsOpened;
		gameData.curCoinsCol=curCoinsCol;
		gameData.curCrystalsCol=curCrystalsCol;
		gameData.curSpellKills=curSpellKills;
		gameData.curSkillUsed=curSkillUsed;
		gameData.curArtFind=curArtFind;
		gameData.curMimicKill=curMimicKill;
		gameData.curBarrelOpened=curBarrelOpened;
		gameData.curHPregen=curHPregen;
		gameData.curBomb=curBomb;
		gameData.curExpUsed=curExpUsed;
		gameData.curZombiesBlow=curZombiesBlow;
		gameData.pSkill1=pSkill1;
		gameData.pSkill2=pSkill2;
		gameData.pSkill3=pSkill3;
		gameData.pSkill4=pSkill4;
		gameData.pSkill5=pSkill5;
		gameData.pSkill6=pSkill6;
		gameData.bonusGold=bonusGold;
		gameData.bonusExp=bonusExp;
		gameData.bonusSkill=bonusSkill;
		gameData.dropArtefacts=dropArtefacts;
		gameData.hpOnStart=hpOnStart;
		gameData.chanceToRes=chanceToRes;
		gameData.hero1item1open=hero1item1open;
		gameData.hero1item2open=hero1item2open;
		gameData.hero1item3open=hero1item3open;
		gameData.hero2item1open=hero2item1open;
		gameData.hero2item2open=hero2item2open;
		gameData.hero2item3open=hero2item3open;
		gameData.hero3item1open=hero3item1open;
		gameData.hero3item2open=hero3item2open;
		gameData.hero3item3open=hero3item3open;
		gameData.hero4item1open=hero4item1open;
		gameData.hero4item2open=hero4item2open;
		gameData.hero4item3open=hero4item3open;
		gameData.hero5item1open=hero5item1open;
		gameData.hero5item2open=hero5item2open;
		gameData.hero5item3open=hero5item3open;
		gameData.hero1item1=hero1item1;
		gameData.hero1item2=hero1item2;
		gameData.hero1item3=hero1item3;
		gameData.hero2item1=hero2item1;
		gameData.hero2item2=hero2item2;
		gameData.hero2item3=hero2item3;
		gameData.hero3item1=hero3item1;
		gameData.hero3item2=hero3item2;
		gameData.hero3item3=hero3item3;
		gameData.hero4item1=hero4item1;
		gameData.hero4item2=hero4item2;
		gameData.hero4item3=hero4item3;
		gameData.hero5item1=hero5item1;
		gameData.hero5item2=hero5item2;
		gameData.hero5item3=hero5item3;
		gameData.A1=A1;
		gameData.A2=A2;
		gameData.A3=A3;
		gameData.A4=A4;
		gameData.A5=A5;
		gameData.A6=A6;
		gameData.A7=A7;
		gameData.A8=A8;
		gameData.A9=A9;
		gameData.A10=A10;
		gameData.A11=A11;
		gameData.A12=A12;
		gameData.A13=A13;
		gameData.A14=A14;
		gameData.A15=A15;
		gameData.f_A1=f_A1;
		gameData.f_A2=f_A2;
		gameData.f_A3=f_A3;
		gameData.f_A4=f_A4;
		gameData.f_A5=f_A5;
		gameData.f_A6=f_A6;
		gameData.f_A7=f_A7;
		gameData.f_A8=f_A8;
		gameData.f_A9=f_A9;
		gameData.f_A10=f_A10;
		gameData.f_A11=f_A11;
		gameData.f_A12=f_A12;
		gameData.f_A13=f_A13;
		gameData.f_A14=f_A14;
		gameData.f_A15=f_A15;
		gameData.a_missionsComplete=a_missionsComplete;
		gameData.a_coinsCollected=a_coinsCollected;
		gameData.a_cryCollected=a_cryCollected;
		gameData.a_boss1=a_boss1;
		gameData.a_boss2=a_boss2;
		gameData.a_boss3=a_boss3;
		gameData.a_boss4=a_boss4;
		gameData.a_lvlhero1=a_lvlhero1;
		gameData.a_lvlhero2=a_lvlhero2;
		gameData.a_lvlhero3=a_lvlhero3;
		gameData.a_lvlhero4=a_lvlhero4;
		gameData.a_lvlhero5=a_lvlhero5;
		gameData.a_art1=a_art1;
		gameData.a_art2=a_art2;
		gameData.a_art3=a_art3;
		gameData.a_art4=a_art4;
		gameData.a_art5=a_art5;
		gameData.a_art6=a_art6;
		gameData.a_art7=a_art7;
		gameData.a_art8=a_art8;
		gameData.a_art9=a_art9;
		gameData.a_art10=a_art10;
		gameData.a_art11=a_art11;
		gameData.a_art12=a_art12;
		gameData.a_art13=a_art13;
		gameData.a_art14=a_art14;
		gameData.a_art15=a_art15;
		gameData.a_art16=a_art16;
		gameData.a_hpRegen=a_hpRegen;
		gameData.a_block=a_block;
		gameData.a_wolf=a_wolf;
		gameData.a_items=a_items;
		gameData.a_upgrade=a_upgrade;
		gameData.a_sacrifice=a_sacrifice;
		gameData.knightMaxLvl=knightMaxLvl;
		gameData.knightMaxScore=knightMaxScore;
		gameData.knightBossesKilled=knightBossesKilled;
		gameData.knightTotalDeaths=knightTotalDeaths;
		gameData.knightGoldEarned=knightGoldEarned;
		gameData.knightCrystalsEarned=knightCrystalsEarned;
		gameData.wolfMaxLvl=wolfMaxLvl;
		gameData.wolfMaxScore=wolfMaxScore;
		gameData.wolfBossesKilled=wolfBossesKilled;
		gameData.wolfTotalDeaths=wolfTotalDeaths;
		gameData.wolfGoldEarned=wolfGoldEarned;
		gameData.wolfCrystalsEarned=wolfCrystalsEarned;
		gameData.necrMaxLvl=necrMaxLvl;
		gameData.necrMaxScore=necrMaxScore;
		gameData.necrBossesKilled=necrBossesKilled;
		gameData.necrTotalDeaths=necrTotalDeaths;
		gameData.necrGoldEarned=necrGoldEarned;
		gameData.necrCrystalsEarned=necrCrystalsEarned;
		gameData.bersMaxLvl=bersMaxLvl;
		gameData.bersMaxScore=bersMaxScore;
		gameData.bersBossesKilled=bersBossesKilled;
		gameData.bersTotalDeaths=bersTotalDeaths;
		gameData.bersGoldEarned=bersGoldEarned;
		gameData.bersCrystalsEarned=bersCrystalsEarned;
		gameData.valkMaxLvl=valkMaxLvl;
		gameData.valkMaxScore=valkMaxScore;
		gameData.valkBossesKilled=valkBossesKilled;
		gameData.valkTotalDeaths=valkTotalDeaths;
		gameData.valkGoldEarned=valkGoldEarned;
		gameData.valkCrystalsEarned=valkCrystalsEarned;
		gameData.needNewShop=needNewShop;
		gameData.needNewMission=needNewMission;
		gameData.needNewSkills=needNewSkills;
		gameData.needNewAchievements=needNewAchievements;
		gameData.canAd=canAd;
		gameData.countToAd=countToAd;
		gameData.NO_ADS=NO_ADS;
		// Formatted with the current culture. GetUserData parses it back with Convert.ToDateTime,
		// which also uses the current culture, so both sides need compatible culture settings.
		gameData.curTime=System.DateTime.Now.ToString();
		gameData.curDailyDate=curDailyDate;
		gameData.curDailyDay=curDailyDay;

		// The same string goes to both files in turn. WriteAllText replaces each file's contents,
		// so after a completed save the two files match.
		string json=JsonUtility.ToJson(gameData);
		File.WriteAllText(path,json);
		File.WriteAllText(path2,json);

		// GetComponent returns null when no PlayFabLogin is attached, and reading isLoginActive
		// would then throw after both files are already written.
		if(gameObject.GetComponent<PlayFabLogin>().isLoginActive)
		{
			SetUserData(json);
		}
	}

	/// <summary>
	/// Stores the given JSON under the single key "gameData" of the PlayFab user data. The call is
	/// asynchronous and its outcome is only logged, so a failed upload leaves the local files as
	/// the only copy until a later save succeeds.
	/// </summary>
	public void SetUserData(string _contents) 
	{
		var request = new UpdateUserDataRequest()
		{
			Data = new Dictionary<string, string>
			{
				{
					"gameData", _contents
				}
			}
		};
		PlayFabClientAPI.UpdateUserData(request,
			(result) => 
			{
				Debug.Log("Successfully updated user data");
			},
			(error) => 
			{
				Debug.Log("Got error setting user data Ancestor to Arthur");
				Debug.Log(error.GenerateErrorReport());
			}
		);      
	}   

	/// <summary>
	/// Asynchronous: fields change only inside the success callback, some time after this returns.
	/// A downloaded record is applied to the fields but not written to the local files; a later
	/// SaveData does that.
	/// </summary>
	public void GetUserData() 
	{
		var request = new GetUserDataRequest() 
		{
			PlayFabId = string.Empty,
			Keys = null
		};
		PlayFabClientAPI.GetUserData(request,
			(result) => 
			{
				Debug.Log("Got user data:");
				// A missing data set or key only logs, leaving the locally loaded fields as they
				// are.
				if (result.Data == null || !result.Data.ContainsKey("gameData"))
				{
					Debug.Log("no gameData");
				}
				else 
				{
					// Each entry in result.Data is a record whose Value is the JSON string that
					// SetUserData stored.
					onlineContent=result.Data["gameData"].Value;
					GameData _data=JsonUtility.FromJson<GameData>(onlineContent);
					if(_data!=null)
					{
						// A true NO_ADS online is adopted before the time check, so an older
						// online record can still turn it on. A false online value reaches the
						// field only through SetData below.
						if(_data.NO_ADS)
						{
							NO_ADS=_data.NO_ADS;
						}
						// Both strings are parsed with the current culture. For example, when no
						// local file existed, curTime is still the minimum DateTime text, so any
						// online save time is later and the whole online record, including its
						// curTime, replaces the local fields.
						if(Convert.ToDateTime(_data.curTime)>Convert.ToDateTime(curTime))
						{
							SetData(_data);
						}
					}
				}
			},
			(error) => 
			{
				Debug.Log("Got error retrieving user data:");
				Debug.Log(error.GenerateErrorReport());
			}
		);  
	}

	/// <summary>
	/// Sends the same _value under three statistic names in one request: _heroMode as given, plus
	/// the fixed "3x3_dailyTop" and "3x3_weeklyTop". Failures are logged as errors and not retried.
	/// </summary>
	public void SetStatistic3x3(string _heroMode, int _value)
	{
		var request = new UpdatePlayerStatisticsRequest
		{
			Statistics = new List<StatisticUpdate> {
				new StatisticUpdate { StatisticName = _heroMode, Value = _value },
				new StatisticUpdate { StatisticName = "3x3_dailyTop", Value = _value },
				new StatisticUpdate { StatisticName = "3x3_weeklyTop", Value = _value },
			}
		};
		PlayFabClientAPI.UpdatePlayerStatistics(request,
			(result) => 
			{ 
				Debug.Log("User statistics updated");
			},
			(error) => 
			{
				Debug.LogError(error.GenerateErrorReport());
			}
		);
	}
		
	/// <summary>
	/// Works like SetStatistic3x3 but with two names: _heroMode and the fixed "4x4_monthlyTop".
	/// </summary>
	public void SetStatistic4x4(string _heroMode, int _value)
	{
		var request = new UpdatePlayerStatisticsRequest
		{
			Statistics = new List<StatisticUpdate> {
				new StatisticUpdate { StatisticName = _heroMode, Value = _value },
				new StatisticUpdate { StatisticName = "4x4_monthlyTop", Value = _value },
			}
		};
		PlayFabClientAPI.UpdatePlayerStatistics(request,
			(result) => 
			{ 
				Debug.Log("User statistics updated");
			},
			(error) => 
			{
				Debug.LogError(error.GenerateErrorReport());
			}
		);
	}

	/// <summary>
	/// _end is passed as MaxResultsCount, so it is the number of rows requested from _start, not a
	/// last position; _start 10 with _end 10 asks for positions 10 through 19. The object tagged
	/// "MainMenu" is looked up inside the callback, so it must exist with a MainMenu component when
	/// the response arrives.
	/// </summary>
	public void GetLeaderboard(string _stat,int _start,int _end)
	{
		var request = new GetLeaderboardRequest
		{
			StatisticName = _stat,
			StartPosition = _start,
			MaxResultsCount = _end
		};
		PlayFabClientAPI.GetLeaderboard(request,
			(result) => 
			{
				GameObject.FindGameObjectWithTag("MainMenu").GetComponent<MainMenu>().DisplayScore(result.Leaderboard);
			}, 
			(error) => 
			{
				Debug.Log(error.GenerateErrorReport());
			}
		);
	}

	/// <summary>
	/// Requests up to _count rows around the current player's position for _stat. Rows are shown
	/// the same way as in GetLeaderboard.
	/// </summary>
	public void GetLeaderboardAroundPlayer(string _stat,int _count)
	{
		var request = new GetLeaderboardAroundPlayerRequest
		{
			StatisticName = _stat,
			MaxResultsCount = _count
		};
		PlayFabClientAPI.GetLeaderboardAroundPlayer(request,
			(result) => 
			{
				GameObject.FindGameObjectWithTag("MainMenu").GetComponent<MainMenu>().DisplayScore(result.Leaderboard);
			}, 
			(error) => 
			{
				Debug.Log(error.GenerateErrorReport());
			}
		);
	}

	/// <summary>
	/// Stores the PlayFab id and display name of the logged-in account, first giving a null or
	/// empty display name the value "noname". Both branches call DefaultStatisticsValue straight
	/// away without waiting for the rename, so myusername may still be unset while that request is
	/// in flight.
	/// </summary>
	public void GetUsername()
	{
		PlayFabClientAPI.GetAccountInfo(new GetAccountInfoRequest(),
			(result) =>
			{
				if(result.AccountInfo.PlayFabId!=null)
				{
					mypfid=result.AccountInfo.PlayFabId;
				}
				if(result.AccountInfo.TitleInfo.DisplayName==null || result.AccountInfo.TitleInfo.DisplayName==string.Empty)
				{
					// SetUsername assigns myusername only in its own success callback, so the name
					// appears later, and stays unset if the rename fails.
					SetUsername("noname");
					DefaultStatisticsValue();
				}
				else
				{
					myusername=result.AccountInfo.TitleInfo.DisplayName;
					DefaultStatisticsValue();
				}
			}, 
			(error) => 
			{
				Debug.Log(error.GenerateErrorReport());
			}
		);
	}

	/// <summary>
	/// Sends 0 for eight fixed statistic names in one request. Success sets canLeaderboards; on
	/// failure the flag keeps its value and the error is logged.
	/// </summary>
	private void DefaultStatisticsValue()
	{
		var request = new UpdatePlayerStatisticsRequest
		{
			Statistics = new List<StatisticUpdate> {
				new StatisticUpdate { StatisticName = "3x3_dailyTop", Value = 0 },
				new StatisticUpdate { StatisticName = "3x3_weeklyTop", Value = 0 },
				new StatisticUpdate { StatisticName = "4x4_monthlyTop", Value = 0 },
				new StatisticUpdate { StatisticName = "knightTop", Value = 0 },
				new StatisticUpdate { StatisticName = "werewolfTop", Value = 0 },
				new StatisticUpdate { StatisticName = "necromancerTop", Value = 0 },
				new StatisticUpdate { StatisticName = "berserkerTop", Value = 0 },
				new StatisticUpdate { StatisticName = "valkyrieTop", Value = 0 },
			}
		};
		PlayFabClientAPI.UpdatePlayerStatistics(request,
			(result) => 
			{
				canLeaderboards=true;
			},
			(error) => 
			{
				Debug.LogError(error.GenerateErrorReport());
			}
		);
	}

	/// <summary>
	/// myusername changes only after the server accepts the new display name, so a rejected name
	/// leaves the previous value in place.
	/// </summary>
	public void SetUsername(string _name)
	{
		UpdateUserTitleDisplayNameRequest request = new UpdateUserTitleDisplayNameRequest();
		request.DisplayName = _name;
		PlayFabClientAPI.UpdateUserTitleDisplayName(request, 
			(result) => 
			{
				Debug.Log("Successfully updated user name");
				myusername=_name;
			}, 
			(error) => 
			{
				Debug.Log(error.GenerateErrorReport());
			}
		);
	}

	/// <summary>
	/// Reads path, or path2 when path is missing, and returns early with every field untouched when
	/// neither exists. If reading or parsing the chosen file throws or yields null, it retries with
	/// path2, even when path2 was the file that just failed. It falls back to a fresh GameData when
	/// that also gives nothing, and any other exception also ends in a fresh GameData.
	/// </summary>
	public void LoadData()
	{
		string _loadFilePath=path;
		try
		{
			if(!File.Exists(path))
			{
				_loadFilePath=path2;
				if(!File.Exists(path2))
				{
					// Returning here skips SetData, so the fields keep their initializer or
					// Inspector values and curTime keeps the value set in Start.
					return;
				}
			}
			string json;
			try
			{
				json=File.ReadAllText(_loadFilePath);
				// Malformed JSON makes FromJson throw. The catch below sets gameData to null so
				// the fallback block runs.
				gameData=JsonUtility.FromJson<GameData>(json);
			}
			catch(Exception e)
			{
				Debug.Log(e);
				gameData=null;
			}

			if(gameData==null)
			{
				// Example: path exists but holds truncated JSON; parsing throws, gameData becomes
				// null, and this block loads path2, which SaveData writes with the same JSON.
				_loadFilePath=path2;
				if(!File.Exists(path2))
				{
					gameData=new GameData();
				}
				else
				{
					// These reads sit outside the inner try, so an exception here reaches the
					// outer catch and ends in a fresh GameData.
					json=File.ReadAllText(_loadFilePath);
					gameData=JsonUtility.FromJson<GameData>(json);
					if(gameData==null)
					{
						gameData=new GameData();
					}
				}
			}
		}
		catch(Exception e)
		{
			Debug.Log(e);
			gameData=new GameData();
		}

		// Reached on every outcome except the early return, and gameData is non-null by then. A
		// fresh GameData therefore replaces the field initializers with GameData's own defaults.
		SetData(gameData);
	}

	/// <summary>
	/// Overwrites each persisted field from _gameData, mirroring SaveData one to one, curTime
	/// included. It does not save, so the local files change only on the next SaveData. LoadData
	/// calls it with the local record and GetUserData with a newer online one; both pass non-null
	/// records.
	/// </summary>
	private void SetData(GameData _gameData)
	{
		cur_lang=_gameData.cur_lang;
		isMusic=_gameData.isMusic;
		isSounds=_gameData.isSounds;
		needTutorial=_gameData.needTutorial;
		maxScore=_gameData.maxScore;
		curHero=_gameData.curHero;
		curCoins=_gameData.curCoins;
		curCrystals=_gameData.curCrystals;
		hero1CurSword=_gameData.hero1CurSword;
		hero1CurBody=_gameData.hero1CurBody;
		hero1CurHelm=_gameData.hero1CurHelm;
		hero2CurClaws=_gameData.hero2CurClaws;
		hero2CurBelt=_gameData.hero2CurBelt;
		hero2CurCape=_gameData.hero2CurCape;
		hero3CurWeapon=_gameData.hero3CurWeapon;
		hero3CurBody=_gameData.hero3CurBody;
		hero3CurHead=_gameData.hero3CurHead;
		hero4CurAxe=_gameData.hero4CurAxe;
		hero4CurBracer=_gameData.hero4CurBracer;
		hero4CurBody=_gameData.hero4CurBody;
		hero5CurBody=_gameData.hero5CurBody;
		hero5CurHelm=_gameData.hero5CurHelm;
		hero5CurSpear=_gameData.hero5CurSpear;
		artefact1=_gameData.artefact1;
		artefact2=_gameData.artefact2;
		artefact3=_gameData.artefact3;
		artefact4=_gameData.artefact4;
		artefact5=_gameData.artefact5;
		artefact6=_gameData.artefact6;
		artefact7=_gameData.artefact7;
		artefact8=_gameData.artefact8;
		artefact9=_gameData.artefact9;
		artefact10=_gameData.artefact10;
		artefact11=_gameData.artefact11;
		artefact12=_gameData.artefact12;
		artefact13=_gameData.artefact13;
		artefact14=_gameData.artefact14;
		artefact15=_gameData.artefact15;
		artefact16=_gameData.artefact16;
		slot1open=_gameData.slot1open;
		slot2open=_gameData.slot2open;
		slot3open=_gameData.slot3open;
		slot1art=_gameData.slot1art;
		slot2art=_gameData.slot2art;
		slot3art=_gameData.slot3art;
		canReroll=_gameData.canReroll;
		needGenerate=_gameData.needGenerate;
		mission1=_gameData.mission1;
		mission2=_gameData.mission2;
		mission3=_gameData.mission3;
		hero1unlock=_gameData.hero1unlock;
		hero2unlock=_gameData.hero2unlock;
		hero3unlock=_gameData.hero3unlock;
		hero4unlock=_gameData.hero4unlock;
		hero5unlock=_gameData.hero5unlock;
		curSkeletons=_gameData.curSkeletons;
		curEggs=_gameData.curEggs;
		curEnemiesDes=_gameData.curEnemiesDes;
		curNestOpened=_gameData.curNestOpened;
		curTraps=_gameData.curTraps;
		curBlind=_gameData.curBlind;
		curBosses=_gameData.curBosses;
		curLvlUP=_gameData.curLvlUP;
		curChestsOpened=_gameData.curChestsOpened;
		curCoinsCol=_gameData.curCoinsCol;
		curCrystalsCol=_gameData.curCrystalsCol;
		curSpellKills=_gameData.curSpellKills;
		curSkillUsed=_gameData.curSkillUsed;
		curArtFind=_gameData.curArtFind;
		curMimicKill=_gameData.curMimicKill;
		curBarrelOpened=_gameData.curBarrelOpened;
		curHPregen=_gameData.curHPregen;
		curBomb=_gameData.curBomb;
		curExpUsed=_gameData.curExpUsed;
		curZombiesBlow=_gameData.curZombiesBlow;
		pSkill1=_gameData.pSkill1;
		pSkill2=_gameData.pSkill2;
		pSkill3=_gameData.pSkill3;
		pSkill4=_gameData.pSkill4;
		pSkill5=_gameData.pSkill5;
		pSkill6=_gameData.pSkill6;
		bonusGold=_gameData.bonusGold;
		bonusExp=_gameData.bonusExp;
		bonusSkill=_gameData.bonusSkill;
		dropArtefacts=_gameData.dropArtefacts;
		hpOnStart=_gameData.hpOnStart;
		chanceToRes=_gameData.chanceToRes;
		hero1item1open=_gameData.hero1item1open;
		hero1item2open=_gameData.hero1item2open;
		hero1item3open=_gameData.hero1item3open;
		hero2item1open=_gameData.hero2item1open;
		hero2item2open=_gameData.hero2item2open;
		hero2item3open=_gameData.hero2item3open;
		hero3item1open=_gameData.hero3item1open;
		hero3item2open=_gameData.hero3item2open;
		hero3item3open=_gameData.hero3item3open;
		hero4item1open=_gameData.hero4item1open;
		hero4item2open=_gameData.hero4item2open;
		hero4item3open=_gameData.hero4item3open;
		hero5item1open=_gameData.hero5item1open;
		hero5item2open=_gameData.hero5item2open;
		hero5item3open=_gameData.hero5item3open;
		hero1item1=_gameData.hero1item1;
		hero1item2=_gameData.hero1item2;
		hero1item3=_gameData.hero1item3;
		hero2item1=_gameData.hero2item1;
		hero2item2=_gameData.hero2item2;
		hero2item3=_gameData.hero2item3;
		hero3item1=_gameData.hero3item1;
		hero3item2=_gameData.hero3item2;
		hero3item3=_gameData.hero3item3;
		hero4item1=_gameData.hero4item1;
		hero4item2=_gameData.hero4item2;
		hero4item3=_gameData.hero4item3;
		hero5item1=_gameData.hero5item1;
		hero5item2=_gameData.hero5item2;
		hero5item3=_gameData.hero5item3;
		A1=_gameData.A1;
		A2=_gameData.A2;
		A3=_gameData.A3;
		A4=_gameData.A4;
		A5=_gameData.A5;
		A6=_gameData.A6;
		A7=_gameData.A7;
		A8=_gameData.A8;
		A9=_gameData.A9;
		A10=_gameData.A10;
		A11=_gameData.A11;
		A12=_gameData.A12;
		A13=_gameData.A13;
		A14=_gameData.A14;
		A15=_gameData.A15;
		f_A1=_gameData.f_A1;
		f_A2=_gameData.f_A2;
		f_A3=_gameData.f_A3;
		f_A4=_gameData.f_A4;
		f_A5=_gameData.f_A5;
		f_A6=_gameData.f_A6;
		f_A7=_gameData.f_A7;
		f_A8=_gameData.f_A8;
		f_A9=_gameData.f_A9;
		f_A10=_gameData.f_A10;
		f_A11=_gameData.f_A11;
		f_A12=_gameData.f_A12;
		f_A13=_gameData.f_A13;
		f_A14=_gameData.f_A14;
		f_A15=_gameData.f_A15;
		a_missionsComplete=_gameData.a_missionsComplete;
		a_coinsCollected=_gameData.a_coinsCollected;
		a_cryCollected=_gameData.a_cryCollected;
		a_boss1=_gameData.a_boss1;
		a_boss2=_gameData.a_boss2;
		a_boss3=_gameData.a_boss3;
		a_boss4=_gameData.a_boss4;
		a_lvlhero1=_gameData.a_lvlhero1;
		a_lvlhero2=_gameData.a_lvlhero2;
		a_lvlhero3=_gameData.a_lvlhero3;
		a_lvlhero4=_gameData.a_lvlhero4;
		a_lvlhero5=_gameData.a_lvlhero5;
		a_art1=_gameData.a_art1;
		a_art2=_gameData.a_art2;
		a_art3=_gameData.a_art3;
		a_art4=_gameData.a_art4;
		a_art5=_gameData.a_art5;
		a_art6=_gameData.a_art6;
		a_art7=_gameData.a_art7;
		a_art8=_gameData.a_art8;
		a_art9=_gameData.a_art9;
		a_art10=_gameData.a_art10;
		a_art11=_gameData.a_art11;
		a_art12=_gameData.a_art12;
		a_art13=_gameData.a_art13;
		a_art14=_gameData.a_art14;
		a_art15=_gameData.a_art15;
		a_art16=_gameData.a_art16;
		a_hpRegen=_gameData.a_hpRegen;
		a_block=_gameData.a_block;
		a_wolf=_gameData.a_wolf;
		a_items=_gameData.a_items;
		a_upgrade=_gameData.a_upgrade;
		a_sacrifice=_gameData.a_sacrifice;
		knightMaxLvl=_gameData.knightMaxLvl;
		knightMaxScore=_gameData.knightMaxScore;
		knightBossesKilled=_gameData.knightBossesKilled;
		knightTotalDeaths=_gameData.knightTotalDeaths;
		knightGoldEarned=_gameData.knightGoldEarned;
		knightCrystalsEarned=_gameData.knightCrystalsEarned;
		wolfMaxLvl=_gameData.wolfMaxLvl;
		wolfMaxScore=_gameData.wolfMaxScore;
		wolfBossesKilled=_gameData.wolfBossesKilled;
		wolfTotalDeaths=_gameData.wolfTotalDeaths;
		wolfGoldEarned=_gameData.wolfGoldEarned;
		wolfCrystalsEarned=_gameData.wolfCrystalsEarned;
		necrMaxLvl=_gameData.necrMaxLvl;
		necrMaxScore=_gameData.necrMaxScore;
		necrBossesKilled=_gameData.necrBossesKilled;
		necrTotalDeaths=_gameData.necrTotalDeaths;
		necrGoldEarned=_gameData.necrGoldEarned;
		necrCrystalsEarned=_gameData.necrCrystalsEarned;
		bersMaxLvl=_gameData.bersMaxLvl;
		bersMaxScore=_gameData.bersMaxScore;
		bersBossesKilled=_gameData.bersBossesKilled;
		bersTotalDeaths=_gameData.bersTotalDeaths;
		bersGoldEarned=_gameData.bersGoldEarned;
		bersCrystalsEarned=_gameData.bersCrystalsEarned;
		valkMaxLvl=_gameData.valkMaxLvl;
		valkMaxScore=_gameData.valkMaxScore;
		valkBossesKilled=_gameData.valkBossesKilled;
		valkTotalDeaths=_gameData.valkTotalDeaths;
		valkGoldEarned=_gameData.valkGoldEarned;
		valkCrystalsEarned=_gameData.valkCrystalsEarned;
		needNewShop=_gameData.needNewShop;
		needNewMission=_gameData.needNewMission;
		needNewSkills=_gameData.needNewSkills;
		needNewAchievements=_gameData.needNewAchievements;
		canAd=_gameData.canAd;
		countToAd=_gameData.countToAd;
		NO_ADS=_gameData.NO_ADS;
		// The record's save time becomes the reference that the next GetUserData check compares
		// against.
		curTime=_gameData.curTime;
		curDailyDate=_gameData.curDailyDate;
		curDailyDay=_gameData.curDailyDay;
	}
}
