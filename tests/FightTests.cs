// Jobs G3–G6 in a "Game3x3" run: fights, consumables, barrels and chests (the lock mini-game), spells and the bomb.
// Each card is put next to the hero through the game's own NewCard (Put) and taken with a tap, as a player does.
using System;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Every test starts a 3x3 run with the first hero and changes the board only through Put and
	/// taps. Where a skeleton's hit must land, the knight's block chance is zeroed first. The
	/// hero's HP and armor are checked twice: once in the card fields, and once in what its Spine
	/// number tracks show.
	/// </summary>
	public class FightTests : RunTest
	{
		/// <summary>
		/// The hero is whichever card sits at the manager's player coordinates, so this follows the
		/// hero after each move.
		/// </summary>
		BaseCard Hero { get { return Card(Cards.playerx, Cards.playery); } }

		/// <summary>The hero's neighbour nearest the middle, so a spell there has the most cards around it.</summary>
		(int x, int y) Inward() { return Cards.playery != 1 ? (Cards.playerx, 1) : Cards.playerx != 1 ? (1, 1) : (0, 1); }

		/// <summary>A slot that is not the hero's nor next to it.</summary>
		(int x, int y) Far()
		{
			// Slot n maps row-major to (n/3, n%3), and the first slot more than one step away is
			// taken. For a hero at (0,0), n=0 is distance 0 and n=1 is distance 1, so n=2, which
			// is (0,2), is chosen. At most five slots lie within one step, so a match always
			// exists.
			return Enumerable.Range(0, 9).Select(n => (n / 3, n % 3)).First(p => Math.Abs(p.Item1 - Cards.playerx) + Math.Abs(p.Item2 - Cards.playery) > 1);
		}

		/// <summary>Puts a card of that type (with that value, if given) next to the hero, taps it and lets the move end.</summary>
		void Take(int type, int value = -1)
		{
			// Neighbour picks the slot above or below the hero on its column, so the tap is a
			// one-step move.
			var (x, y, _) = Neighbour();
			Put(x, y, type);
			// The default of -1 keeps the value NewCard dealt; only a value of 0 or more
			// overwrites it.
			if (value >= 0) Card(x, y).setHP(value, false, false);
			Step(x, y);
		}

		void Step(int x, int y)
		{
			Game.TapAt(Cards.cardPositions[x, y]);
			// Two seconds let the move and the slot's refill play out before anything is asserted.
			Game.Wait(2f);
		}

		/// <summary>The frame a held Spine strip shows (the value on a card's "numbers" track 3).</summary>
		int Shown(BaseCard card, int track)
		{
			// Spine track time is in seconds. Multiplying by 30 turns it into a frame index at 30
			// frames per second, and the int cast truncates it, so the held frame's index is the
			// number the strip shows.
			return (int)(card.GetComponent<SkeletonAnimation>().AnimationState.GetCurrent(track).TrackTime * 30f);
		}

		/// <summary>
		/// Snapshot of the nine slot objects in row-major order. Comparing two snapshots by
		/// reference shows which slots received a new card.
		/// </summary>
		GameObject[] Objects() { return Enumerable.Range(0, 9).Select(n => Cards.cards[n / 3, n % 3]).ToArray(); }

		void AssertHero(int hp, int armor)
		{
			Assert.Equal((hp, armor), (Hero.value, Hero.armor));
			// Track 3 must draw the HP and track 4 the armor, so the model and the display agree.
			Assert.Equal((hp, armor), (Shown(Hero, 3), Shown(Hero, 4)));
		}

		void AssertHeroMovesOn()
		{
			Assert.True(Cards.canMove);
			var (x, y, _) = Neighbour();
			Take(CardManager.COINS_ID);
			// Taking coins must move the hero onto the neighbour's slot, which proves the board
			// still accepts moves.
			Assert.Equal((x, y), (Cards.playerx, Cards.playery));
		}

		[Fact]
		public void G3_TwoEnemiesAndATrap_ArmorTakesTheHitFirst_GoldAndExpPerKill_NotAFarEnemy()
		{
			StartRun(1);
			Cards.l_blockChance = 0; // the knight's random block would skip a hit
			// An enemy two or more steps away is tapped; it must stay in place and leave the hero
			// at 10 HP, 0 armor.
			var far = Far();
			Put(far.x, far.y, CardManager.SKELETON1_ID);
			Step(far.x, far.y);
			Assert.Equal(CardManager.SKELETON1_ID, Card(far.x, far.y).type);
			AssertHero(10, 0);

			// Worked: 10 HP minus a 3-value skeleton leaves 7. The kill brings 3 coins and 20 exp.
			Take(CardManager.SKELETON1_ID, 3);
			AssertHero(7, 0);
			Assert.Equal((3, 20), (Cards.curCoins, Cards.curEXP));
			Take(CardManager.ARMOR1_ID, 2);
			AssertHero(7, 3);
			// The 5-value skeleton meets 3 armor. Armor absorbs 3 and the remaining 2 come off HP,
			// so 7 becomes 5 and armor drops to 0.
			Take(CardManager.SKELETON2_ID, 5);
			AssertHero(5, 0);
			Take(CardManager.TRAP1_ID);
			AssertHero(4, 0);
			Assert.Equal((9, 60), (Cards.curCoins, Cards.curEXP));
			// The HUD must match the fields: the coins line reads "9" and the exp line reads
			// current over 100.
			Assert.Contains(Game.Show().Split('\n'), l => l.Contains("coins (") && l.Contains("text \"9\""));
			Assert.Contains(Game.Show().Split('\n'), l => l.Contains("exp (") && l.Contains("text \"60/100\""));
			Assert.True(Cards.canMove);
		}

		[Fact]
		public void G3_AnEnemyStrongerThanTheHeroEndsTheRun_TheEndGameMenuShows()
		{
			StartRun(1);
			Cards.l_blockChance = 0;
			// A 12-value enemy against 10 HP leaves the hero at 0. Play stops and the end menu
			// replaces the exit UI.
			Take(CardManager.SKELETON1_ID, 12);
			Assert.Equal(0, Hero.value);
			Assert.False(Cards.canPlay);
			Assert.NotNull(Game.Find("EndGameMenu(Clone)"));
			Assert.Null(Game.Find("ExitUI"));
			Assert.Equal(1, Values.knightTotalDeaths);
			Assert.Equal(12, Values.curCoins);
			// the run's coins and records are saved with the end, before the menu is left
			var saved = Saved();
			Assert.Equal((12, Values.knightMaxScore, 12), (saved.curCoins, saved.knightMaxScore, saved.knightGoldEarned));
		}

		[Fact]
		public void G4_PotionsHealUpToMaxHP_ShieldsGiveArmorUpToMax()
		{
			StartRun(1);
			Cards.l_blockChance = 0;
			// The skeleton of 4 drops HP to 6, and a potion of 3 brings it to 9. A potion of 5
			// would reach 14, but the result stays at the maximum of 10.
			Take(CardManager.SKELETON1_ID, 4);
			Take(CardManager.HP_POTION1_ID, 3);
			AssertHero(9, 0);
			Take(CardManager.HP_POTION2_ID, 5);
			AssertHero(10, 0);
			Take(CardManager.ARMOR1_ID, 4);
			AssertHero(10, 5);
			// A shield of 4 on 5 armor ends at 8, below the plain sum of 9, so armor stops at a
			// ceiling.
			Take(CardManager.ARMOR2_ID, 4);
			AssertHero(10, 8);
			Assert.True(Cards.canMove);
		}

		[Fact]
		public void G4_FoodHealsAndPoisonHurtsPastArmorForThreeMoves()
		{
			StartRun(1);
			Cards.l_blockChance = 0;
			// The skeleton of 6 leaves 4 HP. Food shows 5 at once and adds the foodBuff object.
			Take(CardManager.SKELETON1_ID, 6);
			Take(CardManager.FOOD1_ID);
			AssertHero(5, 0);
			Assert.NotNull(Game.Find("foodBuff"));
			Take(CardManager.ARMOR1_ID, 1);
			// Between these two steps HP rises from 5 to 6 while the poison card is taken. The
			// foodBuff is gone and a poisonBuff takes its place.
			Take(CardManager.POISON_TRAP_ID, 1);
			AssertHero(6, 1);
			Assert.Null(Game.Find("foodBuff"));
			Assert.NotNull(Game.Find("poisonBuff"));
			Take(CardManager.COINS_ID);
			Take(CardManager.COINS_ID);
			// Over the two coin moves HP falls from 6 to 4 while armor stays 1, so the poison
			// bypasses armor. Its buff is gone after these moves.
			AssertHero(4, 1);
			Assert.Null(Game.Find("poisonBuff"));
		}

		[Fact]
		public void G4_ExpPotionSwordCardsBookAndAltar()
		{
			StartRun(1);
			Take(CardManager.POTION_EXP);
			Assert.Equal(40, Cards.curEXP);
			// A sword card of 5 lifts both HP and max HP to 11. One of 20 lowers HP by one and
			// leaves the maximum at 11.
			Take(CardManager.SWORDCARD_ID, 5);
			Assert.Equal((11, 11), (Hero.value, Hero.maxHP));
			Take(CardManager.SWORDCARD_ID, 20);
			Assert.Equal((10, 11), (Hero.value, Hero.maxHP));

			Take(CardManager.BOOK_ID);
			Assert.NotNull(Game.Find("Lvlupmenu(Clone)"));
			Tap("left_button");
			Game.Wait(2f);
			Assert.Null(Game.Find("Lvlupmenu(Clone)"));

			// Only asks that at least one of these six values differs after the altar, not which
			// one.
			var before = (Hero.value, Hero.armor, Hero.maxHP, Hero.maxArmor, Cards.needHeal, Cards.needPoison);
			Take(CardManager.ALTAR_ID);
			Assert.NotEqual(before, (Hero.value, Hero.armor, Hero.maxHP, Hero.maxArmor, Cards.needHeal, Cards.needPoison));
			Assert.True(Cards.canMove);
		}

		/// <summary>The middle frames of the key's tap windows for each of the lock's six bar layouts (LockMiniGame.Update).</summary>
		static readonly float[][] LockWindows = { new[] { 35f, 60, 86.5f }, new[] { 7.5f, 21, 65 }, new[] { 83f, 67.5f, 29.5f },
			new[] { 75f, 0, 25, 50 }, new[] { 87f, 69, 15 }, new[] { 81.5f, 51.5f, 12.5f, 67, 32.5f } };

		/// <summary>Plays the lock: taps as the key (track 1, 100 frames a turn) passes each window of the layout shown on
		/// track 2; a lost game taps the first window twice.</summary>
		void PlayLock(bool win)
		{
			var state = Game.Find("LockMiniGame(Clone)").GetComponent<SkeletonAnimation>().AnimationState;
			// Track 2 is held on one frame. Its index, read as TrackTime times 30, selects the
			// layout row 0 to 5 in LockWindows.
			var windows = LockWindows[(int)(state.GetCurrent(2).TrackTime * 30f)];
			foreach (var frame in win ? windows : new[] { windows[0], windows[0] })
			{
				// off is the frame distance between the key's position in its turn on track 1 and
				// the window's middle frame.
				Func<float> off = () => Math.Abs(state.GetCurrent(1).AnimationTime * 30f - frame);
				// The distance is measured both ways around the 100-frame turn. The loop steps up
				// to 200 frames, two full turns, until the key is within 2 frames. Worked: key at
				// 98 with a window at 0 gives off 98, and 100-98 is 2, which is not above 2, so
				// the loop stops there.
				for (int i = 0; i < 200 && Math.Min(off(), 100 - off()) > 2; i++) Game.Frame();
				Game.TapAt(Vector3.zero);
			}
		}

		/// <summary>
		/// The card types a plain barrel may turn into, checked against the slot's new type.
		/// </summary>
		static readonly int[] BarrelDrops = { 3, 36, 41, 4, 16, 18, 19, 9, 15, 31 };

		[Fact]
		public void G5_BarrelBreaksIntoADrop_AMimicBarrelIntoAMimicThatBites()
		{
			StartRun(1);
			Cards.l_blockChance = 0;
			var (x, y, _) = Neighbour();
			var hero = (Cards.playerx, Cards.playery);
			// Breaking the barrel leaves the hero in place. The slot gets a drop flagged fromBox.
			Take(CardManager.BARREL_ID);
			Assert.Equal(hero, (Cards.playerx, Cards.playery));
			Assert.Contains(Card(x, y).type, BarrelDrops);
			Assert.True(Card(x, y).fromBox && Cards.canMove);

			Cards.canMimik = 0;
			UnityEngine.Random.InitState(14); // the barrel's draw makes it a mimic
			Take(CardManager.BARREL_ID);
			Assert.Equal(CardManager.BARREL_MIMIK_ID, Card(x, y).type);
			Assert.Contains("sound: Puff", Reports);
			// The bite is read from the mimic before it is tapped. The hero loses exactly that
			// much from 10 HP, gains the same number of coins, and does not move.
			int bite = Card(x, y).value;
			Step(x, y);
			Assert.Equal(10 - bite, Hero.value);
			Assert.Equal(bite, Cards.curCoins);
			Assert.Equal(hero, (Cards.playerx, Cards.playery));
			Assert.True(Cards.canMove);
		}

		[Fact]
		public void G5_ChestLockWonOpensTheChest_LostCostsOneHPAndKeepsIt()
		{
			StartRun(1);
			var (x, y, _) = Neighbour();
			Put(x, y, CardManager.CHEST1_ID);
			// The chest object is kept so later asserts can tell whether the slot still holds the
			// same object.
			var chest = Cards.cards[x, y];
			Game.TapAt(Cards.cardPositions[x, y]);
			// Half a second in, the lock game is open, time is paused at scale 0 and the chest is
			// hidden.
			Game.Wait(0.5f);
			Assert.NotNull(Game.Find("LockMiniGame(Clone)"));
			Assert.Equal(0f, Time.timeScale);
			Assert.False(chest.activeSelf);
			// A lost lock takes 1 HP (10 to 9) and shows the same chest again.
			PlayLock(false);
			Game.Wait(1.5f);
			Assert.Null(Game.Find("LockMiniGame(Clone)"));
			AssertHero(9, 0);
			Assert.Same(chest, Cards.cards[x, y]);
			Assert.True(chest.activeSelf && Cards.canMove);

			Game.TapAt(Cards.cardPositions[x, y]);
			Game.Wait(0.5f);
			// After a win the key sound plays while time stays paused. Two seconds later time runs
			// again, HP is still 9 and the chest has been replaced by a fromBox card.
			PlayLock(true);
			Assert.Contains("sound: Key", Reports);
			Assert.Equal(0f, Time.timeScale);
			Game.Wait(2f);
			Assert.Equal(1f, Time.timeScale);
			AssertHero(9, 0);
			Assert.NotSame(chest, Cards.cards[x, y]);
			Assert.True(Card(x, y).fromBox && Cards.canMove);
		}

		[Fact]
		public void G5_AMimicChestBites_TheKeyOpensChestsWithoutTheLock()
		{
			StartRun(1);
			Cards.l_blockChance = 0;
			var (x, y, _) = Neighbour();
			Put(x, y, CardManager.CHEST1_ID);
			((ChestCard)Card(x, y)).isMimik = true;
			Game.TapAt(Cards.cardPositions[x, y]);
			Game.Wait(2f);
			Assert.Null(Game.Find("LockMiniGame(Clone)"));
			Assert.Equal(CardManager.CHEST_MIMIK_ID, Card(x, y).type);
			int bite = Card(x, y).value;
			Step(x, y);
			AssertHero(10 - bite, 0);

			// The key artefact sets needKey and artefact1 and shows its icon. After that a chest
			// opens with no lock game.
			Take(CardManager.ARTEFACT_KEY_ID);
			Assert.True(Cards.needKey && Values.artefact1);
			Assert.NotNull(Game.Find("artefact_icon1"));
			(x, y, _) = Neighbour();
			Put(x, y, CardManager.CHEST2_ID);
			var chest = Cards.cards[x, y];
			Game.TapAt(Cards.cardPositions[x, y]);
			Assert.Null(Game.Find("LockMiniGame(Clone)"));
			Game.Wait(2f);
			Assert.NotSame(chest, Cards.cards[x, y]);
			Assert.Equal(4, Cards.keysCount);
			Assert.True(Card(x, y).fromBox && Cards.canMove);
		}

		[Fact]
		public void G6_FireSpellBurnsTheCardsAroundIt_TheyAreReplacedAndTheHeroMovesOn()
		{
			StartRun(1);
			var spell = Inward();
			// Keeps the spell's four orthogonal neighbours that lie on the board and are not the
			// hero. Worked: a hero at (0,0) with the spell at (0,1) keeps only (1,1) and (0,2).
			var around = new[] { (spell.x - 1, spell.y), (spell.x + 1, spell.y), (spell.x, spell.y - 1), (spell.x, spell.y + 1) }
				.Where(p => p.Item1 >= 0 && p.Item1 < 3 && p.Item2 >= 0 && p.Item2 < 3 && p != (Cards.playerx, Cards.playery)).ToList();
			foreach (var (x, y) in around)
			{
				Put(x, y, CardManager.SKELETON1_ID);
				// The first neighbour gets 3 HP and the rest get 1. The fire removes one HP from
				// each, so the 1s die and are replaced while the first ends at 2.
				Card(x, y).setHP((x, y) == around[0] ? 3 : 1, false, false);
			}
			var before = around.Select(p => Cards.cards[p.Item1, p.Item2]).ToList();
			Put(spell.x, spell.y, CardManager.FIRE_SPELL_ID);
			Game.TapAt(Cards.cardPositions[spell.x, spell.y]);
			Game.Wait(0.5f);
			Assert.True(Cards.isOnFire);
			Assert.NotNull(Game.Find("FireBall(Clone)"));
			Game.Wait(4f);
			Assert.False(Cards.isOnFire);
			Assert.Equal(0, Cards.fballsLeft);
			int burnt = around.Count(p => !before.Contains(Cards.cards[p.Item1, p.Item2]));
			Assert.Equal(around.Count - 1, burnt);
			// Each burnt card brings 20 exp.
			Assert.Equal(20 * burnt, Cards.curEXP);
			Assert.Equal(2, Card(around[0].Item1, around[0].Item2).value);
			Assert.All(around, p => Assert.True(Cards.slotsState[p.Item1, p.Item2]));
			// The hero ends on the spell's slot.
			Assert.Equal(spell, (Cards.playerx, Cards.playery));
			AssertHeroMovesOn();
		}

		[Fact]
		public void G6_EnergySpellStrikesTwoCards_TheyAreReplacedAndTheHeroMovesOn()
		{
			StartRun(1);
			var hero = (Cards.playerx, Cards.playery);
			var spell = Inward();
			for (int n = 0; n < 9; n++)
				if ((n / 3, n % 3) != hero && (n / 3, n % 3) != spell)
				{
					// All seven other slots get 1-HP skeletons, so whichever two are struck are
					// killed and replaced.
					Put(n / 3, n % 3, CardManager.SKELETON1_ID);
					Card(n / 3, n % 3).setHP(1, false, false);
				}
			var before = Objects();
			Put(spell.x, spell.y, CardManager.ENERGY_SPELL_ID);
			Game.TapAt(Cards.cardPositions[spell.x, spell.y]);
			Game.Wait(0.3f);
			Assert.Contains(Engine.LiveObjects(), g => g.name.StartsWith("Lightning"));
			Game.Wait(4f);
			// isOnLight is non-public and is read by reflection on the manager instance. It must
			// be false once the strikes end.
			Assert.False((bool)typeof(CardManager).GetField("isOnLight", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Cards));
			Assert.Equal(0, Cards.lightsLeft);
			var after = Objects();
			// The spell's own slot is left out, so only struck cards are counted. Two kills at 20
			// exp each make the 40 below.
			int struck = Enumerable.Range(0, 9).Count(n => (n / 3, n % 3) != spell && after[n] != before[n]);
			Assert.Equal(2, struck);
			Assert.Equal(40, Cards.curEXP);
			// Unlike the fire spell, the energy spell leaves the hero on its slot.
			Assert.Equal(hero, (Cards.playerx, Cards.playery));
			AssertHeroMovesOn();
		}

		[Fact]
		public void G6_BombClearsTheBoardButTheHeroAndAChest()
		{
			StartRun(1);
			var hero = (Cards.playerx, Cards.playery);
			var chest = Far();
			Put(chest.x, chest.y, CardManager.CHEST1_ID);
			var before = Objects();
			Take(CardManager.BOMB_ID);
			Game.Wait(2f);
			var after = Objects();
			Assert.Equal(hero, (Cards.playerx, Cards.playery));
			for (int n = 0; n < 9; n++)
				Assert.Equal((n / 3, n % 3) == hero || (n / 3, n % 3) == chest, after[n] == before[n]);
			// Exactly nine card objects remain alive, so the replaced cards do not linger beside
			// the new ones.
			Assert.Equal(9, Engine.LiveObjects().Count(g => g.GetComponent<BaseCard>() != null));
			Assert.Contains("sound: Explosion", Reports);
			Assert.True(Cards.canMove && !Cards.isReloading);
		}
	}
}
