// Jobs G11–G14, X2, X3 and the run's part of M9 in "Game3x3": each hero's three skills, the long-press description,
// pause and home, death with its revives and the end-game menu, the FPS label, camera shake and the sound setting.
// Rules under them: the end-game's coins, records and leaderboard statistics.
using System.Linq;
using System.Reflection;
using PlayFab;
using PlayFab.ClientModels;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class HeroTests : RunTest
	{
		/// <summary>CardManager's own reference to that hero's skill s (Skill1..3, HeroNSkill1..3: fillCount, OpenSkill).</summary>
		dynamic Skill(int hero, int s) { return typeof(CardManager).GetField("skill" + s + "hero" + hero, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Cards); }

		/// <summary>
		/// Hero 1's buttons carry no "Hero1" prefix, unlike the other heroes'.
		/// </summary>
		string SkillButton(int hero, int s) { return (hero == 1 ? "Skill" : "Hero" + hero + "Skill") + s + "(Clone)"; }

		string SkillTrack(int hero, int s, int track) { return Game.Find(SkillButton(hero, s)).GetComponent<SkeletonAnimation>().AnimationState.GetCurrent(track)?.Animation.Name; }

		/// <summary>Every card's type:value, the hero's slot, armor and max HP.</summary>
		string Board()
		{
			var hero = Card(Cards.playerx, Cards.playery);
			// A 3x3 snapshot used to compare before and after. An action that changes nothing on
			// the board leaves it equal.
			return string.Join(" ", Enumerable.Range(0, 9).Select(n => Card(n / 3, n % 3)).Select(c => c.type + ":" + c.value))
				+ " hero " + Cards.playerx + "," + Cards.playery + " armor " + hero.armor + " max " + hero.maxHP;
		}

		int HeroHP { get { return Card(Cards.playerx, Cards.playery).value; } }

		/// <summary>Puts a skeleton (with that HP, if given) next to the hero and taps it.</summary>
		void Fight(int hp = 0, float wait = 2.5f)
		{
			var (x, y, _) = Neighbour();
			Put(x, y, CardManager.SKELETON1_ID);
			// With hp 0 the skeleton keeps the HP it was put with.
			if (hp > 0) Card(x, y).setHP(hp, false, false);
			Game.TapAt(Cards.cardPositions[x, y]);
			Game.Wait(wait);
		}

		string Text(string name) { return Game.Find(name).GetComponent<Text>().text; }

		/// <summary>The best value the PlayFab stand-in holds for that statistic.</summary>
		int Statistic(string name)
		{
			GetLeaderboardResult board = null;
			PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest { StatisticName = name }, r => board = r, null);
			// The callback runs only once the game advances. Without this wait, board is still
			// null.
			Game.Wait(0f);
			return board.Leaderboard.Single().StatValue;
		}

		/// <summary>Taps a full skill (and a skeleton next to the hero as its target); the board changes and the ring empties.</summary>
		void UseSkill(int hero, int s, bool target)
		{
			var (x, y, _) = Neighbour();
			if (target) Put(x, y, CardManager.SKELETON1_ID);
			var before = Board();
			Assert.Equal(100f, (float)Skill(hero, s).fillCount);
			Tap(SkillButton(hero, s));
			if (target) Game.TapAt(Cards.cardPositions[x, y]);
			// The meteor exists right after the target tap and is gone by the end of the wait,
			// when isMeteorActive must be false.
			if (hero == 3 && s == 3) Assert.NotNull(Game.Find("Meteor(Clone)"));
			Game.Wait(3f);
			Assert.NotEqual(before, Board());
			Assert.Equal(0f, (float)Skill(hero, s).fillCount);
			Assert.True(Cards.canMove && !Cards.isMeteorActive);
		}

		/// <summary>Skills open as level-ups open them (full the first time); order suits the hero (the werewolf's
		/// howl needs human form, so wolf form comes last; the necromancer's swap moves the hero last).</summary>
		[Theory]
		[InlineData(1, "123", "12")]
		[InlineData(2, "321", "2")]
		[InlineData(3, "132", "1")]
		[InlineData(4, "123", "12")]
		[InlineData(5, "123", "1")]
		public void G11_EachHeroUsesItsThreeSkills_NotBeforeTheRingFills(int hero, string order, string targeted)
		{
			StartRun(1, hero);
			for (int s = 1; s <= 3; s++) Skill(hero, s).OpenSkill();
			Put(0, 0, CardManager.HP_POTION1_ID);
			// '3' - '0' gives 3, so "321" uses skill 3 first.
			int first = order[0] - '0';
			UseSkill(hero, first, targeted.Contains(order[0]));

			var board = Board();
			// A second tap on the emptied skill only plays "skill_red" and leaves the board
			// unchanged.
			Tap(SkillButton(hero, first));
			Game.Wait(1f);
			Assert.Equal("skill_red", SkillTrack(hero, first, 5));
			Assert.Equal(board, Board());
			Assert.False(Cards.skill1Active || Cards.skill2Active);

			// From 98, one fight must bring the ring to exactly 100. This shows the fill stops at
			// 100 and the skill lights up.
			Skill(hero, first).fillCount = 98f;
			Fight();
			Assert.Equal(100f, (float)Skill(hero, first).fillCount);
			Assert.Equal("skill_active", SkillTrack(hero, first, 4));
			foreach (var c in order.Substring(1)) UseSkill(hero, c - '0', targeted.Contains(c));
		}

		[Fact]
		public void G12_LongPressShowsTheCardsDescriptionATapBringsTheBoardBack_NotOnTheHero()
		{
			StartRun(1);
			Put(0, 2, CardManager.FOOD1_ID);
			Assert.True(Game.Hold("food1(Clone)", 1f));
			var desc = Game.Find("DescInfo(Clone)");
			// The description's frame is picked by time at 30 per second, so a card of type n sits
			// at n / 30 seconds.
			Assert.Equal(CardManager.FOOD1_ID, (int)(desc.GetComponent<SkeletonAnimation>().AnimationState.GetCurrent(0).TrackTime * 30));
			Assert.Null(Game.Find("food1(Clone)"));
			Assert.Null(Game.Find("ExitUI"));
			Assert.Null(Game.Find("Skill1(Clone)"));

			// The tap that closes the description must not count as a move or leave the game
			// paused.
			Game.TapAt(Vector3.zero);
			Game.Wait(0.5f);
			Assert.Null(Game.Find("DescInfo(Clone)"));
			Assert.NotNull(Game.Find("food1(Clone)"));
			Assert.NotNull(Game.Find("Skill1(Clone)"));
			Assert.False(Cards.isPaused);
			Assert.Equal((1, 2), (Cards.playerx, Cards.playery));

			// Holding the hero's own card opens no description.
			Assert.True(Game.Hold("card1(Clone)", 1.5f));
			Game.Wait(0.5f);
			Assert.Null(Game.Find("DescInfo(Clone)"));
			Assert.False(Cards.isPaused);
			Assert.NotNull(Game.Find("food1(Clone)"));
		}

		[Fact]
		public void G13_PauseByExitUIOrEscapeResumesOrGoesHome_EscapeWhilePausedOpensNoSecondMenu()
		{
			StartRun(1);
			Tap("ExitUI");
			Game.Wait(0.5f);
			Assert.NotNull(Game.Find("OptionsMenu(Clone)"));
			Assert.NotNull(Game.Find("home_btn"));
			Assert.Null(Game.Find("card1(Clone)"));
			Game.Key(KeyCode.Escape);
			Game.Wait(0.5f);
			// Escape while paused must not stack a second options menu.
			Assert.Single(Engine.LiveObjects(), g => g.name == "OptionsMenu(Clone)");

			Tap("close_2");
			Game.Wait(0.5f);
			Assert.Null(Game.Find("OptionsMenu(Clone)"));
			Assert.NotNull(Game.Find("card1(Clone)"));
			Assert.True(!Cards.isPaused && Cards.canMove);

			Put(0, 2, CardManager.COINS_ID);
			Game.TapAt(Cards.cardPositions[0, 2]);
			Game.Wait(2f);
			int coins = Cards.curCoins;
			Game.Key(KeyCode.Escape);
			Game.Wait(0.5f);
			Tap("home_btn");
			Game.Wait(2f);
			Assert.Equal("SelectMenu", Engine.ActiveScene);
			// Going home keeps the run's coins; this assumes none were saved before the run.
			Assert.Equal(coins, Values.curCoins);
			Assert.Equal(coins, Values.knightGoldEarned);
		}

		/// <summary>The passive's chance revives first, then the heart artefact (used up), then the end-game menu.</summary>
		[Fact]
		public void G14_DeathRevivesByPassiveThenHeartThenEndsWithResults_X2OnlyOnce()
		{
			StartRun(1);
			// A 100% revive chance forces the passive revive on the first death. Setting it to 0
			// afterwards leaves the second death to the heart.
			Values.pSkill6 = 1;
			Values.chanceToRes = 100;
			var (x, y, _) = Neighbour();
			Put(x, y, CardManager.ARTEFACT_HEART_ID);
			Game.TapAt(Cards.cardPositions[x, y]);
			Game.Wait(2f);
			Assert.True(Cards.canRevive && Values.artefact2);
			Assert.NotNull(Game.Find("artefact_icon2"));

			Fight(30);
			Assert.Equal(Card(Cards.playerx, Cards.playery).maxHP, HeroHP);
			Assert.True(Cards.canRevive && Cards.canPlay);
			Values.chanceToRes = 0;
			Fight(30);
			Assert.Equal(Card(Cards.playerx, Cards.playery).maxHP, HeroHP);
			Assert.False(Cards.canRevive || Values.artefact2);
			Assert.Null(Game.Find("artefact_icon2"));
			Assert.Contains("sound: Crack", Reports);
			Assert.Null(Game.Find("EndGameMenu(Clone)"));

			(x, y, _) = Neighbour();
			Put(x, y, CardManager.CRYSTALS1_ID);
			int crystals = Card(x, y).value;
			Game.TapAt(Cards.cardPositions[x, y]);
			Game.Wait(2f);
			// A longer wait lets the end-game menu appear.
			Fight(30, 4f);
			Assert.NotNull(Game.Find("EndGameMenu(Clone)"));
			Assert.Null(Game.Find("card1(Clone)"));
			// Taken before x2, which adds the run's amounts a second time.
			int coins = Cards.curCoins, saved = Values.curCoins, savedCrystals = Values.curCrystals;
			Assert.True(coins > 0);
			Assert.Equal(Cards.cur_score.ToString(), Text("score"));
			Assert.Equal(coins.ToString(), Text("goldEarned"));
			Assert.Equal(crystals.ToString(), Text("crystalsEarned"));
			Assert.Equal(1, Values.knightTotalDeaths);
			Assert.Equal(Cards.cur_score, Values.knightMaxScore);
			Assert.Equal(Cards.cur_score, Statistic("3x3_weeklyTop"));
			Tap("x2_button");
			// The second tap must show no second ad.
			Tap("x2_button");
			Assert.Single(Reports, "ad shown: rewardedVideo");
			// EndGame has already saved the run's amounts once, so x2 adds them again: saved +
			// coins.
			Assert.Equal((saved + coins, savedCrystals + crystals), (Values.curCoins, Values.curCrystals));
			Assert.Equal(((coins * 2).ToString(), (crystals * 2).ToString()), (Text("goldEarned"), Text("crystalsEarned")));
			Values.countToAd = 1; // the 4th exit brings the interstitial
			Tap("exit_button");
			Game.Wait(2f);
			Assert.Equal("SelectMenu", Engine.ActiveScene);
			// After the interstitial, the counter starts again at 4.
			Assert.Equal(("ad shown: video", 4), (Reports.Last(r => r.StartsWith("ad shown")), Values.countToAd));
		}

		/// <summary>EndGame adds the run's coins (15% more with the bonus), keeps the best records, and, logged in,
		/// submits the score to the hero's and the mode's statistics; with NO_ADS x2 doubles without an ad.</summary>
		[Fact]
		public void EndGameAddsCoinsKeepsBestRecordsAndSubmitsStatistics()
		{
			StartRun(2, hero: 2);
			Assert.True(SceneController.Instance.GetComponent<PlayFabLogin>().isLoginActive);
			Values.curCoins = 1000;
			Values.wolfMaxScore = 5;
			Values.wolfMaxLvl = 9;
			Values.bonusGold15 = true;
			Values.NO_ADS = true;
			Values.artefact2 = true;
			Cards.curCoins = 200;
			Cards.curCrystals = 7;
			Cards.cur_score = 10;
			Cards.EndGame(true);
			Game.Wait(0.5f);
			// 200 coins plus 15% is 230, and 1000 + 230 = 1230.
			Assert.Equal(1230, Values.curCoins);
			// The recorded score is the run score plus gold plus crystals: 10 + 230 + 7 = 247.
			// That beats the old best of 5; the level record of 9 is kept.
			Assert.Equal(10 + 230 + 7, Values.wolfMaxScore);
			Assert.Equal(9, Values.wolfMaxLvl);
			Assert.Equal(230, Values.wolfGoldEarned);
			Assert.Equal(7, Values.wolfCrystalsEarned);
			Assert.False(Values.artefact2);

			Assert.Equal(247, Statistic("werewolfTop"));
			Assert.Equal(247, Statistic("4x4_monthlyTop"));
			Tap("x2_button");
			// With NO_ADS, x2 adds the 230 again without showing an ad.
			Assert.Equal(1230 + 230, Values.curCoins);
			Assert.DoesNotContain(Reports, r => r.StartsWith("ad shown"));
		}

		[Fact]
		public void X2_TheFpsLabelShowsThroughoutTheRun()
		{
			StartRun(1);
			Game.Wait(5f);
			var fps = Game.Show().Split('\n').Single(l => l.StartsWith("  gui "));
			// The line reads like '  gui "60"'. Trimming, dropping "gui " and stripping the quotes
			// leaves the number.
			Assert.InRange(int.Parse(fps.Trim().Substring(4).Trim('"')), 58, 60);
		}

		/// <summary>Smashing a barrel shakes the camera (its holder moves), which then rests exactly where it was.</summary>
		[Fact]
		public void X3_ABarrelHitShakesTheCameraThenItRestsWhereItWas()
		{
			StartRun(1);
			var camera = Camera.main.transform;
			var rest = camera.position;
			var (x, y, _) = Neighbour();
			Put(x, y, CardManager.BARREL_ID);
			Game.TapAt(Cards.cardPositions[x, y]);
			// The shake returns to rest, so only the largest offset seen over 60 frames can prove
			// it happened.
			float moved = 0;
			for (int i = 0; i < 60; i++)
			{
				Game.Frame();
				moved = System.Math.Max(moved, (camera.position - rest).magnitude);
			}
			Assert.Contains("sound: Smash", Reports);
			Assert.True(moved > 0.01f);
			Game.Wait(1f);
			// Assert.Equal uses Vector3.Equals, which is exact, so any drift left by the shake
			// fails.
			Assert.Equal(rest, camera.position);
		}

		/// <summary>Hits sound while sounds are on; "sounds_btn" in the pause menu turns them off for the rest of the run.</summary>
		[Fact]
		public void M9_RunSoundsFollowTheSoundSetting()
		{
			StartRun(1);
			Fight();
			Assert.Contains("sound: Hit", Reports);
			Tap("ExitUI");
			Game.Wait(0.5f);
			Tap("sounds_btn");
			Tap("close_2");
			Game.Wait(0.5f);
			Assert.False(Values.isSounds);
			// Clearing the reports keeps earlier sounds from counting. curEXP > 0 below proves the
			// fight still happened.
			Reports.Clear();
			Fight();
			Assert.True(Cards.curEXP > 0);
			Assert.DoesNotContain(Reports, r => r.StartsWith("sound:"));
		}
	}
}
