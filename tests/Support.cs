// Starts the game through the host as the player does, in a fresh data folder, and reads back what it shows.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public abstract class GameTest : IDisposable
	{
		protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "cardgame-test-" + Guid.NewGuid().ToString("N"));
		protected readonly System.Collections.Generic.List<string> Reports = new System.Collections.Generic.List<string>();
		Driver driver;

		protected GameTest()
		{
			Directory.CreateDirectory(DataDir);
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
			Engine.Report = Reports.Add;
			PlayFab.PlayFabClientAPI.ResetForTest();
			UnityEngine.Advertisements.Advertisement.SetAdReadyForTest(true);
		}

		/// <summary>The running game, started at "Menu" on first use.</summary>
		protected Driver Game { get { return driver ?? (driver = Driver.Start()); } }

		protected GameValues Values { get { return Game != null ? SceneController.Instance.GetComponent<GameValues>() : null; } }

		protected void Tap(string name) { Assert.True(Game.Tap(name), "no active object named " + name); }

		/// <summary>The progress GameValues last saved to data.json.</summary>
		protected GameData Saved() { return JsonUtility.FromJson<GameData>(File.ReadAllText(Path.Combine(DataDir, "data.json"))); }

		public void Dispose()
		{
			Assert.Empty(Engine.Errors);
			Engine.Reset();
			Engine.Report = s => { };
			try { Directory.Delete(DataDir, true); } catch (IOException) { }
		}
	}

	/// <summary>A run of the dungeon, started as "Start Button" does, with a board arranged through the game's own methods.</summary>
	public abstract class RunTest : GameTest
	{
		protected CardManager Cards { get { return CardManager.Instance; } }

		/// <summary>Starts a run (1: 3x3, 2: 4x4) with that hero, tutorial seen unless asked, and lets it deal.</summary>
		protected void StartRun(int gameMode, int hero = 1, bool tutorial = false, int seed = 7)
		{
			UnityEngine.Random.InitState(seed);
			var game = Game;
			Values.needTutorial = tutorial;
			Values.curHero = hero;
			SceneController.Instance.ChangeScene(gameMode);
			game.Wait(3f);
			Assert.Equal(gameMode == 1 ? "Game3x3" : "Game4x4", Engine.ActiveScene);
		}

		/// <summary>Puts a new card of that type at the slot (not the hero's), through the game's own NewCard, and lets it open.</summary>
		protected void Put(int x, int y, int type)
		{
			Cards.cards[x, y].GetComponent<BaseCard>().KillCard2();
			Cards.NewCard(Cards.cardPositions[x, y], x, y, type);
			Game.Wait(1.5f);
		}

		/// <summary>A neighbour of the hero on its column, and the swipe that moves there.</summary>
		protected (int x, int y, string swipe) Neighbour()
		{
			return Cards.playerx > 0 ? (Cards.playerx - 1, Cards.playery, "up") : (Cards.playerx + 1, Cards.playery, "down");
		}

		protected BaseCard Card(int x, int y) { return Cards.cards[x, y].GetComponent<BaseCard>(); }

		protected string Track(int x, int y, int track)
		{
			var entry = Cards.cards[x, y].GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.GetCurrent(track);
			return entry == null ? null : entry.Animation.Name;
		}
	}
}
