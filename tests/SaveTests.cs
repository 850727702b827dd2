// X1: progress saved by GameValues to data.json and data2.json comes back in a fresh start; the cloud copy made while
// logged in to PlayFab comes back when both files are gone.
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SaveTests : GameTest
	{
		/// <summary>
		/// Arranges a known state and saves it; both files must exist after a single SaveData.
		/// </summary>
		void SaveProgress()
		{
			var v = Values;
			v.curCoins = 1234;
			v.curHero = 2;
			v.hero2unlock = true;
			v.SaveData();
			Assert.True(File.Exists(Path.Combine(DataDir, "data.json")));
			Assert.True(File.Exists(Path.Combine(DataDir, "data2.json")));
		}

		void AssertLoadedInFreshStart()
		{
			// Reset drops the running game, so the values asserted next can only come from what
			// was saved.
			Engine.Reset();
			Driver.Start();
			Assert.Equal(1234, Values.curCoins);
			Assert.Equal(2, Values.curHero);
			Assert.True(Values.hero2unlock);
		}

		[Fact]
		public void SavedProgressLoadsBack()
		{
			SaveProgress();
			AssertLoadedInFreshStart();
		}

		[Fact]
		public void WithoutDataJsonLoadsFromTheSecondCopy()
		{
			SaveProgress();
			// a broken data.json, and no cloud copy to fall back on
			File.WriteAllText(Path.Combine(DataDir, "data.json"), "{\"curCoins\":");
			File.Delete(Path.Combine(DataDir, "playfab.json"));
			// With playfab.json gone and the client reset, there is no cloud copy, so only
			// data2.json can supply the values.
			PlayFab.PlayFabClientAPI.ResetForTest();
			AssertLoadedInFreshStart();
			File.Delete(Path.Combine(DataDir, "data.json"));
			AssertLoadedInFreshStart();
		}

		[Fact]
		public void WithBothFilesGoneTheCloudCopyComesBackAtLogin()
		{
			// Waits for the PlayFab login, so that SaveData also makes the cloud copy.
			Game.Wait(0.5f);
			Assert.True(SceneController.Instance.GetComponent<PlayFabLogin>().isLoginActive);
			SaveProgress();
			File.Delete(Path.Combine(DataDir, "data.json"));
			File.Delete(Path.Combine(DataDir, "data2.json"));
			// a new start: the server is read back from its file
			PlayFab.PlayFabClientAPI.ResetForTest();
			AssertLoadedInFreshStart();
		}
	}
}
