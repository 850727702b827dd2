// Jobs G1, G2 and G15: a run of "Game3x3" or "Game4x4" is dealt, its cards open, and the hero moves and collects.
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test drives a run, then reads the board through Cards: its cards grid indexed [x, y],
	/// the hero's playerx and playery, and the canPlay and canMove flags. Game.Wait lets deals and
	/// moves finish before any read.
	/// </summary>
	public class GameTests : RunTest
	{
		/// <summary>Every slot holds a card that has opened (track 2 "card_open" after "startevent" and track 0's end).</summary>
		void AssertDealt(int size, int minEnemies, int maxEnemies)
		{
			Assert.Equal(size, Cards.maxi);
			Assert.Equal(size * size, Engine.LiveObjects().Count(g => g.GetComponent<BaseCard>() != null));
			// Slot n maps to [n / size, n % size]; in a 3×3 deal, n = 5 is [1, 2].
			var types = Enumerable.Range(0, size * size).Select(n => Cards.cards[n / size, n % size].GetComponent<BaseCard>().type).ToList();
			for (int n = 0; n < size * size; n++) Assert.Equal("card_open", Track(n / size, n % size, 2));
			Assert.Equal(1, types.Count(t => t == CardManager.HERO_ID));
			// Types 6 and 7 count together with the eye and goblin ids toward the enemy range the
			// caller passes.
			Assert.InRange(types.Count(t => t == 6 || t == 7 || t == CardManager.MONSTER_EYE_ID || t == CardManager.GOBLIN1_ID), minEnemies, maxEnemies);
			Assert.Equal(1, types.Count(t => t == CardManager.FIRE_SPELL_ID || t == CardManager.ENERGY_SPELL_ID));
			Assert.True(Cards.canPlay && Cards.canMove);
		}

		/// <summary>
		/// Checks both the recorded position and the card type in that slot, so a move that updates
		/// one without the other fails.
		/// </summary>
		void AssertHeroAt(int x, int y)
		{
			Assert.Equal((x, y), (Cards.playerx, Cards.playery));
			Assert.Equal(CardManager.HERO_ID, Cards.cards[x, y].GetComponent<BaseCard>().type);
		}

		[Fact]
		public void G1_DealOpensEveryCardThenTheHeroMoves()
		{
			Random.InitState(7);
			Game.Wait(2f);
			Values.needTutorial = false;
			// A daily date of now means no daily reward is due, so "start btn" leads straight on
			// instead of opening the reward.
			Values.curDailyDate = System.DateTime.Now.ToString();
			foreach (var button in new[] { "start btn", "Start Button", "DungeonButton" })
			{
				Tap(button);
				Game.Wait(2f);
			}
			Assert.Equal("Game3x3", Engine.ActiveScene);
			AssertDealt(3, 2, 4);
			var (x, y, _) = Neighbour();
			// Coins in the target slot make the tap a move-and-collect rather than a fight.
			Put(x, y, CardManager.COINS_ID);
			Game.TapAt(Cards.cardPositions[x, y]);
			Game.Wait(2f);
			AssertHeroAt(x, y);
			Assert.True(Cards.canMove);
			// The card count stays at nine after the move, so no card object is left over or lost.
			Assert.Equal(9, Engine.LiveObjects().Count(g => g.GetComponent<BaseCard>() != null));
		}

		[Fact]
		public void G1_FirstRunShowsTheTutorialAndTapsAdvanceIt()
		{
			StartRun(1, tutorial: true);
			AssertHeroAt(1, 1);
			Assert.False(Cards.canPlay);
			Assert.Null(Game.Find("ExitUI"));
			// Five taps at the top of the screen keep the tutorial open. The sixth closes it, lets
			// play start and clears needTutorial.
			for (int i = 0; i < 5; i++)
			{
				Game.TapAt(new Vector3(0, 4.5f, 0));
				Assert.NotNull(Game.Find("Tutorial(Clone)"));
			}
			Game.TapAt(new Vector3(0, 4.5f, 0));
			Game.Wait(0.5f);
			Assert.Null(Game.Find("Tutorial(Clone)"));
			Assert.True(Cards.canPlay);
			Assert.False(Values.needTutorial);
			Assert.NotNull(Game.Find("ExitUI"));
		}

		[Fact]
		public void G15_FourByFourDealsSixteenCardsThenTheHeroMoves()
		{
			StartRun(2);
			AssertDealt(4, 5, 9);
			var (x, y, swipe) = Neighbour();
			Put(x, y, CardManager.COINS_ID);
			Game.Swipe(swipe);
			Game.Wait(2f);
			AssertHeroAt(x, y);
			Assert.True(Cards.canMove);
		}

		[Fact]
		public void G2_MovesByTapAndSwipeCollectCoinsAndCrystals_NotByADiagonalTap()
		{
			StartRun(1);
			var (x, y, swipe) = Neighbour();
			var hero = (Cards.playerx, Cards.playery);
			// Taps the slot beside the neighbour along y (y - 1, or y + 1 when y is 0), and the
			// hero must stay where it was.
			Game.TapAt(Cards.cardPositions[x, y > 0 ? y - 1 : y + 1]);
			Game.Wait(1f);
			AssertHeroAt(hero.playerx, hero.playery);

			Put(x, y, CardManager.COINS_ID);
			// The value is read from the card after Put rather than assumed, and the run's coin
			// total must equal it exactly.
			int coins = Cards.cards[x, y].GetComponent<BaseCard>().value;
			Game.Swipe(swipe);
			Game.Wait(2f);
			AssertHeroAt(x, y);
			Assert.Equal(coins, Cards.curCoins);
			Assert.Contains(Game.Show().Split('\n'), l => l.Contains("coins (") && l.Contains("text \"" + coins + "\""));

			(x, y, _) = Neighbour();
			Put(x, y, CardManager.CRYSTALS1_ID);
			int crystals = Cards.cards[x, y].GetComponent<BaseCard>().value;
			Game.TapAt(Cards.cardPositions[x, y]);
			Game.Wait(2f);
			AssertHeroAt(x, y);
			Assert.Equal(crystals, Cards.curCrystals);
			Assert.True(Cards.canMove);
		}
	}
}
