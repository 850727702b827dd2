// The "SelectMenu" scene: SelectManager, its buttons, heroes, shop items, dungeon button and menu prefabs.
// Hero page with the camera at (0,0), shop with it at (0,1.28), dungeon/artefact page at (0,-12.81); buttons that
// SetPositions moves start where it puts them for this screen. Menus open over the hidden page, their "close" on a free spot.
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Lays out the select screen around SelectManager, with curState set to 1. Hero page
		/// objects sit near y = 0 and dungeon page objects from y = -6.9 down, and every object is
		/// created at the scene root unless a parent is given.
		/// </summary>
		static void SelectMenu()
		{
			var g = Layout.Obj("SelectManager", 0, 0);
			var sm = g.Add<SelectManager>();
			sm.curState = 1;
			// Shorthand for a tappable button whose collider defaults to 1 × 0.6.
			GameObject B(string name, float x, float y, Transform parent = null, float w = 1f, float h = 0.6f) { return Layout.Button(name, x, y, parent, w, h); }
			SkeletonAnimation Sk(GameObject o) { return o.GetComponent<SkeletonAnimation>(); }
			GameObject Hidden(GameObject o) { o.SetActive(false); return o; }
			// Badges are skeletons carrying NewBtnPop and start inactive.
			GameObject Badge(string name, float x, float y) { var b = Layout.Skeleton(name, x, y); b.Add<NewBtnPop>(); return Hidden(b); }

			// Hero page
			sm.backButton = B("BackButton", -3.6f, 5.5f);
			sm.options1Btn = B("Options1Btn", 3.15f, 5.9f);
			sm.questBtn = B("QuestBtn", -3.6f, 3.1f);
			sm.achievementsBtn = B("AchievementsBtn", -3.6f, 1.4f);
			sm.shopBtn = B("ShopBtn", 3.6f, 3f);
			sm.passivesBtn = B("PassivesBtn", 3.6f, 1.5f);
			sm.newMissionsBtn = Badge("new missions", -3.2f, 3.4f);
			sm.newAchievementsBtn = Badge("new achievements", -3.2f, 1.7f);
			sm.newShopBtn = Badge("new shop", 3.2f, 3.3f);
			sm.newSkillsBtn = Badge("new passives", 3.2f, 1.8f);
			sm.goldcryUI = Layout.Obj("goldcryUI", 0, 5.9f);
			sm.coins = Layout.Text("coins", -1f, 5.9f, sm.goldcryUI.transform);
			sm.crystals = Layout.Text("crystals", 1f, 5.9f, sm.goldcryUI.transform);
			sm.i_skillsBtn = Sk(B("i_skillsBtn", 0.6f, 4.3f));
			sm.i_infoBtn = Sk(B("i_infoBtn", 1.8f, 4.3f));
			sm.i_exitBtn = Sk(B("i_exitBtn", 3f, 4.3f));
			sm.heroInfo = Sk(Layout.Skeleton("heroInfo", 0, 3.4f));
			sm.heroInfoUI = Layout.Text("heroInfoUI", 0.4f, 3.6f, sm.heroInfo.transform);
			sm.perk1UI = Layout.Text("perk1UI", 0.4f, 3.1f, sm.heroInfo.transform);
			sm.perk2UI = Layout.Text("perk2UI", 0.4f, 2.6f, sm.heroInfo.transform);
			sm.perk3UI = Layout.Text("perk3UI", 0.4f, 2.6f, sm.heroInfo.transform);
			sm.skillsInfo = Sk(Layout.Skeleton("skillsInfo", 0, 3f));
			sm.skill1UI = Layout.Text("skill1UI", 0, 3.6f, sm.skillsInfo.transform);
			sm.skill2UI = Layout.Text("skill2UI", 0, 3f, sm.skillsInfo.transform);
			sm.skill3UI = Layout.Text("skill3UI", 0, 2.4f, sm.skillsInfo.transform);
			// Hiding scoreInfo hides all six score texts placed under it.
			sm.scoreInfo = Hidden(Layout.Obj("scoreInfo", 0, 3f));
			var score = sm.scoreInfo.transform;
			sm.s_labels = Layout.Text("s_labels", -1f, 3f, score);
			sm.s_maxLvl = Layout.Text("s_maxLvl", 1f, 3.75f, score);
			sm.s_maxScore = Layout.Text("s_maxScore", 1f, 3.45f, score);
			sm.s_bossesKilled = Layout.Text("s_bossesKilled", 1f, 3.15f, score);
			sm.s_totalDeaths = Layout.Text("s_totalDeaths", 1f, 2.85f, score);
			sm.s_goldEarned = Layout.Text("s_goldEarned", 1f, 2.55f, score);
			sm.s_crystalsEarned = Layout.Text("s_crystalsEarned", 1f, 2.25f, score);
			var heroes = new Hero1Select[5];
			var names = new[] { "Hero1", "Hero2", "Hero3", "Hero4", "Valkyrie" };
			// All five hero skeletons stand at (0, 0.5), and each carries Hero1Select whatever its
			// index.
			for (int i = 0; i < 5; i++) heroes[i] = Layout.Skeleton(names[i], 0, 0.5f).Add<Hero1Select>();
			sm.hero1anim = Sk(heroes[0].gameObject);
			sm.hero2anim = Sk(heroes[1].gameObject);
			sm.hero3anim = Sk(heroes[2].gameObject);
			sm.hero4anim = Sk(heroes[3].gameObject);
			sm.hero5anim = Sk(heroes[4].gameObject);
			sm.comingSoonAnim = Sk(Layout.Skeleton("comingSoon", 0, 0.5f));
			sm.heroLeftBtn = B("HeroLeftBtn", -2.47f, -0.5f);
			sm.heroRightBtn = B("HeroRightBtn", 2.47f, -0.5f);
			sm.startBtn = B("Start Button", 0, -4.6f);
			// The buy button shares the start button's spot and starts hidden, as does its price
			// text under it.
			sm.buybtn = Hidden(B("Buy Button", 0, -4.6f));
			sm.heroprice = Layout.Text("heroprice", 0, -4.6f, sm.buybtn.transform);
			var items = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				// The three shop items sit at x = -2.3, 0 and 2.3 with 2 × 1.4 colliders and start
				// hidden. Each one holds all five heroes.
				items[i] = Hidden(B("ShopItem" + (i + 1), -2.3f + 2.3f * i, -2.8f, null, 2f, 1.4f));
				var item = items[i].Add<ShopItem>();
				item.hero1 = heroes[0]; item.hero2 = heroes[1]; item.hero3 = heroes[2]; item.hero4 = heroes[3]; item.hero5 = heroes[4];
			}
			sm.shopItem1 = items[0]; sm.shopItem2 = items[1]; sm.shopItem3 = items[2];

			// Dungeon page: pre-run artefacts, modes and the dungeon button
			sm.options2Btn = B("Options2Btn", 3.15f, -6.9f);
			sm.upButton = B("UpButton", -3.6f, -7.35f);
			sm.goldcryUI2 = Layout.Obj("goldcryUI2", 0, -7.2f);
			sm.coins2 = Layout.Text("coins2", -1f, -7.2f, sm.goldcryUI2.transform);
			sm.crystals2 = Layout.Text("crystals2", 1f, -7.2f, sm.goldcryUI2.transform);
			sm.artInfoAnim = Sk(Layout.Skeleton("artInfo", 0, -8.3f));
			sm.artefact1icon = B("Artefact_icon 1", -1.6f, -9.6f);
			sm.artefact2icon = B("Artefact_icon 2", 0, -9.6f);
			sm.artefact3icon = B("Artefact_icon 3", 1.6f, -9.6f);
			sm.artefactBtn1 = B("Artefact1Btn", -1.6f, -10.8f);
			sm.artefactBtn2 = B("Artefact2Btn", 0, -10.8f);
			sm.artefactBtn3 = B("Artefact3Btn", 1.6f, -10.8f);
			sm.slot1Text = Layout.Text("slot1Text", -1.6f, -10.8f, sm.artefactBtn1.transform);
			sm.slot2Text = Layout.Text("slot2Text", 0, -10.8f, sm.artefactBtn2.transform);
			sm.slot3Text = Layout.Text("slot3Text", 1.6f, -10.8f, sm.artefactBtn3.transform);
			sm.rerollButton = B("RerollButton", 3.05f, -12.8f);
			sm.dungeonButton = B("DungeonButton", 0, -14.8f, null, 3f, 2f);
			// The dungeon button carries DungeonSelect with curState 1 and a 3 × 2 collider.
			sm.dungeonButton.Add<DungeonSelect>().curState = 1;
			sm.modeLeftBtn = B("ModeLeftBtn", -2.7f, -14.8f);
			sm.modeRightBtn = B("ModeRightBtn", 2.7f, -14.8f);

			// Menu prefabs (copied by Instantiate; each closes through its "close" at a spot free on the page below)
			GameObject Menu<T>(string name, params (string name, float x, float y)[] buttons) where T : MonoBehaviour, new()
			{
				var p = Layout.Prefab(name);
				p.Add<SkeletonAnimation>();
				p.Add<T>();
				foreach (var b in buttons) B(b.name, b.x, b.y, p.transform);
				return p;
			}
			sm.optionsMenu = Menu<OptionsMenu>("OptionsMenu", ("sounds_btn", -1.2f, 1.5f), ("music_btn", 1.2f, 1.5f), ("left_btn", -1.2f, 0),
				("right_btn", 1.2f, 0), ("close_1", 0, 5.2f), ("close_2", -1.2f, -1.5f), ("home_btn", 1.2f, -1.5f));
			var options = sm.optionsMenu.GetComponent<OptionsMenu>();
			options.type = 1;
			// The background is added after the seven buttons, so child indexes 4, 5 and 6 still
			// refer to close_1, close_2 and home_btn.
			options.background = Layout.Obj("background", 0, 0, sm.optionsMenu.transform);
			options.close1btn = sm.optionsMenu.transform.GetChild(4).gameObject;
			options.close2btn = sm.optionsMenu.transform.GetChild(5).gameObject;
			options.homebtn = sm.optionsMenu.transform.GetChild(6).gameObject;
			// Each "get" button sits 2 below the one before it, from y = 2.4 down to -1.6, with
			// "close" at the top.
			sm.missionsMenu = Menu<Missions>("MissionsMenu", ("get1", 1.8f, 2.4f), ("get2", 1.8f, 0.4f), ("get3", 1.8f, -1.6f), ("close", 0, 5.2f));
			sm.missionsMenu.GetComponent<Missions>().back1 = Layout.Obj("back1", 0, 0, sm.missionsMenu.transform);
			// The six icons form a 3 × 2 grid 1.8 apart, at y = 2.4 and 1.2.
			sm.passivesMenu = Menu<PassivesMenu>("PassivesMenu", ("icon1", -1.8f, 2.4f), ("icon2", 0, 2.4f), ("icon3", 1.8f, 2.4f),
				("icon4", -1.8f, 1.2f), ("icon5", 0, 1.2f), ("icon6", 1.8f, 1.2f), ("buybtn", 0, -2.2f), ("close", 0, 5.2f));
			var passives = sm.passivesMenu.GetComponent<PassivesMenu>();
			passives.back1 = Layout.Obj("back1", 0, 0, sm.passivesMenu.transform);
			// The info text is added after the buttons and back1, so it does not shift their child
			// indexes.
			passives.infoText = Layout.Text("infoText", 0, -0.8f, sm.passivesMenu.transform);
			sm.achievementsMenu = Menu<AchievementsMenu>("AchievementsMenu", ("close", 0, 5.2f));
			sm.achievementsMenu.GetComponent<AchievementsMenu>().back1 = Layout.Obj("back1", 0, 0, sm.achievementsMenu.transform);
		}
	}
}
