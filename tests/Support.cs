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
		}

		/// <summary>The running game, started at "Menu" on first use.</summary>
		protected Driver Game { get { return driver ?? (driver = Driver.Start()); } }

		protected GameValues Values { get { return Game != null ? SceneController.Instance.GetComponent<GameValues>() : null; } }

		protected void Tap(string name) { Assert.True(Game.Tap(name), "no active object named " + name); }

		public void Dispose()
		{
			Assert.Empty(Engine.Errors);
			Engine.Reset();
			Engine.Report = s => { };
			try { Directory.Delete(DataDir, true); } catch (IOException) { }
		}
	}
}
