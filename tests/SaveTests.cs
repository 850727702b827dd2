// X1: progress saved by GameValues to data.json and data2.json comes back in a fresh start.
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SaveTests : GameTest
	{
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
			File.Delete(Path.Combine(DataDir, "data.json"));
			AssertLoadedInFreshStart();
		}
	}
}
