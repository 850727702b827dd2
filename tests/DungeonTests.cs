// Jobs G7 to G10 in a run of "Game3x3": the special enemies, the bosses the countdown brings, artefacts and level-ups.
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class DungeonTests : RunTest
	{
		static readonly string[] Swipes = { "up", "down", "left", "right" };
		static readonly int[] Dx = { -1, 1, 0, 0 }, Dy = { 0, 0, -1, 1 };
		/// <summary>The boss card types by CardManager.bossType 1..6.</summary>
		static readonly int[] Bosses = { CardManager.BOSS1_ID, CardManager.BOSS2_ID, CardManager.BOSS3_ID, CardManager.BOSS4_ID, CardManager.BOSS5_ID, CardManager.BOSS_GOBLIN_ID };

		/// <summary>Called on every frame of a step's move.</summary>
		Action watch;

		BaseCard Hero { get { return Card(Cards.playerx, Cards.playery); } }
		(int, int) HeroAt { get { return (Cards.playerx, Cards.playery); } }

		void MakeHeroStrong()
		{
			Hero.maxHP = 50;
			Hero.setHP(50, false, false);
		}

		(int x, int y) Where(int type)
		{
			for (int x = 0; x < Cards.maxi; x++)
				for (int y = 0; y < Cards.maxj; y++)
					if (Cards.cards[x, y] != null && Card(x, y).type == type) return (x, y);
			return (-1, -1);
		}

		int Count(int type) { return Enumerable.Range(0, 9).Count(n => Cards.cards[n / 3, n % 3] != null && Card(n / 3, n % 3).type == type); }

		/// <summary>Starts the run; seed 7 puts the hero at (1,2).</summary>
		void StartWithHeroAt12()
		{
			StartRun(1);
			Assert.Equal((1, 2), HeroAt);
		}

		/// <summary>Puts a card of that type next to the hero (first of up, down, left, right not holding a boss) and moves
		/// onto it; a seed given is set just before the swipe. Returns the card's value.</summary>
		int Step(int type = CardManager.COINS_ID, int seed = -1)
		{
			for (int d = 0; d < 4; d++)
			{
				int x = Cards.playerx + Dx[d], y = Cards.playery + Dy[d];
				if (x < 0 || y < 0 || x >= Cards.maxi || y >= Cards.maxj || Bosses.Contains(Card(x, y).type)) continue;
				Put(x, y, type);
				int value = Card(x, y).value;
				var from = HeroAt;
				if (seed >= 0) UnityEngine.Random.InitState(seed);
				Game.Swipe(Swipes[d]);
				for (int f = 0; f < 120; f++)
				{
					Game.Frame();
					watch?.Invoke();
				}
				Assert.NotEqual(from, HeroAt);
				return value;
			}
			throw new InvalidOperationException("no card to step on");
		}

		/// <summary>Steps on coins until the countdown shows 1; the last step brings the boss (1..6). GetNextCardType draws it
		/// with Random.Range(1, 7), the step's first draw, so the stand-in's generator (System.Random) is seeded to draw it.</summary>
		BaseCard BringBoss(int boss)
		{
			while (Cards.bossTextUI.text != "1") Step();
			Step(seed: Enumerable.Range(0, 100).First(s => new System.Random(s).Next(1, 7) == boss));
			Assert.Equal("0", Cards.bossTextUI.text);
			Assert.True(Cards.isBossAlive);
			Assert.Equal(boss, Cards.bossType);
			var (x, y) = Where(Bosses[boss - 1]);
			return Card(x, y);
		}

		/// <summary>Walks next to the boss over coins and fights it (a level-up on the way is taken on the left).</summary>
		void Kill(int type)
		{
			Hero.setHP(Hero.maxHP, false, false);
			for (int i = 0; i < 6 && Where(type).x >= 0; i++)
			{
				var (x, y) = Where(type);
				int dx = x - Cards.playerx, dy = y - Cards.playery, d = dx != 0 ? (dx < 0 ? 0 : 1) : (dy < 0 ? 2 : 3);
				if (Math.Abs(dx) + Math.Abs(dy) > 1) Put(Cards.playerx + Dx[d], Cards.playery + Dy[d], CardManager.COINS_ID);
				Game.Swipe(Swipes[d]);
				Game.Wait(2f);
				if (Game.Find("Lvlupmenu(Clone)") != null)
				{
					Tap("left_button");
					Game.Wait(3f);
				}
			}
			Assert.Equal(-1, Where(type).x);
			Assert.True(Cards.canMove);
		}

		[Fact]
		public void G7_ShamanBuffsEnemies_ImpSpoilsPotions_EggsHatchASpider_PudgeExplodes_NotFromAfar()
		{
			// steps go up and down column 2, so (1,0), (1,1), (2,0) and (2,1) stay put
			StartWithHeroAt12();
			MakeHeroStrong();
			Put(1, 0, CardManager.SHAMAN_ENEMY_ID);
			Put(2, 0, CardManager.SKELETON1_ID);
			Put(2, 1, CardManager.IMP_ENEMY_ID);
			Put(1, 1, CardManager.HP_POTION1_ID);
			int enemy = Card(2, 0).value, potion = Card(1, 1).value;
			Game.TapAt(Cards.cardPositions[1, 0]);
			Game.Wait(1f);
			Assert.Equal((1, 2), HeroAt);
			Assert.Equal(CardManager.SHAMAN_ENEMY_ID, Card(1, 0).type);

			Step();
			Assert.Equal(enemy, Card(2, 0).value);
			Step();
			Assert.Equal(enemy + 1, Card(2, 0).value);
			Assert.Equal(potion - 1, Card(1, 1).value);

			Put(1, 0, CardManager.COINS_ID);
			Put(2, 1, CardManager.COINS_ID);
			Put(2, 0, CardManager.EGGS_ID);
			Card(2, 0).setHP(2, false, false);
			Step();
			Assert.Equal(1, Card(2, 0).value);
			Step();
			Game.Wait(2f);
			Assert.Equal(CardManager.SPIDER_ID, Card(2, 0).type);

			// the hero lands at (0,2), next to the pudge at its last point
			Put(0, 1, CardManager.PUDGE_ENEMY_ID);
			Card(0, 1).setHP(1, false, false);
			int hp = Hero.value;
			Step();
			Game.Wait(2f);
			Assert.Equal(-1, Where(CardManager.PUDGE_ENEMY_ID).x);
			Assert.Equal(hp - 3, Hero.value);
			Assert.Contains("sound: Explosion", Reports);
			Assert.True(Cards.canMove);
		}

		[Fact]
		public void G7_ChestEnemyLeavesAChest_CrystalEnemyCrystals_BeeNestStingsThenHoney()
		{
			StartWithHeroAt12();
			MakeHeroStrong();
			Put(0, 2, CardManager.CHESTENEMY_ID);
			int value = Card(0, 2).value, hp = Hero.value;
			Game.TapAt(Cards.cardPositions[0, 2]);
			Game.Wait(2f);
			Assert.Equal((1, 2), HeroAt);
			Assert.Equal(value, Cards.curCoins);
			Assert.Equal(hp - value, Hero.value);
			Assert.Equal(CardManager.CHEST1_ID, Card(0, 2).type);

			Put(1, 1, CardManager.CRYSTAL_ENEMY_ID);
			Game.Swipe("left");
			Game.Wait(2f);
			Assert.Equal((1, 1), HeroAt);
			Assert.Equal(1, Count(CardManager.CRYSTALS1_ID));

			Put(2, 1, CardManager.BEE_NEST);
			int coins = Cards.curCoins, stings = 0;
			hp = Hero.value;
			for (; stings < 4 && Card(2, 1).type == CardManager.BEE_NEST; stings++)
			{
				Game.TapAt(Cards.cardPositions[2, 1]);
				Game.Wait(2.5f);
			}
			Assert.InRange(stings, 2, 3);
			Assert.Equal((1, 1), HeroAt);
			Assert.Equal(hp - stings, Hero.value);
			Assert.True(Cards.curCoins > coins);
			Assert.Equal(CardManager.FOOD3_ID, Card(2, 1).type);
			Game.Swipe("down");
			Game.Wait(2f);
			Assert.Equal((2, 1), HeroAt);
			Assert.True(Cards.needHeal);
			Assert.Equal(hp - stings + 1, Hero.value);
			Assert.NotNull(Game.Find("foodBuff"));
		}

		[Fact]
		public void G8_BossCountdownCountsMovesDown_NotWhileTheBossLives_ThenOneLonger()
		{
			StartRun(1);
			MakeHeroStrong();
			Assert.Equal("10", Cards.bossTextUI.text);
			for (int left = 9; left >= 0; left--)
			{
				Assert.False(Cards.isBossAlive);
				Step();
				Assert.Equal(left.ToString(), Cards.bossTextUI.text);
			}
			Assert.True(Cards.isBossAlive);
			int boss = Bosses[Cards.bossType - 1];
			Assert.Equal(1, Enumerable.Range(0, 9).Count(n => Bosses.Contains(Card(n / 3, n % 3).type)));
			Step();
			Assert.Equal("0", Cards.bossTextUI.text);

			// a tap on the boss from afar is no attack
			var (x, y) = Where(boss);
			Assert.True(Math.Abs(x - Cards.playerx) + Math.Abs(y - Cards.playery) > 1);
			var at = HeroAt;
			Game.TapAt(Cards.cardPositions[x, y]);
			Game.Wait(1f);
			Assert.Equal(at, HeroAt);
			Assert.Equal((x, y), Where(boss));

			Kill(boss);
			Assert.False(Cards.isBossAlive);
			Assert.Contains(Game.Show().Split('\n'), l => l.Contains("bossCount (") && l.Contains("text \"11\""));
			Step();
			Assert.Equal("10", Cards.bossTextUI.text);
		}

		[Fact]
		public void G8_EachBossTheCountdownBringsHasItsEffect_AndLeavesATreasureChest()
		{
			StartRun(1);
			MakeHeroStrong();
			for (int b = 1; b <= 6; b++)
			{
				var boss = BringBoss(b);
				int hp = Hero.value, coins = Cards.curCoins, bossValue = boss.value;
				if (b == 1)
				{
					// the other cards turn face down
					Assert.True(Cards.isBlind);
					for (int n = 0; n < 9; n++)
						if (Card(n / 3, n % 3) != boss && Card(n / 3, n % 3) != Hero) Assert.Equal("card_close_blind", Track(n / 3, n % 3, 2));
				}
				else if (b == 2)
				{
					// it heals when the hero is hurt
					Step(CardManager.SKELETON1_ID);
					Assert.True(Hero.value < hp);
					Assert.Equal(bossValue + 1, boss.value);
				}
				else if (b == 3)
				{
					// it lays eggs: the card the next move brings
					Assert.Equal(0, Count(CardManager.EGGS_ID));
					Step();
					Assert.Equal(1, Count(CardManager.EGGS_ID));
				}
				else if (b == 4)
				{
					// it drains the hero's HP into its own
					Step();
					Assert.Equal(hp - 1, Hero.value);
					Assert.Equal(bossValue + 1, boss.value);
				}
				else if (b == 5)
					Assert.True(Cards.isSkillsClosed);
				else
				{
					// it takes a coin on every move
					int got = Step();
					Assert.Equal(coins + got - 1, Cards.curCoins);
				}

				int chests = Count(CardManager.CHEST2_ID);
				Kill(Bosses[b - 1]);
				Assert.False(Cards.isBossAlive || Cards.isBlind || Cards.isSkillsClosed);
				Assert.Equal(chests + 1, Count(CardManager.CHEST2_ID));
				Assert.Equal((10 + b).ToString(), Cards.bossTextUI.text);
			}
		}

		bool Shown(string name) { return Game.Find(name) != null; }

		[Fact]
		public void G9_PickupsChangeTheHeroAndLightTheArtefactBar_NotFromAfar()
		{
			StartWithHeroAt12();
			Assert.DoesNotContain(Enumerable.Range(1, 16), i => Shown("artefact_icon" + i));
			Put(0, 1, CardManager.ARTEFACT_RING_ID);
			Game.TapAt(Cards.cardPositions[0, 1]);
			Game.Wait(1f);
			Assert.Equal((1, 2), HeroAt);
			Assert.False(Shown("artefact_icon3"));

			Step(CardManager.ARTEFACT_RING_ID);
			Assert.Equal((11, 11), (Hero.maxHP, Hero.value));
			Assert.True(Shown("artefact_icon3"));
			Step(CardManager.ARTEFACT_BRACER_ID);
			Assert.Equal((9, 1), (Hero.maxArmor, Hero.armor));
			Assert.True(Shown("artefact_icon8"));
			Step(CardManager.ARTEFACT_KEY_ID);
			Assert.True(Shown("artefact_icon1"));
			Assert.Equal(5, Cards.keysCount);
			// with the key a chest opens without the lock
			Put(1, 2, CardManager.CHEST1_ID);
			Game.Swipe("down");
			Game.Wait(2f);
			Assert.Null(Game.Find("LockMiniGame(Clone)"));
			Assert.Equal(4, Cards.keysCount);
			Assert.NotEqual(CardManager.CHEST1_ID, Card(1, 2).type);
			Assert.Equal(new[] { 1, 3, 8 }, Enumerable.Range(1, 16).Where(i => Shown("artefact_icon" + i)));
			Assert.Contains(Game.Show().Split('\n'), l => l.StartsWith("  artefact_icon8 ("));
		}

		[Fact]
		public void G9_RandomLightningMeteorAndFireParts_StrikeOnMoves_AndTheRunMovesOn()
		{
			StartRun(1);
			Step(CardManager.ARTEFACT_LIGHT_ID);
			Step(CardManager.ARTEFACT_METEOR_ID);
			Step(CardManager.ARTEFACT_FIREPART_ID);
			Assert.True(Cards.canLightning && Cards.canArtMeteor && Cards.canArtFire);
			Assert.Equal(new[] { 6, 10, 11 }, Enumerable.Range(1, 16).Where(i => Shown("artefact_icon" + i)));

			// a move that lands has a 5% chance of each; every step moves the hero, so the run moves on after each
			int lightning = 0, meteors = 0, fires = 0;
			bool meteor = false, fire = false;
			watch = () => { meteor |= Cards.isMeteorActive; fire |= Cards.waitFireArt; };
			for (int steps = 0; steps < 80 && (lightning == 0 || meteors == 0 || fires == 0); steps++)
			{
				int electric = Reports.Count(r => r == "sound: Electric");
				meteor = fire = false;
				Step();
				lightning += Reports.Count(r => r == "sound: Electric") - electric;
				meteors += meteor ? 1 : 0;
				fires += fire ? 1 : 0;
			}
			Assert.True(lightning > 0 && meteors > 0 && fires > 0);
			Assert.Contains(Reports, r => r == "sound: Explosion");
			Step();
			Assert.False(Cards.isMeteorActive || Cards.waitFireArt);
			Assert.True(Cards.canMove);
		}

		[Fact]
		public void G9_TheMeteorSparesACardStillSlidingIn_AndTheRunMovesOn()
		{
			StartWithHeroAt12();
			MakeHeroStrong();
			foreach (var (x, y) in new[] { (0, 0), (0, 1), (0, 2), (1, 0), (1, 1), (2, 0), (2, 1) }) Put(x, y, CardManager.COINS_ID);
			Put(2, 2, CardManager.SKELETON1_ID);
			var enemy = Card(2, 2);
			enemy.setHP(1, false, false);
			Cards.AddMeteor();
			Game.Frame();
			// the hero takes the coins above; the enemy slides up into its cell while the meteor falls on it
			Game.Swipe("up");
			Game.Wait(3f);
			Assert.False(Cards.isMeteorActive);
			Assert.Equal((1, 2, 1), (enemy.curx, enemy.cury, enemy.value));
			Assert.True(Cards.canMove);
			Step();
		}

		[Fact]
		public void S5_BoughtKeyAndCrystalArtefacts_WorkInTheRunAsPickedUpOnes()
		{
			Game.Wait(3f);
			Values.canDailyReward = false;
			Values.needTutorial = false;
			Values.curCoins = 5000;
			Values.needGenerate = false;
			(Values.slot1art, Values.slot2art, Values.slot3art) = (1, 12, 3);
			Tap("start btn");
			Game.Wait(2f);
			Tap("Start Button");
			Game.Wait(1f);
			Tap("Artefact1Btn");
			Tap("Artefact2Btn");
			Tap("DungeonButton");
			Game.Wait(4f);
			Assert.Equal("Game3x3", Engine.ActiveScene);

			// the key opens chests without the lock, more than one
			var (x, y, swipe) = Neighbour();
			for (int chest = 0; chest < 2; chest++)
			{
				Put(x, y, CardManager.CHEST1_ID);
				Game.Swipe(swipe);
				Game.Wait(2f);
				Assert.Null(Game.Find("LockMiniGame(Clone)"));
				Assert.NotEqual(CardManager.CHEST1_ID, Card(x, y).type);
			}
			// a crystal card is worth one more: 2..4 instead of 1..3
			var values = Enumerable.Range(0, 12).Select(n => { Put(x, y, CardManager.CRYSTALS1_ID); return Card(x, y).value; }).ToList();
			Assert.True(values.Min() >= 2 && values.Max() == 4, string.Join(",", values));
		}

		[Fact]
		public void G10_ExpToLevel_EachLevelNeedsMore_CoinMultiplierOnEvenLevels()
		{
			StartRun(1);
			var expected = new[] { (40, 0, 40, 100, 1), (60, 1, 0, 150, 1), (170, 2, 20, 200, 2), (179, 2, 199, 200, 2),
				(1, 3, 0, 250, 2), (250, 4, 0, 350, 3), (350, 5, 0, 450, 3) };
			foreach (var (exp, level, cur, max, multiplier) in expected)
			{
				Cards.ReceiveExp(exp);
				Assert.Equal((level, cur, max, multiplier), (Cards.currentLevel, Cards.curEXP, Cards.maxEXP, Cards.coinMultiplier));
				Assert.Equal(cur + "/" + max, Cards.expText.expText.text);
			}
			Cards.currentLevel = 20;
			Cards.ReceiveExp(1000);
			Assert.Equal((20, 0), (Cards.currentLevel, Cards.curEXP));
		}

		[Fact]
		public void G10_TwoLevelUps_TheMenuOffersTwoRewards_NoMoveWhileItIsOpen()
		{
			StartRun(1);
			Step(CardManager.POTION_EXP);
			Step(CardManager.POTION_EXP);
			Assert.Equal((0, 80), (Cards.currentLevel, Cards.curEXP));
			Assert.Null(Game.Find("Lvlupmenu(Clone)"));
			Step(CardManager.SKELETON1_ID);
			Assert.Equal((1, 0, "0/150"), (Cards.currentLevel, Cards.curEXP, Cards.expText.expText.text));
			Assert.NotNull(Game.Find("Lvlupmenu(Clone)"));
			Assert.Null(Game.Find("card1(Clone)"));
			var at = HeroAt;
			Game.Swipe("down");
			Game.Wait(1f);
			Assert.Equal(at, HeroAt);

			// seed 7: the left reward is armor, in its gold version (+2)
			Tap("left_button");
			Game.Wait(3f);
			Assert.Null(Game.Find("Lvlupmenu(Clone)"));
			Assert.NotNull(Game.Find("card1(Clone)"));
			Assert.Equal((2, 10), (Hero.armor, Hero.maxArmor));
			Assert.True(Cards.canMove);

			var skill = Game.Find("Skill1(Clone)").GetComponent<Skill1>();
			int damage = skill.damage;
			for (int i = 0; i < 4; i++) Step(CardManager.POTION_EXP);
			Assert.Equal((2, 10, "x2"), (Cards.currentLevel, Cards.curEXP, Cards.coinsText.coinsX.text));
			// the right reward strengthens the open skill, here in its gold version too
			Tap("right_button");
			Game.Wait(3f);
			Assert.Null(Game.Find("Lvlupmenu(Clone)"));
			Assert.Equal(damage + 2, skill.damage);
			Step();
		}

		[Fact]
		public void G10_TheLevelUpMenuShowsHeroFivesSkillInTheGamesLanguage()
		{
			Values.cur_lang = "ua";
			StartRun(1, hero: 5);
			Cards.ReceiveExp(100);
			Step();
			float text = Game.Find("Lvlupmenu(Clone)").GetComponent<SkeletonAnimation>().AnimationState.GetCurrent(3).TrackTime;
			Assert.InRange(text, 23f / 30, 46f / 30);
		}
	}
}
