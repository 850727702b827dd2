// Hero-select jobs S1–S11 through the host's "SelectMenu" scene (reached from "Menu" by "start btn"), and the rules
// they rest on: hero, artefact, shop and passive prices and locks, the single reroll, mission rewards, what is saved.
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test arranges GameValues in a callback before "start btn" is tapped, so hero select
	/// opens with them. It then drives the screen by taps, swipes and keys and checks the fields,
	/// the shown texts and data.json.
	/// </summary>
	public class SelectTests : GameTest
	{
		/// <summary>
		/// A fixed seed per test makes artefact rerolls and mission draws repeat from run to run.
		/// </summary>
		public SelectTests() { UnityEngine.Random.InitState(9); }

		SelectManager Select { get { return SelectManager.Instance; } }

		/// <summary>From the main menu's "start btn" (no daily reward due) to hero select, with the values arranged first.</summary>
		void Enter(Action<GameValues> arrange = null)
		{
			Game.Wait(3f);
			Values.canDailyReward = false;
			// The callback runs after the daily reward is switched off and before the tap that
			// opens hero select.
			arrange?.Invoke(Values);
			Tap("start btn");
			Game.Wait(2f);
			Assert.Equal("SelectMenu", Engine.ActiveScene);
		}

		/// <summary>"BackButton" to the main menu and in again.</summary>
		void Reenter(Action<GameValues> arrange)
		{
			Tap("BackButton");
			Game.Wait(1f);
			Assert.Equal("Menu", Engine.ActiveScene);
			Enter(arrange);
		}

		void TapWait(string name, float seconds = 0.6f) { Tap(name); Game.Wait(seconds); }
		string Text(string name) { return Game.Find(name).GetComponent<Text>().text; }
		bool Shown(string name) { return Game.Find(name) != null; }
		/// <summary>
		/// Name of the animation playing on that Spine track, or null when the track is empty.
		/// </summary>
		string Track(string name, int track) { return Game.Find(name).GetComponent<SkeletonAnimation>().AnimationState.GetCurrent(track)?.Animation.Name; }
		/// <summary>
		/// needGenerate false keeps the three arranged artefacts instead of drawing new ones; the
		/// price checks below rely on this.
		/// </summary>
		void Fixed(GameValues v, int a, int b, int c) { v.needGenerate = false; v.slot1art = a; v.slot2art = b; v.slot3art = c; }

		[Fact]
		public void S1_BrowseHeroesAndInfoTabs()
		{
			Enter(v => v.knightMaxLvl = 7);
			TapWait("HeroRightBtn");
			// The right arrow goes from hero 1 to 2, a left swipe to 3, a right swipe back to 2,
			// and the left arrow to 1.
			Assert.Equal(2, Values.curHero);
			Assert.Contains("WEREWOLF", Text("heroInfoUI"));
			Game.Swipe("left");
			Game.Wait(0.6f);
			Assert.Equal(3, Values.curHero);
			Game.Swipe("right");
			Game.Wait(0.6f);
			TapWait("HeroLeftBtn");
			Assert.Equal(1, Values.curHero);
			Tap("i_skillsBtn");
			Assert.NotEmpty(Text("skill1UI"));
			// The skills tab hides the info button. Exit brings back the hero text, and the info
			// tab shows the arranged max level.
			Assert.False(Shown("i_infoBtn"));
			Tap("i_exitBtn");
			Assert.Contains("knight", Text("heroInfoUI"));
			Tap("i_infoBtn");
			Assert.Equal("7", Text("s_maxLvl"));
			Tap("i_exitBtn");
			Assert.True(Shown("i_skillsBtn") && !Shown("s_maxLvl"));
		}

		[Fact]
		public void S2_BuyHeroesWithCoinsAndCrystals()
		{
			Enter(v => { v.curCoins = 100000; v.curCrystals = 2000; });
			TapWait("HeroRightBtn");
			Assert.Equal("100000", Text("heroprice"));
			Tap("Buy Button");
			// Hero 2 costs all 100000 coins, and buying it also sets A1.
			Assert.True(Values.hero2unlock && Values.A1);
			Assert.Equal(0, Values.curCoins);
			Assert.True(Shown("Start Button") && !Shown("Buy Button"));
			TapWait("HeroLeftBtn");
			TapWait("HeroLeftBtn");
			// Two lefts from hero 2 pass hero 1 and wrap to hero 4, priced at 3000 crystals. With
			// 2000 crystals it stays locked, and one more left reaches hero 5 at exactly 2000.
			Assert.Equal("3000", Text("heroprice"));
			Tap("Buy Button");
			Assert.False(Values.hero4unlock);
			Assert.Equal(2000, Values.curCrystals);
			TapWait("HeroLeftBtn");
			Tap("Buy Button");
			Assert.True(Values.hero5unlock);
			Assert.Equal(0, Values.curCrystals);
		}

		[Fact]
		public void HeroPricesCurrenciesAndUnlocks()
		{
			Enter(v => v.curHero = 3);
			// The arranged hero 3 is not kept: select opens on hero 1, so the loop starts there.
			Assert.Equal(1, Values.curHero);
			// Maps a hero number to its unlock flag; hero 1 counts as always unlocked.
			Func<int, bool> unlocked = h => new[] { true, Values.hero2unlock, Values.hero3unlock, Values.hero4unlock, Values.hero5unlock }[h - 1];
			// The right arrow walks 1, 2, 3, 5, 4. Heroes 2 and 3 cost coins; 5 and 4 cost
			// crystals.
			foreach (var (hero, price, coins) in new[] { (2, 100000, true), (3, 150000, true), (5, 2000, false), (4, 3000, false) })
			{
				TapWait("HeroRightBtn");
				Assert.Equal(hero, Values.curHero);
				Assert.Equal(price.ToString(), Text("heroprice"));
				// Each price is tried one short, which must fail, then exact, which must buy,
				// leave that currency at 0 and leave the other currency's 1000000 untouched.
				Values.curCoins = coins ? price - 1 : 1000000;
				Values.curCrystals = coins ? 1000000 : price - 1;
				Tap("Buy Button");
				Assert.False(unlocked(hero));
				if (coins) Values.curCoins++; else Values.curCrystals++;
				Tap("Buy Button");
				Assert.True(unlocked(hero));
				Assert.Equal(0, coins ? Values.curCoins : Values.curCrystals);
				Assert.Equal(1000000, coins ? Values.curCrystals : Values.curCoins);
			}
		}

		[Fact]
		public void S3_DungeonPageModesAndBack()
		{
			Enter();
			TapWait("Start Button", 1f);
			// "Start Button" moves the camera to the dungeon page below. "UpButton" brings it back
			// to y 0 with select state 1.
			Assert.Equal(new Vector3(0, -12.81f, -10), Camera.main.transform.position);
			var dungeon = Game.Find("DungeonButton").GetComponent<DungeonSelect>();
			TapWait("ModeRightBtn");
			Assert.Equal(2, dungeon.curState);
			TapWait("ModeLeftBtn");
			Assert.Equal(1, dungeon.curState);
			Game.Swipe("left");
			Game.Wait(0.6f);
			Assert.Equal(2, dungeon.curState);
			TapWait("UpButton", 1f);
			Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
			Assert.Equal(1, Select.curState);
		}

		[Fact]
		public void S4_DungeonButtonSavesAndStartsTheRun()
		{
			Advertisement.SetAdReadyForTest(false);
			// Worked: 1000 coins minus artefact 3's price of 750 in slot 1 leaves the 250 that is
			// saved when mode 2 starts Game4x4.
			Enter(v => { v.curCoins = 1000; Fixed(v, 3, 9, 12); });
			TapWait("Start Button", 1f);
			Tap("Artefact1Btn");
			TapWait("ModeRightBtn");
			Tap("DungeonButton");
			// Steps up to 180 frames until the scene leaves SelectMenu.
			for (int i = 0; i < 180 && Engine.ActiveScene == "SelectMenu"; i++) Game.Frame();
			Assert.Equal("Game4x4", Engine.ActiveScene);
			var saved = Saved();
			Assert.True(saved.artefact3 && saved.slot1open);
			Assert.Equal(250, saved.curCoins);
		}

		[Fact]
		public void S5_BuyArtefactsRerollOnceAndInspect()
		{
			Enter(v => { v.curCoins = 5500; Fixed(v, 3, 9, 12); });
			TapWait("Start Button", 1f);
			Tap("Artefact_icon 3");
			Assert.Equal("3x3_click", Track("Artefact_icon 3", 1));
			Assert.Equal(0.786666691f, Game.Find("Artefact_icon 3").GetComponent<SkeletonAnimation>().AnimationState.GetCurrent(0).TrackTime);
			// Slot 2 holds artefact 9 at 2500, so 5500 coins become 3000.
			Tap("Artefact2Btn");
			Assert.True(Values.artefact9);
			Assert.Equal(3000, Values.curCoins);
			// The reroll keeps the bought slot's artefact 9 and uses up the only reroll. A second
			// tap changes nothing.
			Tap("RerollButton");
			var rolled = (Values.slot1art, Values.slot2art, Values.slot3art);
			Assert.Equal(9, rolled.Item2);
			Assert.False(Values.canReroll);
			Tap("RerollButton");
			Assert.Equal(rolled, (Values.slot1art, Values.slot2art, Values.slot3art));
			// slot 1 is the ad slot: no price, and the ad watched to the end gives its artefact for nothing
			Assert.Equal("", Text("slot1Text"));
			Tap("Artefact1Btn");
			// The ad is ready here (GameTest's constructor sets it), so slot 1 shows a rewarded ad
			// exactly once and opens without coins.
			Assert.Single(Reports, "ad shown: rewardedVideo");
			Assert.True(Values.slot1open && !Values.canAd);
			Assert.Equal(3000, Values.curCoins);
		}

		/// <summary>
		/// Entry n-1 is artefact n's price, for artefacts 1 to 16.
		/// </summary>
		static readonly int[] ArtefactPrices = { 1500, 2500, 750, 1000, 1500, 1500, 1500, 750, 2500, 1000, 1000, 2000, 2500, 750, 2000, 2000 };

		[Fact]
		public void ArtefactPricesAndTheSingleReroll()
		{
			Advertisement.SetAdReadyForTest(false);
			// first takes the values 1, 4, 7, 10, 13 and 16, with b and c capped at 16, so the
			// last pass shows artefact 16 three times. Together the six passes check all 16
			// prices.
			for (int first = 1; first <= 16; first += 3)
			{
				int a = first, b = Math.Min(first + 1, 16), c = Math.Min(first + 2, 16);
				if (first == 1) Enter(v => Fixed(v, a, b, c)); else Reenter(v => Fixed(v, a, b, c));
				Assert.Equal(new[] { a, b, c }.Select(n => ArtefactPrices[n - 1].ToString()), new[] { "slot1Text", "slot2Text", "slot3Text" }.Select(Text));
			}
			Reenter(v => { Fixed(v, 3, 9, 12); v.curCoins = 749; });
			TapWait("Start Button", 1f);
			// 749 coins are one short of artefact 3's 750, so the first tap must not buy.
			Tap("Artefact1Btn");
			Assert.False(Values.artefact3);
			Values.curCoins = 750;
			Tap("Artefact1Btn");
			Assert.True(Values.artefact3 && Values.slot1open);
			Tap("RerollButton");
			// After slot 1 is bought, the reroll keeps 3 in slot 1 and draws two new artefacts.
			// They differ from each other and from the old 9 and 12, and slot2p follows slot 2's
			// price.
			var rolled = new[] { Values.slot1art, Values.slot2art, Values.slot3art };
			Assert.Equal(3, rolled[0]);
			Assert.Equal(3, rolled.Distinct().Count());
			Assert.DoesNotContain(9, rolled);
			Assert.DoesNotContain(12, rolled);
			Assert.Equal(ArtefactPrices[rolled[1] - 1], Select.slot2p);
			Tap("RerollButton");
			Assert.Equal(rolled, new[] { Values.slot1art, Values.slot2art, Values.slot3art });
			// with slot 1 bought, slots 2 and 3 never roll the same artefact
			for (int i = 0; i < 30; i++)
			{
				// canReroll is forced back on so thirty draws can be sampled.
				Values.canReroll = true;
				Tap("RerollButton");
				Assert.Equal(3, new[] { Values.slot1art, Values.slot2art, Values.slot3art }.Distinct().Count());
			}
			TapWait("UpButton", 1f);
			Tap("BackButton");
			// Leaving through "UpButton" and then "BackButton" saves the used reroll.
			Assert.False(Saved().canReroll);
		}

		[Fact]
		public void WithNoAdReady_AFreeArtefactSlotOnlyWithNoAds()
		{
			Advertisement.SetAdReadyForTest(false);
			Enter(v => { Fixed(v, 3, 9, 12); v.NO_ADS = true; v.curCoins = 0; });
			TapWait("Start Button", 1f);
			// With NO_ADS and no ad ready, exactly one slot shows no price. It is taken with 0
			// coins, clears canAd and shows no ad.
			var free = new[] { 1, 2, 3 }.Single(n => Text("slot" + n + "Text") == "");
			Tap("Artefact" + free + "Btn");
			// The free slot's index picks which of artefacts 3, 9 and 12 must be owned.
			Assert.True(new[] { Values.artefact3, Values.artefact9, Values.artefact12 }[free - 1]);
			Assert.False(Values.canAd);
			Assert.DoesNotContain(Reports, r => r.StartsWith("ad shown"));
			TapWait("UpButton", 1f);
			Reenter(v => { v.NO_ADS = false; v.canAd = true; });
			// Re-entering with ads back on still leaves exactly two priced slots.
			Assert.Equal(2, new[] { 1, 2, 3 }.Count(n => Text("slot" + n + "Text") != ""));
		}

		[Fact]
		public void S6_ShopSellsValkyrieItemsForCrystals()
		{
			// item2open is arranged so item 2 can be bought. Items 1 and 2 use all 900 crystals,
			// and item 3 stays unbought.
			Enter(v => { v.curHero = 5; v.hero5unlock = true; v.hero5item2open = true; v.curCrystals = 900; });
			TapWait("ShopBtn", 1f);
			Assert.Equal(new Vector3(0, 1.28f, -10), Camera.main.transform.position);
			Tap("ShopItem1");
			Tap("ShopItem2");
			Assert.True(Values.hero5item1 && Values.hero5item2);
			Assert.Equal(0, Values.curCrystals);
			Assert.Equal("0", Text("crystals"));
			Assert.Equal(0.053333335f, Game.Find("Valkyrie").GetComponent<SkeletonAnimation>().AnimationState.GetCurrent(4).TrackTime);
			Assert.Equal("idle_axe", Track("Hero4", 3));
			Tap("ShopItem3");
			Assert.False(Values.hero5item3);
			TapWait("BackButton", 1f);
			Assert.False(Select.isShopActive || Shown("ShopItem1"));
			Assert.True(Saved().hero5item2);
		}

		[Fact]
		public void ShopLocksByHeroUnlockAndItemLevel()
		{
			Enter(v => v.curCrystals = 10000);
			TapWait("ShopBtn", 1f);
			TapWait("HeroRightBtn");
			// Hero 2 is still locked, so its item 1 must not sell.
			Tap("ShopItem1");
			Assert.False(Values.hero2item1);
			Values.hero2unlock = true;
			// After the unlock, item 2 still fails without hero2item2open. Items are bought 1, 2,
			// 3 as each is opened: 300, 600 and 1000 crystals.
			Tap("ShopItem2");
			Assert.False(Values.hero2item2);
			Tap("ShopItem1");
			Values.hero2item2open = true;
			Tap("ShopItem2");
			Tap("ShopItem3");
			Assert.False(Values.hero2item3);
			Values.hero2item3open = true;
			Tap("ShopItem3");
			Assert.True(Values.hero2item1 && Values.hero2item2 && Values.hero2item3);
			Assert.Equal(10000 - 300 - 600 - 1000, Values.curCrystals);
			Assert.Equal((2, 2, 2), (Values.hero2CurClaws, Values.hero2CurBelt, Values.hero2CurCape));
		}

		[Fact]
		public void S7_PassivesLevelUpForCoins()
		{
			Enter(v => v.curCoins = 5500);
			TapWait("PassivesBtn");
			Tap("buybtn");
			// Worked: the first two levels cost 1500 and 4000, which is exactly 5500. The third
			// tap finds 0 coins and fails, leaving level 2 with bonusGold 10.
			Tap("buybtn");
			Tap("buybtn");
			Assert.Equal((2, 10, 0), (Values.pSkill1, Values.bonusGold, Values.curCoins));
			Tap("icon2");
			Assert.Contains("0%</color> bonus exp", Text("infoText"));
			TapWait("close");
			Assert.True(Shown("PassivesBtn") && !Shown("buybtn"));
			Assert.Equal(2, Saved().pSkill1);
		}

		[Fact]
		public void PassiveCostsAndTheLevelTenCap()
		{
			var costs = new[] { 1500, 4000, 10000, 15000, 20000, 25000, 30000, 40000, 50000, 100000 };
			// Coins are one short of all ten costs, so the tenth buy fails at level 9 until one
			// coin is added.
			Enter(v => v.curCoins = costs.Sum() - 1);
			TapWait("PassivesBtn");
			Tap("icon3");
			for (int level = 0; level < 10; level++)
			{
				if (level == 9) { Tap("buybtn"); Assert.Equal(9, Values.pSkill3); Values.curCoins++; }
				int before = Values.curCoins;
				Tap("buybtn");
				Assert.Equal(costs[level], before - Values.curCoins);
			}
			Assert.Equal((10, 10, 0), (Values.pSkill3, Values.hpOnStart, Values.curCoins));
			// At level 10 another buy changes neither the level nor the 1000000 coins.
			Values.curCoins = 1000000;
			Tap("buybtn");
			Assert.Equal((10, 1000000), (Values.pSkill3, Values.curCoins));
		}

		[Fact]
		public void S8_ClaimCompletedMissions()
		{
			Enter(v => { v.curSkeletons = 30; v.curEnemiesDes = 50; v.curCoins = 0; });
			// These missions come from seed 9.
			Assert.Equal((1, 3, 2), (Values.mission1, Values.mission2, Values.mission3));
			TapWait("QuestBtn");
			TapWait("get1");
			TapWait("get2");
			TapWait("get3");
			// Three claims yield 1250 coins, yet mission 3 stays 2 and only two missions count as
			// complete.
			Assert.Equal(1250, Values.curCoins);
			Assert.Equal(2, Values.mission3);
			Assert.Equal(2, Values.a_missionsComplete);
			TapWait("close");
			Assert.True(Shown("QuestBtn") && !Shown("get1"));
			Assert.Equal(1250, Saved().curCoins);
		}

		[Fact]
		public void MissionRewardsResetProgressAndDrawNewMissions()
		{
			Enter(v =>
			{
				// Missions 9, 11 and 20 are arranged with their progress counters set.
				v.mission1 = 9; v.mission2 = 11; v.mission3 = 20;
				v.curChestsOpened = 10; v.curCrystalsCol = 25; v.curZombiesBlow = 5;
				v.curCoins = 0; v.curCrystals = 0;
			});
			TapWait("QuestBtn");
			TapWait("get1");
			TapWait("get2");
			TapWait("get3");
			// Claiming all three gives 75 crystals and 1200 coins and zeroes the three counters.
			// The new missions are distinct, lie in 1 to 20, and mission 1 differs from every old
			// one.
			Assert.Equal((75, 1200), (Values.curCrystals, Values.curCoins));
			Assert.Equal((0f, 0f, 0f), (Values.curChestsOpened, Values.curCrystalsCol, Values.curZombiesBlow));
			var missions = new[] { Values.mission1, Values.mission2, Values.mission3 };
			Assert.Equal(3, missions.Distinct().Count());
			Assert.All(missions, m => Assert.InRange(m, 1, 20));
			Assert.DoesNotContain(Values.mission1, new[] { 9, 11, 20 });
			Assert.NotEqual((11, 20), (Values.mission2, Values.mission3));
		}

		[Fact]
		public void S9_AchievementsShowEarnedAndCloseBack()
		{
			Enter(v => v.A5 = true);
			// The arranged A5 flag makes the "new achievements" marker show.
			Assert.True(Shown("new achievements"));
			TapWait("AchievementsBtn");
			var menu = "AchievementsMenu(Clone)";
			// In the menu, track n shows A5 on and the unearned ones off. The marker and the hero
			// arrows are hidden while it is open.
			Assert.Equal(("A5_on", "A1_off", "A15_off"), (Track(menu, 5), Track(menu, 1), Track(menu, 15)));
			Assert.False(Shown("new achievements") || Shown("HeroRightBtn"));
			TapWait("close");
			Assert.False(Shown(menu) || Select.isAchievementsActive);
			Assert.True(Shown("AchievementsBtn") && Shown("HeroRightBtn") && Shown("Hero1"));
		}

		[Fact]
		public void S10_OptionsFromBothPages()
		{
			Enter();
			TapWait("Options1Btn");
			Tap("sounds_btn");
			Tap("music_btn");
			// Two taps to the right end on "ua". The hero text then no longer reads "knight".
			TapWait("right_btn");
			TapWait("right_btn");
			TapWait("close_1", 1f);
			Assert.Equal((false, false, "ua"), (Values.isSounds, Values.isMusic, Values.cur_lang));
			Assert.Equal("ua", Saved().cur_lang);
			Assert.DoesNotContain("knight", Text("heroInfoUI"));
			TapWait("Start Button", 1f);
			TapWait("Options2Btn");
			Assert.Equal(-12.35f, Game.Find("OptionsMenu(Clone)").transform.position.y);
			// From the dungeon page one tap left saves "ru".
			TapWait("left_btn");
			TapWait("close_1", 1f);
			Assert.Equal("ru", Saved().cur_lang);
			Assert.True(Shown("DungeonButton") && !Shown("close_1"));
		}

		[Fact]
		public void BackAndTheCloseMethodsSave()
		{
			Enter();
			Values.curCoins = 1;
			TapWait("QuestBtn");
			TapWait("close");
			Values.curCoins = 2;
			TapWait("PassivesBtn");
			TapWait("close");
			// Coins read 2 after the passives close, so that close saved.
			Assert.Equal(2, Saved().curCoins);
			Values.curCoins = 3;
			TapWait("ShopBtn", 1f);
			TapWait("BackButton", 1f);
			Assert.Equal(3, Saved().curCoins);
			Values.curCoins = 4;
			TapWait("Options1Btn");
			TapWait("close_1", 1f);
			Assert.Equal(4, Saved().curCoins);
			Values.curCoins = 5;
			TapWait("AchievementsBtn");
			TapWait("close");
			// Closing achievements does not save; the file still holds 4.
			Assert.Equal(4, Saved().curCoins);
			Tap("BackButton");
			// "BackButton" saves 5 right away, before the Menu scene is reached.
			Assert.Equal(5, Saved().curCoins);
			Game.Wait(1f);
			Assert.Equal("Menu", Engine.ActiveScene);
		}

		[Fact]
		public void S11_EscapeClosesTheShopThenGoesBackSaving()
		{
			Enter(v => { v.curHero = 2; v.hero2unlock = true; });
			TapWait("ShopBtn", 1f);
			// The first Escape only closes the shop and keeps SelectMenu. The second saves the
			// current hero and returns to Menu.
			Game.Key(KeyCode.Escape);
			Game.Wait(1f);
			Assert.Equal("SelectMenu", Engine.ActiveScene);
			Assert.False(Select.isShopActive);
			Game.Key(KeyCode.Escape);
			Assert.Equal(2, Saved().curHero);
			Game.Wait(1f);
			Assert.Equal("Menu", Engine.ActiveScene);
		}
	}
}
