/*
 * Builds and runs the card grid for one play session. Awake publishes this component as a static
 * instance. Start then sets the camera for tall screens, picks the game music, reads saved values
 * from GameValues and sizes the grid arrays by maxi × maxj. After placing the hero, it calls
 * SetupCardTypes, which fills the cardsSetup plan with card type numbers. The remaining methods
 * act on the live cards grid: they blind or restore cards, close or reopen the current hero's
 * skills, open the options menu when the app is paused, and apply poison to the four neighbours of
 * a cell.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public partial class CardManager : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake, so other scripts can reach it through the class from their own Start
	/// methods onward.
	/// </summary>
	public static CardManager Instance;

	public GameObject optionsMenu;

	/// <summary>
	/// Card type numbers stored in cardsSetup and compared against BaseCard.type; the zero value is
	/// never used as a type, because SetupCardTypes treats 0 as an empty cell.
	/// </summary>
	public const int HERO_ID = 1;
	public const int BARREL_ID = 2;
	public const int COINS_ID = 3;
	public const int HP_POTION1_ID = 4;
	public const int TRAP1_ID = 5;
	public const int SKELETON1_ID = 6;
	public const int SKELETON2_ID = 7;
	public const int BOSS1_ID = 8;
	public const int ARMOR1_ID = 9;
	public const int MONSTER_EYE_ID = 10;
	public const int SPIDER_ID = 11;
	public const int FIRE_SPELL_ID = 12;
	public const int CHEST1_ID = 13;
	public const int ENERGY_SPELL_ID = 14;
	public const int ARMOR2_ID = 15;
	public const int HP_POTION2_ID = 16;
	public const int BOMB_ID = 17;
	public const int FOOD1_ID = 18;
	public const int FOOD2_ID = 19;
	public const int POISON_TRAP_ID = 20;
	public const int BOSS2_ID = 21;
	public const int ARTEFACT_KEY_ID = 22;
	public const int ARTEFACT_HEART_ID = 23;
	public const int ARTEFACT_RING_ID = 24;
	public const int ARTEFACT_POISON_ID = 25;
	public const int ICE_ENEMY_ID = 26;
	public const int CHEST_MIMIK_ID = 27;
	public const int BARREL_MIMIK_ID = 28;
	public const int SHAMAN_ENEMY_ID = 29;
	public const int PUDGE_ENEMY_ID = 30; 
	public const int FULL_ARMOR_ID = 31;
	public const int EGGS_ID = 32;
	public const int CRYSTALS1_ID = 33;
	public const int CRYSTALS2_ID = 34;
	public const int CRYSTALS3_ID = 35;
	public const int COINS2_ID = 36;
	public const int COINS3_ID = 37;
	public const int BOSS3_ID = 38;
	public const int BOSS4_ID = 39;
	/// <summary>
	/// BEE_NEST and POTION_EXP have no _ID suffix but belong to the same numbering (40 and 41).
	/// </summary>
	public const int BEE_NEST = 40;
	public const int POTION_EXP = 41;
	public const int ARTEFACT_GOLD_ID = 42;
	public const int ARTEFACT_LIGHT_ID = 43;
	public const int ARTEFACT_SKILLS_ID = 44;
	public const int ARTEFACT_BRACER_ID = 45;
	public const int SHEEP_ID = 46;
	public const int CHEST2_ID = 47;
	public const int GOBLIN1_ID = 48;
	public const int BOOK_ID = 49;
	public const int CHESTENEMY_ID = 50;
	public const int BOSS5_ID = 51;
	public const int SWORDCARD_ID = 52;
	public const int FOOD3_ID = 53;
	public const int IMP_ENEMY_ID = 54;
	public const int BOSS_GOBLIN_ID = 55;
	public const int CRYSTAL_ENEMY_ID = 56;
	public const int ARTEFACT_EXP_ID = 57;
	public const int ARTEFACT_FIREPART_ID = 58;
	public const int ARTEFACT_METEOR_ID = 59;
	public const int ARTEFACT_CRYSTAL_ID = 60;
	public const int ARTEFACT_LIFEST_ID = 61;
	public const int ARTEFACT_BOSS_ID = 62;
	public const int ARTEFACT_ARMOR_ID = 63;
	public const int ARTEFACT_HP_ID = 64;
	public const int DOOR_ID = 65;
	public const int ALTAR_ID = 66;
	public const int BOSS_CRYSTAL_ID = 67;

	public int cur_score;
	public int bosses_killed;

	/// <summary>
	/// While this is true, BlockSkills and UnblockSkills only change isSkillsClosed and do not
	/// touch the skill objects.
	/// </summary>
	public bool armageddonMode = false;
	public bool needArmCheck = true;

	private bool needInitCards = false;
	private bool needCreateCard = false;
	private bool needClearSlot = false;
	private bool needInitFireballs = false;

	private bool isOnLight = false;

	private bool needEgg = false;

	/// <summary>
	/// Sized maxi × maxj in Start with every entry set to false; it is indexed the same way as
	/// cards and cardPositions.
	/// </summary>
	public bool[,] slotsState;
	public bool canMove = true;
	public bool canPlay = true;
	public bool canEndGame = false;
	public bool needNextMove = true;
	public bool isOnFire = false;
	public bool isOpening = false;

	public bool isBossAlive = false;

	public bool needTreasure = false;
	public bool needCrystals = false;
	public bool needArtefact = false;

	public bool isSpellAlive = false;
	public bool isExpAlive = false;
	public bool isBombAlive = false;

	private bool waitForEggs = false;
	private bool waitForZombies = false;
	public bool waitForArmg = false;
	public bool isReloading = false;

	public bool needHeal = false;
	public bool extraFood = false;
	public bool needPoison = false;

	private bool needLvlUp = false;
	public bool skill1Active = false;
	public bool skill1Pressed = false;

	public bool skill2Active = false;
	public bool skill2Pressed = false;

	public bool canRevive = true;
	public bool poisonProtection = false;
	public bool isBlind = false;
	public bool isSkillsClosed = false;
	public bool isPaused = false;
	public bool isNestHit = false;
	public bool canRandomChest = false;
	public bool needKey = false;
	public bool artExtBoost = false;
	public bool needRandomChest = false;
	public bool needbee = false;
	private bool needUnpause = false;
	private float unpuasecount = 0.3f;
	private float beecountdown = 1.5f;
	public bool canNest = true;

	public int a_chestOpened = 0;
	public int a_spiders = 0;

	private int initX;
	private int initY;

	/// <summary>
	/// Hero cell, first and second grid index. Start picks it at random, or uses (1, 1) in the
	/// tutorial.
	/// </summary>
	public int playerx;
	public int playery;

	/// <summary>
	/// First and second dimension of every grid array. They must hold the board size before Start
	/// allocates the arrays.
	/// </summary>
	public int maxi;
	public int maxj;

	private int nextBossCount;

	/// <summary>
	/// SetupCardTypes reads 1 as the lighter setup (fewer starting enemies); any other value gets
	/// the larger counts. A value of 2 also sets bossbouns2 and gm2bonus in Start.
	/// </summary>
	public int gameMode;

	public bool canLightning = false;
	public bool canArtMeteor = false;
	public bool canArtBoss = false;
	public bool canArtFire = false;

	public int curCoins;
	public int curCrystals;
	public int fballsLeft;
	public int lightsLeft;
	private int bonusBossHP;
	private int bonusEnemyHP;
	private int curbonushp;
	private int fbonushp;

	private int maxNextBossMoves;

	public int coinMultiplier = 1;

	public bool isBee = false;

	public int enemiesCount;
	public bool needhp;
	/// <summary>
	/// Set by SetupCardTypes to 3 in mode 1 and to 6 otherwise.
	/// </summary>
	public int minEnemiesCount;

	public int reloadLeft = 0;

	public int healCount;
	public int poisonCount;
	public int poisonDamage;

	public int currentHero = 1;
	public int currentLevel = 1;
	public int curEXP = 0;
	public int maxEXP = 0;

	public int curFood1Eaten = 0;
	public int curFood2Eaten = 0;
	public int curRegen = 0;
	public int curTraps = 0;

	public float offReload = 0f;

	public float startx, starty, distx, disty;

	public int bossType;

	public GoldUI coinsText;
	public ExpUI expText;

	public bool skill1open = false;
	public bool skill2open = false;
	public bool skill3open = false;

	private Skill1 skill1hero1;
	private Skill2 skill2hero1;
	private Skill3 skill3hero1;

	private Hero2Skill1 skill1hero2;
	private Hero2Skill2 skill2hero2;
	private Hero2Skill3 skill3hero2;

	private Hero3Skill1 skill1hero3;
	private Hero3Skill2 skill2hero3;
	private Hero3Skill3 skill3hero3;

	private Hero4Skill1 skill1hero4;
	private Hero4Skill2 skill2hero4;
	private Hero4Skill3 skill3hero4;

	private Hero5Skill1 skill1hero5;
	private Hero5Skill2 skill2hero5;
	private Hero5Skill3 skill3hero5;

	/// <summary>
	/// Planned card type for each cell, with 0 meaning no type assigned yet; SetupCardTypes fills
	/// every cell.
	/// </summary>
	private int[,] cardsSetup;

	public Vector3[,] cardPositions;

	List<CardInfo> cardsList;
	List<Vector2> clearList;

	List<FireballInfo> fballsInfo;

	List<BaseCard> eggsList;
	List<BaseCard> zombiesList;
	List<BaseCard> armgList;

	private int eggCounter = 0;

	List<GameObject> labelsQ = new List<GameObject>();

	public ShakeTransformEventData data;
	private ShakeTransform shakeTransform;

	private float initCountdown = 0f;
	private float clearCountdown = 0f;
	private float endCountdown = 0f;
	private float fballsCountdown = 0f;
	private float waitForEggsCounter = 0f;
	private float waitForZombieCounter = 0;
	private float waitForArmgCounter = 0.2f;
	private float offFire = 0f;
	private float offLight = 0f;
	private float skill1Count;
	private float skill2Count;
	private float showlvlupcount;
	private float meteorCountdown = 1.5f;
	public int bombcountdown = 10;
	public int topdropcd = 10;

	/// <summary>
	/// Defaults to 15. Start raises it to 20 when the saved hero1CurHelm is 2.
	/// </summary>
	public int l_blockChance = 15;
	private float l_hpToArmor = 0.6f;
	public int l_meteorDamage = 10;

	GameValues values;

	private GameObject selectFXup;
	private GameObject selectFXdown;
	private GameObject selectFXLeft;
	private GameObject selectFXRight;

	private int curChestX;
	private int curChestY;

	private bool needShowLabel = false;
	private float showLabelCount;
	public bool isMeteorActive = false;
	public bool canMeteorOff = false;
	public bool bonusGold = false;
	public bool bonusSkillExp = false;

	private bool needShowLvlup = false;

	/// <summary>
	/// Stays 0 unless gameMode is 2, in which case Start sets it to 1.
	/// </summary>
	private int gm2bonus;
	/// <summary>
	/// Start adds values.bonusExp to it, plus 15 more when bonusExp15 is set; for example, bonusExp
	/// 10 with the flag gives 25.
	/// </summary>
	private int globalExpBonus;
	private int l_regenArmor;
	public int l_howlBonus = 0;
	private int l_regenHP;
	public int h5_hpregenb = 0;
	public int swordcardcount = 0;

	public int prevLeftBonus = -1;

	public int canMimik = 0;

	public bool canswordcard = true;

	public int foodBuffDuration = 5;

	public GameObject backtop;
	public GameObject backbot;

	public bool needCheckEggs;

	//-----------------------------------------
	//  P R E F A B S    A N D    O B J E C T S 

	public GameObject tutorial;

	public GameObject lockGame;
	public GameObject cameraLock;

	public Text bossTextUI;

	public GameObject descInfoPrefab;
	public GameObject lvlupMenu;
	public GameObject endGameMenu;

	public GameObject bossObjects;

	public GameObject coin_text_pf;

	//-----------------------------------------
	//L O C A T I O N   1   P R E F A B S   

	public GameObject heartui;

	public GameObject card1;
	public GameObject card2;
	public GameObject chestenemy;
	public GameObject imp_enemy_pf;
	public GameObject crystal_enemy_pf;
	public GameObject goblin1;
	public GameObject card3;
	public GameObject altar;

	public GameObject boss1;
	public GameObject boss3;
	public GameObject boss4;
	public GameObject boss5;
	public GameObject boss_goblin_pf;

	public GameObject trap1;
	public GameObject hpPotion1;
	public GameObject potionEXP;
	public GameObject book;
	public GameObject coins1;
	public GameObject coins2;
	public GameObject coins3;
	public GameObject crystals1;
	public GameObject crystals2;
	public GameObject crystals3;
	public GameObject beeNest;
	public GameObject barrel1;
	public GameObject shield1;
	public GameObject unit4;
	public GameObject unit5;
	public GameObject enemy5; //skeleton
	public GameObject enemy6; //skeleton
	public GameObject enemy7; //ice enemy
	public GameObject enemy8; //shaman
	public GameObject enemy9; //pudge
	public GameObject eggs;
	public GameObject fire1;
	public GameObject chest1;
	public GameObject chest2;
	public GameObject energy1;
	public GameObject shield2;
	public GameObject shield3;
	public GameObject swordcard;
	public GameObject hpPotion2;
	public GameObject bomb1;
	public GameObject food1;
	public GameObject food2;
	public GameObject food3;
	public GameObject poison1;
	public GameObject boss2;

	//-----------------------------------------
	//   H E R O E S    P R E F A B S 

	public GameObject hero2;
	public GameObject hero3;
	public GameObject hero4;
	public GameObject valkyriePrafab;

	//-----------------------------------------
	//   A R T E F A C T S   

	public GameObject artefact1;
	public GameObject artefact2;
	public GameObject artefact3;
	public GameObject artefact4;
	public GameObject artefact5;
	public GameObject artefact6;
	public GameObject artefact7;
	public GameObject artefact8;
	public GameObject artefact9;
	public GameObject artefact10;
	public GameObject artefact11;
	public GameObject artefact12;
	public GameObject artefact13;
	public GameObject artefact14;
	public GameObject artefact15;
	public GameObject artefact16;

	//-----------------------------------------
	//  S K I L L   O B J E C T S 

	public GameObject fireBall;

	public GameObject lightningUp;
	public GameObject lightningDown;
	public GameObject lightningLeft;
	public GameObject lightningRight;

	public GameObject hitEnemyFX;
	public GameObject hpCircleFX;
	public GameObject armorFX;
	public GameObject planksFX;
	public GameObject explosionFX;
	public GameObject selectFX;
	public GameObject sheepSmokeFX;
	public GameObject smokeRushFX;
	public GameObject smokePoisonFX;
	public GameObject slashFX;
	public GameObject clawsFX;

	//---------------POOL-----------
	public GameObject[,] cards;
	public GameObject labels;
	public GameObject labels2;

	public GameObject exitBtn;
	public GameObject meteor;

	public GameObject lvluplabel;

	public GameObject rndLightning;

	public GameObject haulFX;

	public GameObject bigLabel;

	public ArtefactsSmall artefactUI;

	public GameObject hero1skill1;
	public GameObject hero1skill2;
	public GameObject hero1skill3;

	public GameObject hero2skill1;
	public GameObject hero2skill2;
	public GameObject hero2skill3;

	public GameObject hero3skill1;
	public GameObject hero3skill2;
	public GameObject hero3skill3;

	public GameObject hero4skill1;
	public GameObject hero4skill2;
	public GameObject hero4skill3;

	public GameObject hero5skill1;
	public GameObject hero5skill2;
	public GameObject hero5skill3;

	//ARTEFACTS
	public int keysCount;
	public int ringCount;
	public int fireCount;
	public int crystalCount;
	public int lifestCount;
	public int armorCount;
	public int hppCount;
	public int bracerCount;

	public GameObject fireLinearFX;

	//Long tap func
	private float longtapcount = 0;
	private bool needtapcalk = false;
	private int taptype = 0;

	public bool waitFireArt = false;
	public bool canHeart = true;

	/// <summary>
	/// 1 by default and 2 in gameMode 2, as set in Start.
	/// </summary>
	private int bossbouns2 = 1;


	/// <summary>
	/// Runs before any Start in the scene, so Instance is valid once the other scripts start.
	/// </summary>
	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// The order of steps matters: values must be read before the helm and exp bonuses, maxi and
	/// maxj must be set before the arrays are built, and playerx, playery and gameMode must be
	/// final before SetupCardTypes runs.
	/// </summary>
	void Start() {

		//Делаем орфографическго размера чуть больше для ИПада
		float ratio = Camera.main.aspect;
		// Truncates the aspect ratio to two decimals. For example, 0.5625 becomes 0.56 and 0.4615
		// becomes 0.46.
		ratio = (int)(ratio * 100f)/ 100f;
		// Only screens whose truncated width/height is at most 0.52 get the larger orthographic
		// size and the extra top and bottom backgrounds; 0.56 keeps the default and 0.46 changes.
		if (ratio <= 0.52f) { 
			Camera.main.orthographicSize = 7.174437f;
			backtop.SetActive(true);
			backbot.SetActive(true);
		}

		//stop Menu music
		AudioManager.instance.StopMusic("MenuTheme");
		AudioManager.instance.isThemePaused = false;

		// The track is chosen only when game music is neither playing nor paused, so reloading the
		// scene during play does not restart it.
		if (!AudioManager.instance.isGamePlaying && !AudioManager.instance.isGamePaused) {
			//select music track
			if (AudioManager.instance.curGameSong == string.Empty) {
				int musicNum = UnityEngine.Random.Range(1, 3);
				if (musicNum == 1) {
					AudioManager.instance.curGameSong = "GameTheme";
				}
				else {
					AudioManager.instance.curGameSong = "GameTheme2";
				}
			}
			else {
				// Once a song has been set, the two themes alternate on each new start; any other
				// stored name is kept as it is.
				if (AudioManager.instance.curGameSong == "GameTheme") {
					AudioManager.instance.curGameSong = "GameTheme2";
				}
				else {
					if (AudioManager.instance.curGameSong == "GameTheme2") {
						AudioManager.instance.curGameSong = "GameTheme";
					}
				}
			}

			AudioManager.instance.PlayMusic(AudioManager.instance.curGameSong);
		}

		// GameValues comes from the SceneController instance, and every later read of saved
		// options goes through it.
		values = SceneController.Instance.GetComponent<GameValues>();

		values.SaveData();
		// Helm choice 2 of hero 1 raises the block chance from 15 to 20. This check does not look
		// at currentHero.
		if (values.hero1CurHelm == 2) {
			l_blockChance = 20;
		}

		globalExpBonus += values.bonusExp;
		if (values.bonusExp15) {
			globalExpBonus += 15;
		}

		// The session speed comes from the saved target time scale.
		Time.timeScale = values.targetTimeScale;

		// initStats runs before the grids are allocated, because the allocation below reads maxi
		// and maxj.
		initStats();

		shakeTransform = Camera.main.GetComponentInParent<ShakeTransform>();

		// All three grids share the same maxi × maxj shape, so one [i, j] index refers to the same
		// cell in each.
		slotsState = new bool[maxi, maxj];
		cards = new GameObject[maxi, maxj];
		cardPositions = new Vector3[maxi, maxj];
		for (int i = 0; i < maxi; i++) {
			for (int j = 0; j < maxj; j++) {
				slotsState[i, j] = false;
			}
		}

		// Random.Range over ints excludes the upper bound, so the hero lands inside the grid.
		playerx = UnityEngine.Random.Range(0, maxi);
		playery = UnityEngine.Random.Range(0, maxj);

		// The tutorial overrides the random spot with the fixed cell (1, 1), which requires a grid
		// of at least 2 × 2.
		if (values.needTutorial) {
			playerx = 1;
			playery = 1;
		}

		// Mode 2 doubles bossbouns2 and sets gm2bonus to 1; other modes keep 1 and 0.
		if (gameMode == 2) {
			bossbouns2 = 2;
			gm2bonus = 1;
		}

		// Runs last, because it places the hero at playerx, playery and reads gameMode and
		// currentHero.
		SetupCardTypes();
	}

	/// <summary>
	/// Marks the game as blind and calls SetBlind on every live card except the hero and BOSS1
	/// cards.
	/// </summary>
	public void SetBlind() {
		// For hero 3, nothing happens at all (not even the flag) when hero3CurWeapon is 2. Every
		// other hero is always blinded.
		if (currentHero == 3) {
			if (values.hero3CurWeapon != 2) {
				isBlind = true;
				for (int i = 0; i < maxi; i++) {
					for (int j = 0; j < maxj; j++) {
						if (cards [i, j] != null) {
							BaseCard c = cards [i, j].GetComponent<BaseCard> ();
							// Hero and BOSS1 cards stay visible. Every non-null cell is expected
							// to carry a BaseCard component.
							if (c.type != HERO_ID && c.type != BOSS1_ID) {
								c.SetBlind ();
							}
						}
					}
				}
			}
		} else {
			isBlind = true;
			for (int i = 0; i < maxi; i++) {
				for (int j = 0; j < maxj; j++) {
					if (cards [i, j] != null) {
						BaseCard c = cards [i, j].GetComponent<BaseCard> ();
						if (c.type != HERO_ID && c.type != BOSS1_ID) {
							c.SetBlind ();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Mirrors SetBlind with the same hero 3 weapon exception, so a blind that was never applied is
	/// also never lifted.
	/// </summary>
	public void EndBlind() {
		if (currentHero == 3) {
			if (values.hero3CurWeapon != 2) {
				isBlind = false;
				for (int i = 0; i < maxi; i++) {
					for (int j = 0; j < maxj; j++) {
						if (cards [i, j] != null) {
							BaseCard c = cards [i, j].GetComponent<BaseCard> ();
							if (c.type != HERO_ID && c.type != BOSS1_ID) {
								c.EndBlind ();
							}
						}
					}
				}
			}
		} else {
			isBlind = false;
			for (int i = 0; i < maxi; i++) {
				for (int j = 0; j < maxj; j++) {
					if (cards [i, j] != null) {
						BaseCard c = cards [i, j].GetComponent<BaseCard> ();
						if (c.type != HERO_ID && c.type != BOSS1_ID) {
							c.EndBlind ();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Always sets isSkillsClosed, then closes only the skills of the current hero whose open flag
	/// is set. Hero numbers outside 1–5 only change the flag.
	/// </summary>
	public void BlockSkills() {
		isSkillsClosed = true;
		if (currentHero == 1) {
			// In armageddon mode the skill objects are left as they are; only the flag changes.
			if (!armageddonMode) {
				if (skill1open)
					skill1hero1.CloseSkill ();
				if (skill2open)
					skill2hero1.CloseSkill ();
				if (skill3open)
					skill3hero1.CloseSkill ();
			}
		} else if (currentHero == 2) {
			if (!armageddonMode) {
				if (skill1open)
					skill1hero2.CloseSkill ();
				if (skill2open)
					skill2hero2.CloseSkill ();
				if (skill3open)
					skill3hero2.CloseSkill ();
			}
		} else if (currentHero == 3) {
			if (!armageddonMode) {
				if (skill1open)
					skill1hero3.CloseSkill ();
				if (skill2open)
					skill2hero3.CloseSkill ();
				if (skill3open)
					skill3hero3.CloseSkill ();
			}
		} else if (currentHero == 4) {
			if (!armageddonMode) {
				if (skill1open)
					skill1hero4.CloseSkill ();
				if (skill2open)
					skill2hero4.CloseSkill ();
				if (skill3open)
					skill3hero4.CloseSkill ();
			}
		} else if (currentHero == 5) {
			if (!armageddonMode) {
				if (skill1open)
					skill1hero5.CloseSkill ();
				if (skill2open)
					skill2hero5.CloseSkill ();
				if (skill3open)
					skill3hero5.CloseSkill ();
			}
		}
	}

	/// <summary>
	/// Reverse of BlockSkills. It reopens only the skills whose skillNopen flag is true, so a skill
	/// that was never opened stays closed.
	/// </summary>
	public void UnblockSkills() {
		isSkillsClosed = false;
		if (currentHero == 1) {
			if (!armageddonMode) {
				if (skill1open)
					skill1hero1.OpenSkill ();
				if (skill2open)
					skill2hero1.OpenSkill ();
				if (skill3open)
					skill3hero1.OpenSkill ();
			}
		} else if (currentHero == 2) {
			if (!armageddonMode) {
				if (skill1open)
					skill1hero2.OpenSkill ();
				if (skill2open)
					skill2hero2.OpenSkill ();
				if (skill3open)
					skill3hero2.OpenSkill ();
			}
		} else if (currentHero == 3) {
			if (!armageddonMode) {
				if (skill1open)
					skill1hero3.OpenSkill ();
				if (skill2open)
					skill2hero3.OpenSkill ();
				if (skill3open)
					skill3hero3.OpenSkill ();
			}
		} else if (currentHero == 4) {
			if (!armageddonMode) {
				if (skill1open)
					skill1hero4.OpenSkill ();
				if (skill2open)
					skill2hero4.OpenSkill ();
				if (skill3open)
					skill3hero4.OpenSkill ();
			}
		} else if (currentHero == 5) {
			if (!armageddonMode) {
				if (skill1open)
					skill1hero5.OpenSkill ();
				if (skill2open)
					skill2hero5.OpenSkill ();
				if (skill3open)
					skill3hero5.OpenSkill ();
			}
		}
	}

	/// <summary>
	/// Fills cardsSetup in a fixed order: hero, enemies, one spell, one trap, one consumable, then
	/// every cell still at 0. Each single placement draws random cells until it finds a 0 cell, so
	/// the grid needs a free cell for each of these placements.
	/// </summary>
	private void SetupCardTypes() {

		// Minimum enemy count is 3 in mode 1 and 6 otherwise.
		minEnemiesCount = gameMode == 1 ? 3 : 6;

		// Every cell starts at 0, the "unassigned" marker that the placement loops below test for.
		cardsSetup = new int[maxi, maxj];
		for (int i = 0; i < maxi; i++) {
			for (int j = 0; j < maxj; j++) {
				cardsSetup [i, j] = 0;
			}
		}

		//1 -- hero
		//2 -- barrel
		//3 -- coins
		//4 -- HP potion
		//5 -- trap
		//6 -- skeleton
		//7 -- skeleton
		//8 -- Boss
		//9 -- Shield
		//10 -- eye
		//11 -- Spider
		//12 -- Fire Spell
		//13 -- Chest
		//14 -- Energy Spell
		//15 -- Shield+
		//16 -- HP potion+
		//17 -- Bomb
		//18 -- Food1
		//19 -- Food2
		//20 -- Poison trap
		//21 -- BOSS2
		//22 -- Key Artefact
		//23 -- Heart Artefact
		//24 -- Ring Artefact
		//25 -- Poison Artefact
		//26 -- ice enemy
		//27 -- chest_mimik
		//28 -- barrel_mimik
		//29 -- shaman 
		//30 -- pudge
		//31 -- full armor
		//32 -- eggs
		//33 -- little crystals
		//34 -- medium  crystal
		//35 -- big crystal 
		//36 -- extra coins
		//37 -- extra coins2
		//38 - boss3
		//39 - boss4

		//40 -- bees
		//41 -- exp
		//42 -- gold artefact
		//43 -- light artefact
		//44 -- skill gold artefact
		//45 -- arcane bracer artefact
		//46 -- sheep
		//47 -- chest2
		//48 - goblin
		//49 - book
		//50 -- chestenemy
		//51 - boss5
		//52 - swordcard
		//53 - food 3
		//54 - imp
		//55 - boss goblin
		//56 - enemy mini crystal
		//57 - exp arte
		//58 - firepart arte
		//59 - mmeteor arte
		//60 - crystal arte
		//61 - lifest arte
		//62 - boss arte
		//63 - armor arte
		//64 - hp arte
		//65 - door
		//66 - altar
		//67 - boss 6 - crystal

		cardsSetup [playerx, playery] = HERO_ID;

		// After the hero is placed, 2–4 enemies are drawn in mode 1 and 5–9 otherwise, because the
		// int Range excludes its upper bound.
		int enemyCount = gameMode == 1 ? UnityEngine.Random.Range(2, 5) : UnityEngine.Random.Range(5, 10);
		for (int j = 0; j < enemyCount; j++) {
			bool fnd = false;
			// Draws random cells until one is still 0; occupied cells are drawn again and never
			// overwritten.
			while (!fnd) {
				int curx = UnityEngine.Random.Range(0, maxi);
				int cury = UnityEngine.Random.Range(0, maxj);
				if (cardsSetup [curx, cury] == 0) {
					fnd = true;
					// Splits 0–99 into four bands of 25: skeleton 1, skeleton 2, monster eye and
					// goblin. For example, genval 60 gives an eye.
					int genval = UnityEngine.Random.Range(0, 100);
					if (genval < 25) {
						cardsSetup [curx, cury] = SKELETON1_ID;
					} else {
						if (genval < 50) {
							cardsSetup [curx, cury] = SKELETON2_ID;
						} else {
							if (genval < 75) {
								cardsSetup [curx, cury] = MONSTER_EYE_ID;
							} else {
								cardsSetup [curx, cury] = GOBLIN1_ID;
							}
						}
					}
				}
			}
		}

		// Exactly one spell card, fire or energy with even odds; isSpellAlive records that a spell
		// is on the board.
		bool fnd1 = false;
		while (!fnd1) {
			int curx = UnityEngine.Random.Range(0, maxi);
			int cury = UnityEngine.Random.Range (0, maxj);
			if (cardsSetup[curx, cury] == 0) {
				isSpellAlive = true;
				fnd1 = true;
				// Range(1, 3) yields only 1 or 2, so one of the two branches always runs.
				int spellType = UnityEngine.Random.Range (1, 3);
				if (spellType == 1) {
					cardsSetup [curx, cury] = FIRE_SPELL_ID;
				} else if (spellType == 2) {
					cardsSetup [curx, cury] = ENERGY_SPELL_ID;
				}
			}
		}

		// Exactly one trap card, plain or poison with even odds.
		bool fnd2 = false;
		while (!fnd2) {
			int curx = UnityEngine.Random.Range(0, maxi);
			int cury = UnityEngine.Random.Range (0, maxj);
			if (cardsSetup[curx, cury] == 0) {
				fnd2 = true;
				int spellType = UnityEngine.Random.Range (1, 3);
				if (spellType == 1) {
					cardsSetup [curx, cury] = TRAP1_ID;
				} else if (spellType == 2) {
					cardsSetup [curx, cury] = POISON_TRAP_ID;
					// For hero 3, the poison trap is replaced by food 1 or food 2 at even odds.
					if (currentHero == 3) {
						int rfood = UnityEngine.Random.Range (1, 3);
						if (rfood == 1) {
							cardsSetup [curx, cury] = FOOD1_ID;
						} else 
							cardsSetup [curx, cury] = FOOD2_ID;
					}
				}
			}
		}

		// Exactly one consumable card, chosen evenly from six kinds: two HP potions, two foods and
		// two armors.
		bool fnd3 = false;
		while (!fnd3) {
			int curx = UnityEngine.Random.Range(0, maxi);
			int cury = UnityEngine.Random.Range (0, maxj);
			if (cardsSetup[curx, cury] == 0) {
				fnd3 = true;
				// Range(1, 7) yields 1–6, so newCardType is always set to one of the six kinds.
				int itemType = UnityEngine.Random.Range (1, 7);
				int newCardType = 0;
				if (itemType == 1) {
					newCardType = HP_POTION1_ID;
				} else if (itemType == 2) {
					newCardType = HP_POTION2_ID;
				} else if (itemType == 3) {
					newCardType = FOOD1_ID;
				} else if (itemType == 4) {
					newCardType = FOOD2_ID;
				} else if (itemType == 5) {
					newCardType = ARMOR1_ID;
				} else if (itemType == 6) {
					newCardType = ARMOR2_ID;
				}
				// For hero 3, food is swapped for a poison trap, the reverse of the trap swap
				// above.
				if (currentHero == 3) {
					if (newCardType == FOOD1_ID || newCardType == FOOD2_ID) {
						newCardType = POISON_TRAP_ID;
					}
				}
				cardsSetup [curx, cury] = newCardType;
			}
		}

		// Every cell still at 0 becomes coins, barrel or an exp potion, so no cell is left empty.
		for (int i = 0; i < maxi; i++) {
			for (int j = 0; j < maxj; j++) {
				if (cardsSetup [i, j] == 0) {
					int newCardType = UnityEngine.Random.Range (0, 100);
					// Below 65 gives coins; within that, 80% are COINS_ID and 20% are COINS2_ID. A
					// roll of 65–84 gives a barrel.
					if (newCardType < 65) {
						int newGold = UnityEngine.Random.Range (0, 100);
						if (newGold < 80) {
							cardsSetup [i, j] = COINS_ID;
						} else {
							cardsSetup [i, j] = COINS2_ID;
						}
					} else {
						if (newCardType < 85) {
							cardsSetup [i, j] = BARREL_ID;
						} else {
							// Rolls of 85–99 place an exp potion only while isExpAlive is false,
							// so at most one appears in this pass. Later rolls in that band become
							// plain coins.
							if (!isExpAlive) {
								isExpAlive = true;
								cardsSetup [i, j] = POTION_EXP;
							} else
								cardsSetup [i, j] = COINS_ID;
						}
					}
				}
			}
		}
		// Plays the shuffle sound once the whole plan is filled.
		AudioManager.instance.PlaySound("Shuffle");
	}

	/// <summary>
	/// Unity calls this when the app loses or regains focus on mobile.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		// Only the pause event is handled, and only when the game is not already paused, so focus
		// changes do not stack menus. Resuming the app does nothing here.
		if (pause) {
			if (!isPaused) {
				HideUI();
				GameObject go = Instantiate (optionsMenu);
				go.GetComponent<OptionsMenu> ().type = 2;
			}
		}
	}

	/// <summary>
	/// Hits each existing orthogonal neighbour of (_x, _y): it shows a label, then passes a reduced
	/// value to the neighbour's setHP. Missing cells and cells outside the grid are skipped.
	/// </summary>
	private void PoisonCloud(int _x, int _y) {
		if (_y > 0) {
			if (cards[_x, _y - 1] != null) {
				ShowLabels(3, true, _x, _y - 1, false);
				BaseCard c = cards [_x, _y - 1].GetComponent<BaseCard> ();
				// The new value is the card's value minus 3, but never below 1. For example, 7
				// gives 4, 3 gives 0 and becomes 1, and 1 gives -2 and becomes 1.
				int cDamage = c.value - 3;
				if (cDamage <= 0) {
					cDamage = 1;
				}
				c.setHP (cDamage, true, false);
			}
		}
		if (_y < (maxi - 1)) {
			if (cards[_x, _y + 1] != null) {
				ShowLabels(3, true, _x, _y + 1, false);
				BaseCard c = cards [_x, _y + 1].GetComponent<BaseCard> ();
				int cDamage = c.value - 3;
				if (cDamage <= 0) {
					cDamage = 1;
				}
				c.setHP (cDamage, true, false);
			}
		}
		// The horizontal neighbours are checked in the same way as the vertical ones, with the
		// same minus 3 value floored at 1.
		if (_x > 0) {
			if (cards[_x - 1, _y] != null) {
				ShowLabels(3, true, _x - 1, _y, false);
				BaseCard c = cards [_x - 1, _y].GetComponent<BaseCard> ();
				int cDamage = c.value - 3;
				if (cDamage <= 0) {
					cDamage = 1;
				}
				c.setHP (cDamage, true, false);
			}
		}
		if (_x < (maxi - 1)) {
			if (cards[_x + 1, _y] != null) {
				ShowLabels(3, true, _x + 1, _y, false);
				BaseCard c = cards [_x + 1, _y].GetComponent<BaseCard> ();
				int cDamage = c.value - 3;
				if (cDamage <= 0) {
					cDamage = 1;
				}
				c.setHP (cDamage, true, false);
			}
		}
	}

}
