// The "Game3x3" and "Game4x4" scenes: CardManager, its UI objects, the card prefabs and the run's menus.
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>CardManager's card prefab fields by the card script each carries (NewCard and the type ids;
		/// the book shows no number as ArmorCard skips type 49, the sword card shows one).</summary>
		static readonly (Type script, string fields)[] CardPrefabs = {
			(typeof(Hero1Card), "card1"), (typeof(Hero2Card), "hero2"), (typeof(Hero3Card), "hero3"), (typeof(Hero4Card), "hero4"),
			(typeof(ValkyrieCard), "valkyriePrafab"), (typeof(BoxCard), "barrel1"), (typeof(TrapCard), "trap1"),
			(typeof(GoldCard), "coins1 coins2 coins3 crystals1 crystals2 crystals3 swordcard"),
			(typeof(HPCard), "hpPotion1 hpPotion2 potionEXP"),
			(typeof(EnemyCard), "card2 card3 unit4 unit5 goblin1 imp_enemy_pf crystal_enemy_pf chestenemy enemy5 enemy8 enemy9"),
			(typeof(MimikCard), "enemy6 enemy7"), (typeof(BossCard), "boss1 boss2 boss3 boss4 boss5 boss_goblin_pf"),
			(typeof(ArmorCard), "shield1 shield2 shield3 book"), (typeof(FireCard), "fire1"), (typeof(LightningCard), "energy1"),
			(typeof(ChestCard), "chest1 chest2"), (typeof(BombCard), "bomb1"), (typeof(FoodCard), "food1 food2 food3"),
			(typeof(PoisonCard), "poison1"), (typeof(EggsCard), "eggs"), (typeof(BeeNestCard), "beeNest"), (typeof(AltarCard), "altar"),
			(typeof(ArtefactCard), "artefact1 artefact2 artefact3 artefact4 artefact5 artefact6 artefact7 artefact8 artefact9 artefact10 "
				+ "artefact11 artefact12 artefact13 artefact14 artefact15 artefact16"),
		};

		/// <summary>
		/// Builds a play scene for gameMode, which Register passes as 1 for "Game3x3" and 2 for
		/// "Game4x4". The camera is parented under CameraHolder, which carries ShakeTransform, so
		/// anything that moves the holder carries the camera along.
		/// </summary>
		static void Game(int gameMode, Camera camera)
		{
			var holder = Layout.Obj("CameraHolder", 0, 0);
			holder.Add<ShakeTransform>();
			camera.transform.SetParent(holder.transform);

			var cm = Layout.Obj("CardManager", 0, 0).Add<CardManager>();
			cm.gameMode = gameMode;
			// cards are spaced distx/disty apart (initStats); each takes most of its slot
			var cardSize = gameMode == 1 ? new Vector2(2.1f, 2.6f) : new Vector2(1.6f, 2f);
			var landFX = Layout.Prefab("landFX");
			var dissolver = Layout.Prefab("dissolver");
			dissolver.Add<DestroyCard>();
			// Each space-separated field name becomes its own prefab, named after the field and
			// carrying that row's card script, and all of them share one landFX and one dissolver
			// prefab. Set silently skips names that CardManager has no public field for.
			foreach (var (script, fields) in CardPrefabs)
				foreach (var field in fields.Split(' '))
					Set(cm, field, Card(field, script, cardSize, landFX, dissolver));

			// UI of the run
			var gold = Layout.Skeleton("GoldUI", -2.26f, 5.8f).Add<GoldUI>();
			// Both texts are children of GoldUI, so they move and hide with it.
			gold.coinsText = Layout.Text("coins", -2f, 5.8f, gold.transform);
			gold.coinsX = Layout.Text("coinsX", -1.4f, 5.8f, gold.transform);
			cm.coinsText = gold;
			cm.expText = Layout.Skeleton("ExpUI", 0.7f, 5.8f).Add<ExpUI>();
			cm.expText.expText = Layout.Text("exp", 0.7f, 5.8f, cm.expText.transform);
			cm.bossObjects = Layout.Skeleton("BossUI", 0, 4.9f);
			cm.bossTextUI = Layout.Text("bossCount", 0, 4.9f, cm.bossObjects.transform);
			var exit = Layout.Button("ExitUI", 3.15f, 5.9f);
			var exitUI = exit.Add<ExitButtonUI>();
			exitUI.type = 1;
			// The same options menu object goes to both ExitButtonUI and CardManager.
			exitUI.optionsMenu = cm.optionsMenu = OptionsMenu();
			cm.exitBtn = exit;
			var artefacts = Layout.Obj("ArtefactsSmall", 0, -4.9f).Add<ArtefactsSmall>();
			artefacts.icons = new GameObject[16];
			// Sixteen icons are spaced 0.4 apart from x = -3, so icon 16 (i = 15) sits at x = 3.
			for (int i = 0; i < 16; i++) artefacts.icons[i] = Layout.Skeleton("artefact_icon" + (i + 1), -3f + i * 0.4f, -4.9f, artefacts.transform);
			cm.artefactUI = artefacts;
			// The camera lock and both backgrounds start inactive and are not drawn until
			// activated.
			cm.cameraLock = Inactive(Layout.Obj("cameraLock", 0, 0));
			cm.backtop = Inactive(Layout.Obj("backtop", 0, 6.4f));
			cm.backbot = Inactive(Layout.Obj("backbot", 0, -6.4f));

			// prefabs the run shows
			cm.labels = SkeletonPrefab<Labels>("Labels");
			cm.bigLabel = SkeletonPrefab<BigLabel>("BigLabel");
			// The BigLabel prefab carries a Labels component as well as BigLabel.
			cm.bigLabel.Add<Labels>();
			cm.coin_text_pf = SkeletonPrefab<CoinTextPop>("CoinTextPop");
			cm.descInfoPrefab = SkeletonPrefab<DescInfo>("DescInfo");
			cm.meteor = SkeletonPrefab<Meteor>("Meteor");
			cm.fireBall = SkeletonPrefab<PSFollowPath>("FireBall");
			cm.lightningUp = SkeletonPrefab<Subemit>("LightningUp");
			cm.lightningDown = SkeletonPrefab<Subemit>("LightningDown");
			cm.lightningLeft = SkeletonPrefab<Subemit>("LightningLeft");
			cm.lightningRight = SkeletonPrefab<Subemit>("LightningRight");
			cm.fireLinearFX = SkeletonPrefab<FireballLinear>("FireLinearFX");
			var tutorial = SkeletonPrefab<Tutorial>("Tutorial");
			// The tutorial arrows are an inactive child of the tutorial prefab, so copies of the
			// prefab start with them hidden.
			tutorial.GetComponent<Tutorial>().arrows = Inactive(Layout.Skeleton("arrows", 0, -3.59f, tutorial.transform));
			cm.tutorial = tutorial;
			cm.lockGame = LockGame();
			cm.lvlupMenu = SkeletonPrefab<Lvlupmenu>("Lvlupmenu");
			// The level-up buttons get 2 × 1 colliders and are reached only by name. Fill runs
			// after them, so it adds objects only for Lvlupmenu fields that are still unset.
			Layout.Button("left_button", -1.3f, -1.5f, cm.lvlupMenu.transform, 2f, 1f);
			Layout.Button("right_button", 1.3f, -1.5f, cm.lvlupMenu.transform, 2f, 1f);
			Layout.Fill(cm.lvlupMenu.GetComponent<Lvlupmenu>(), cm.lvlupMenu.transform);
			cm.endGameMenu = EndGameMenu();

			// the heroes' skill buttons, tapped by tag
			var sheep = Card("sheepCard", typeof(SheepCard), cardSize, landFX, dissolver);
			var sheepSmall = Card("sheepCard_s", typeof(SheepCard), new Vector2(1.6f, 2f), landFX, dissolver);
			// Five heroes times three skills make 15 prefabs. Hero 1's are named Skill1 to Skill3
			// and the others Hero2Skill1 and so on, and the same name picks the script type from
			// CardManager's assembly.
			for (int hero = 1; hero <= 5; hero++)
				for (int s = 1; s <= 3; s++)
				{
					var name = hero == 1 ? "Skill" + s : "Hero" + hero + "Skill" + s;
					var skill = Layout.Prefab(name);
					// The three skills of a hero sit at x = -1.63, 0 and 1.63, all at y = -5.91.
					skill.transform.position = new Vector3(-1.63f + (s - 1) * 1.63f, -5.91f, 0);
					// The tags run "Skill", "Skill2", "Skill3", so the first skill's tag has no
					// number.
					skill.tag = s == 1 ? "Skill" : "Skill" + s;
					skill.Add<BoxCollider2D>().size = new Vector2(1.4f, 1.2f);
					skill.Add<SkeletonAnimation>();
					var c = skill.AddComponent(typeof(CardManager).Assembly.GetType(name));
					Set(c, "sheepCard", sheep);
					Set(c, "sheepCard_s", sheepSmall);
					if (c is Hero5Skill3 h5) h5.bonusText = Layout.Obj("bonusText", skill.transform.position.x, -5.4f, skill.transform).Add<TextMesh>();
					Layout.Fill(c, skill.transform);
					// Stores the prefab in the CardManager field of the form heroNskillM, e.g.
					// hero2skill3.
					Set(cm, "hero" + hero + "skill" + s, skill);
				}
			// Runs last, so it fills only the CardManager fields still unset, with objects placed
			// under a fresh "FX" prefab.
			Layout.Fill(cm, Layout.Prefab("FX").transform);
		}

		static GameObject Card(string name, Type script, Vector2 size, GameObject landFX, GameObject dissolver)
		{
			var g = Layout.Prefab(name);
			g.Add<SkeletonAnimation>();
			g.Add<MeshRenderer>();
			g.Add<BoxCollider2D>().size = size;
			var card = g.AddComponent(script);
			Set(card, "landFX", landFX);
			Set(card, "dissolver", dissolver);
			// Only card scripts with a public foodBuff field count as heroes here. They are tagged
			// "Player" and get inactive food and poison skeletons 1.6 below the card.
			if (script.GetField("foodBuff") != null)
			{
				g.tag = "Player";
				Set(card, "foodBuff", Inactive(Layout.Skeleton("foodBuff", 0, -1.6f, g.transform)).GetComponent<SkeletonAnimation>());
				Set(card, "poisonBuff", Inactive(Layout.Skeleton("poisonBuff", 0, -1.6f, g.transform)).GetComponent<SkeletonAnimation>());
			}
			// Fill comes after the explicit Set calls, so landFX, dissolver and the buffs are not
			// overwritten.
			Layout.Fill(card, g.transform);
			return g;
		}

		static GameObject OptionsMenu()
		{
			var g = SkeletonPrefab<OptionsMenu>("OptionsMenu");
			var menu = g.GetComponent<OptionsMenu>();
			// Given type 2 here, while SelectMenu's options menu gets type 1.
			menu.type = 2;
			Layout.Button("sounds_btn", -1.2f, 1.5f, g.transform);
			Layout.Button("music_btn", 1.2f, 1.5f, g.transform);
			Layout.Button("left_btn", -1.5f, 0, g.transform);
			Layout.Button("right_btn", 1.5f, 0, g.transform);
			// Only the two close buttons and the home button are stored in fields; the sound,
			// music and arrow buttons are reached by name.
			menu.close1btn = Layout.Button("close_1", 2.5f, 3.5f, g.transform);
			menu.close2btn = Layout.Button("close_2", 2.5f, 2.8f, g.transform);
			menu.homebtn = Layout.Button("home_btn", 0, -1.5f, g.transform);
			Layout.Fill(menu, g.transform);
			return g;
		}

		/// <summary>The chest's lock: it plays while Time.timeScale is 0, so its skeletons run on unscaled time.</summary>
		static GameObject LockGame()
		{
			var g = SkeletonPrefab<LockMiniGame>("LockMiniGame");
			var game = g.GetComponent<LockMiniGame>();
			game.followFX = Layout.Skeleton("followFX", 0, 0, g.transform);
			// hitFX1 to hitFX6 are set by field name and start inactive.
			for (int i = 1; i <= 6; i++) Set(game, "hitFX" + i, Inactive(Layout.Skeleton("hitFX" + i, 0, 0, g.transform)));
			// Only the root and followFX are switched to unscaled time; the hit effects keep the
			// default.
			foreach (var sk in new[] { g, game.followFX })
				sk.GetComponent<SkeletonAnimation>().unscaledTime = true;
			return g;
		}

		static GameObject EndGameMenu()
		{
			var g = SkeletonPrefab<EndGameMenu>("EndGameMenu");
			var menu = g.GetComponent<EndGameMenu>();
			Layout.Button("exit_button", -1.2f, -3f, g.transform, 2f, 1f);
			Layout.Button("x2_button", 1.2f, -3f, g.transform, 2f, 1f);
			var texts = new[] { "labels", "labels2", "level", "score", "bossesKilled", "goldEarned", "crystalsEarned" };
			// The first two texts sit at x = -1.5 and the rest at x = 1, and y drops by 0.5 from
			// 2.5, so the seventh lands at -0.5.
			for (int i = 0; i < texts.Length; i++) Set(menu, texts[i], Layout.Text(texts[i], i < 2 ? -1.5f : 1f, 2.5f - i * 0.5f, g.transform));
			Layout.Fill(menu, g.transform);
			return g;
		}

		/// <summary>
		/// Every menu and effect prefab built this way gets its SkeletonAnimation before its script
		/// T.
		/// </summary>
		static GameObject SkeletonPrefab<T>(string name) where T : Component, new()
		{
			var g = Layout.Prefab(name);
			g.Add<SkeletonAnimation>();
			g.Add<T>();
			return g;
		}

		static GameObject Inactive(GameObject g)
		{
			g.SetActive(false);
			return g;
		}

		/// <summary>Sets the inspector field of that name, if the script has one.</summary>
		static void Set(Component c, string field, object value)
		{
			// GetField without flags finds only public fields, and a missing field leaves the
			// component untouched.
			c.GetType().GetField(field)?.SetValue(c, value);
		}
	}
}
