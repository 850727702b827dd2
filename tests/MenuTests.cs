// Main menu jobs M1–M9 (JOBS.md) through the host's "Menu" scene, with the rules they rest on: the daily
// reward's day and 24-hour gate, the leaderboard's mode cycle, the name keyboard's two modes and length check.
using System;
using System.Collections.Generic;
using Host;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test starts from the host's "Menu" scene. Game.Wait and Game.Frame advance time so
	/// intros, callbacks and scene loads complete before the asserts.
	/// </summary>
	public class MenuTests : GameTest
	{
		/// <summary>
		/// The statistics in the order "mode_right" shows them. The board opens on the last one,
		/// 3x3_dailyTop, and stepping right from it wraps to 3x3_weeklyTop.
		/// </summary>
		static readonly string[] RightCycle = { "3x3_weeklyTop", "4x4_monthlyTop", "knightTop", "werewolfTop", "necromancerTop", "valkyrieTop", "berserkerTop", "3x3_dailyTop" };

		/// <summary>The menu after its intro: buttons in place, start allowed.</summary>
		void Ready() { Game.Wait(2f); }

		bool Shown(string name) { return Game.Find(name) != null; }

		string TextOf(string name) { return Game.Find(name).GetComponent<Text>().text; }

		/// <summary>
		/// Rank, name and score texts of leaderboard row i, e.g. { "1.", "rival20", "1020" }.
		/// </summary>
		string[] Row(int i) { return new[] { TextOf("number" + i), TextOf("name" + i), TextOf("score" + i) }; }

		/// <summary>
		/// Taps one key per character; each key object is named by its character.
		/// </summary>
		void Type(string keys) { foreach (var c in keys) Tap(c.ToString()); }

		void OpenScores()
		{
			Ready();
			Tap("score btn");
			Game.Wait(3f);
		}

		/// <summary>
		/// Sends a single statistic update with no callbacks, so the tests see the result only
		/// through the leaderboard texts.
		/// </summary>
		static void Submit(string statistic, int value)
		{
			PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest { Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = statistic, Value = value } } }, null, null);
		}

		string CloudName()
		{
			// Stays null unless the account callback runs during the single frame stepped below.
			string name = null;
			PlayFabClientAPI.GetAccountInfo(new GetAccountInfoRequest(), r => name = r.AccountInfo.TitleInfo.DisplayName, null);
			Game.Frame();
			return name;
		}

		[Fact]
		public void MenuShowsButtonsAfterIntroAndStartGoesToHeroSelect()
		{
			Ready();
			foreach (var name in new[] { "start btn", "ads btn", "score btn", "fb btn", "credits btn", "daily btn", "rate us btn" })
			{
				var p = Game.Find(name).transform.position;
				// Each button must lie inside the ±3.6 by ±6.4 area that the assert treats as on
				// screen.
				Assert.True(Math.Abs(p.x) < 3.6f && Math.Abs(p.y) < 6.4f, name + " off screen at " + p);
			}
			Values.curDailyDate = DateTime.Now.ToString();
			var values = Values;
			Tap("start btn");
			Game.Wait(2f);
			Assert.Equal("SelectMenu", Engine.ActiveScene);
			// The same GameValues object must survive the scene change, not a reloaded copy.
			Assert.Same(values, Values);
		}

		[Fact]
		public void ChangeSceneKeepsThePersistentObject()
		{
			Ready();
			var values = Values;
			SceneController.Instance.ChangeScene(4);
			Game.Wait(2f);
			Assert.Equal("SelectMenu", Engine.ActiveScene);
			Assert.Same(values, Values);
		}

		[Fact]
		public void M1_StartWaitsForCanStartPlayAndShowsADueDailyRewardFirst()
		{
			while (!Game.Tap("start btn")) Game.Frame();
			Game.Wait(0.2f);
			Assert.False(Values.canStartPlay);
			Assert.False(Shown("close_daily"));
			Game.Wait(2f);
			Tap("start btn");
			Assert.True(Shown("close_daily"));
			Assert.Equal("Menu", Engine.ActiveScene);
			Tap("close_daily");
			Game.Wait(2f);
			Assert.Equal("SelectMenu", Engine.ActiveScene);
		}

		[Fact]
		public void M2_DailyRewardOnTwoDays()
		{
			Ready();
			Tap("daily btn");
			Assert.Equal("3000", TextOf("description"));
			Assert.Equal(3000, Values.curCoins);
			Tap("close_daily");
			Assert.True(Shown("start btn") && !Shown("close_daily"));
			// Moving the last claim 25 hours back makes the next day's reward due.
			Values.curDailyDate = DateTime.Now.AddHours(-25).ToString();
			Tap("daily btn");
			Assert.Equal("100", TextOf("description"));
			Assert.Equal(100, Values.curCrystals);
			Assert.Equal(2, Values.curDailyDay);
		}

		/// <summary>
		/// Examples: day 1 claimed 23 hours ago gives nothing and stays day 1. At 25 hours it gives
		/// day 2 with 100 crystals. Day 3 becomes day 4 with 3000 coins, and day 10 wraps back to
		/// day 1 with 3000 coins.
		/// </summary>
		[Theory]
		[InlineData(1, 23, 1, 0, 0)]
		[InlineData(1, 25, 2, 0, 100)]
		[InlineData(3, 25, 4, 3000, 0)]
		[InlineData(10, 25, 1, 3000, 0)]
		public void DailyRewardIsTheNextDaysAfter24Hours(int day, int hoursAgo, int newDay, int coins, int crystals)
		{
			Ready();
			Values.curDailyDay = day;
			Values.curDailyDate = DateTime.Now.AddHours(-hoursAgo).ToString();
			Tap("daily btn");
			Assert.Equal(newDay, Values.curDailyDay);
			Assert.Equal(coins, Values.curCoins);
			Assert.Equal(crystals, Values.curCrystals);
		}

		[Fact]
		public void M3_Credits()
		{
			Ready();
			Tap("credits btn");
			Assert.True(Shown("credits x btn") && !Shown("start btn"));
			Tap("credits x btn");
			Assert.True(Shown("start btn") && !Shown("credits x btn"));
		}

		[Fact]
		public void M4_NoAdsOfferAsksTheStore()
		{
			Ready();
			Values.NO_ADS = false;
			Tap("ads btn");
			Tap("restore btn");
			Tap("ads buy btn");
			Game.Wait(1f);
			Assert.Contains("store: restore nothing", Reports);
			Assert.Contains("store: no_ads unpaid", Reports);
			Assert.False(Values.NO_ADS);
			// The paid answer is reset in finally, so it cannot carry into later tests even if the
			// tap throws.
			UnityPurchasing.SetAnswerPaidForTest(true);
			try
			{
				Tap("ads buy btn");
				Game.Wait(1f);
			}
			finally { UnityPurchasing.SetAnswerPaidForTest(false); }
			Assert.True(Values.NO_ADS);
			Assert.False(Shown("ads buy btn"));
			Tap("ads x btn");
			Assert.True(Shown("start btn"));
		}

		[Fact]
		public void M5_LeaderboardShowsThePlayersStatisticPagesAndModes()
		{
			// Twenty rivals score 1001 to 1020 on 3x3_dailyTop, which puts the player, set to 500
			// below, at rank 21. With fifteen rows a page, the second page starts at rank 16
			// (rival5) and holds the player on row 5. findMe puts the player on row 14, the last
			// row.
			for (int i = 1; i <= 20; i++)
			{
				PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = "rival" + i, CreateAccount = true }, null, null);
				PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = "rival" + i }, null, null);
				Submit("3x3_dailyTop", 1000 + i);
			}
			Game.Wait(0f);
			Values.SetStatistic3x3("knightTop", 500);
			OpenScores();
			var me = new[] { "21.", Values.myusername, "500" };
			Assert.Equal(new[] { "1.", "rival20", "1020" }, Row(0));
			Tap("score_right");
			Assert.Equal(me, Row(5));
			Tap("score_left");
			Assert.Equal("rival20", TextOf("name0"));
			Tap("findMe");
			Assert.Equal(me, Row(14));
			// The player's 500 also tops the next mode, 3x3_weeklyTop, while the mode after it
			// shows a score of 0.
			Tap("mode_right");
			Assert.Equal(new[] { "1.", Values.myusername, "500" }, Row(0));
			Tap("mode_right");
			Assert.Equal("0", TextOf("score0"));
			Tap("score x btn");
			Game.Wait(3f);
			Assert.True(Shown("start btn") && !Shown("findMe"));
			// closed on the second page, it opens again at the top
			OpenScores();
			Tap("score_right");
			Assert.Equal("rival5", TextOf("name0"));
			Tap("score x btn");
			Game.Wait(3f);
			OpenScores();
			Assert.Equal("rival20", TextOf("name0"));
		}

		[Fact]
		public void LeaderboardModesCycleThroughEveryStatistic()
		{
			Game.Wait(0f);
			for (int i = 0; i < RightCycle.Length; i++) Submit(RightCycle[i], 100 + i);
			OpenScores();
			// The opening mode shows 107, the score submitted to RightCycle[7].
			Assert.Equal("107", TextOf("score0"));
			for (int i = 0; i < RightCycle.Length; i++)
			{
				Tap("mode_right");
				Assert.Equal((100 + i).ToString(), TextOf("score0"));
			}
			// Stepping left from the wrapped 3x3_dailyTop shows 106 down to 100, and one more step
			// wraps back to 107.
			for (int i = RightCycle.Length - 2; i >= -1; i--)
			{
				Tap("mode_left");
				Assert.Equal((i < 0 ? 107 : 100 + i).ToString(), TextOf("score0"));
			}
		}

		[Fact]
		public void M6_TypedNameBecomesTheDisplayName()
		{
			OpenScores();
			Tap("changeName");
			// Two letters are below the three-character minimum, so the name stays "noname" both
			// locally and in the cloud.
			Type("kn");
			Tap("close_keyboard");
			Assert.Equal("noname", Values.myusername);
			Assert.Equal("noname", CloudName());
			Tap("changeName");
			Tap("backsp");
			Tap("backsp");
			Type("rogue");
			Tap("close_keyboard");
			Assert.Equal("rogue", Values.myusername);
			Assert.Equal("rogue", CloudName());
			Assert.True(Shown("findMe") && !Shown("a"));
		}

		[Fact]
		public void KeyboardHasTwoModesAndTakes3To25Characters()
		{
			OpenScores();
			Tap("changeName");
			Type("a");
			// "abc" switches the keyboard's mode, in which the "a" key types "1". Switching again
			// brings letters back, which gives "a1a".
			Tap("abc");
			Type("a");
			Tap("abc");
			Type("a");
			Assert.Equal("a1a", TextOf("username_input"));
			Tap("close_keyboard");
			Assert.Equal("a1a", CloudName());
			Tap("changeName");
			// The input starts from the saved name, so 22 more letters make exactly 25. One more
			// still leaves 25, and backspacing down to one character is refused, which keeps the
			// 25-character name.
			Type(new string('z', 22));
			Tap("close_keyboard");
			Assert.Equal(25, CloudName().Length);
			Tap("changeName");
			Type("z");
			Tap("close_keyboard");
			Assert.Equal(25, CloudName().Length);
			Tap("changeName");
			for (int i = 0; i < 24; i++) Tap("backsp");
			Tap("close_keyboard");
			Assert.Equal(25, CloudName().Length);
		}

		[Fact]
		public void M7_Links()
		{
			Ready();
			Tap("fb btn");
			Tap("rate us btn");
			Assert.Contains("analytics: community_link", Reports);
			Assert.Contains(Reports, r => r.StartsWith("open url: https://"));
			Assert.Contains(Reports, r => r.StartsWith("open url: market://"));
		}

		[Fact]
		public void M8_EscapeQuitsFromTheMainMenuOnly()
		{
			// An Escape during the intro and one over the credits both leave QuitRequested false;
			// only Escape on the bare main menu sets it.
			Game.Key(KeyCode.Escape);
			Ready();
			Tap("credits btn");
			Game.Key(KeyCode.Escape);
			Assert.False(Engine.QuitRequested);
			Tap("credits x btn");
			Game.Key(KeyCode.Escape);
			Assert.True(Engine.QuitRequested);
		}

		[Fact]
		public void M9_MusicAndSoundsFollowTheSettings()
		{
			Ready();
			Tap("credits btn");
			Assert.Contains("music: MenuTheme", Reports);
			Assert.Contains("sound: Click", Reports);
			Values.isMusic = Values.isSounds = false;
			// With both settings off and saved, Driver.Start starts the game again, so the silence
			// must come from the loaded settings.
			SceneController.Instance.GetComponent<PlayFabLogin>().isLoginActive = false;
			Values.SaveData();
			Reports.Clear();
			Driver.Start();
			Ready();
			Tap("credits btn");
			Assert.DoesNotContain(Reports, r => r.StartsWith("music:") || r.StartsWith("sound:"));
		}
	}
}
