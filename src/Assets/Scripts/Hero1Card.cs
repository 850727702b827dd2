/*
 * Runs the hero card: a Spine skeleton whose tracks double as frozen displays, where TimeScale 0
 * plus a chosen TrackTime picks the frame for numbers, bars and gear. Start builds those tracks,
 * then hooks the event and completion handlers that play the intro and landing effect. setHP and
 * setArmor clamp values and write them into tracks 3 to 6. Update shows max values on tap and
 * slides the card into its slot. On arrival it runs the per-move effects (random artifacts, boss
 * effects, food, poison and needls healing) through the shared CardManager.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class Hero1Card : BaseCard
{
	/// <summary>
	/// Buff icon spots: midPos when only one buff is shown, leftPos and rightPos when food and
	/// poison are both active.
	/// </summary>
	private Vector3 midPos = new Vector3 (0f, -1.6f, 0f);
	private Vector3 rightPos = new Vector3 (0.365f, -1.6f, 0f);
	private Vector3 leftPos = new Vector3 (-0.365f, -1.6f, 0f);

	/// <summary>
	/// Boss 4 fires when boss4count reaches maxbosscount and then resets to 0. With max 2 it fires
	/// on the 2nd arrival and then every 3rd. In gameMode 2 (max 1) it fires on the 1st arrival and
	/// then every 2nd.
	/// </summary>
	private int maxbosscount = 2;
	private int boss4count = 1;

	/// <summary>
	/// needSwitch1 clears on the first "startevent", which spawns landFX. Only after that does the
	/// first completion on track 0 start "card_open", once, by clearing needSwitch2.
	/// </summary>
	private bool needSwitch1;
	private bool needSwitch2;
	/// <summary>
	/// While true, completion of track 2 frees the slot, spawns a dissolver for the next card type
	/// and destroys this card.
	/// </summary>
	private bool isLightning;
	private SkeletonAnimation heroAnim;
	public GameObject landFX;
	public GameObject dissolver;
	public GameObject rush1fx;
	public GameObject rush2fx;
	public GameObject rush3fx;
	public GameObject rushFX;

	public SkeletonAnimation foodBuff;
	public SkeletonAnimation poisonBuff;
	private TrackEntry foodTrack;
	private TrackEntry poisonTrack;
	private bool isFoodBuff;
	private bool isPoisonBuff;

	private bool showNumbs;
	private bool showPoisonNumbs;

	private CardManager cardManager;
	private bool canShowHP;

	/// <summary>
	/// After a tap shows the max values, showHPCount counts down one second before backShowHP
	/// restores the real display.
	/// </summary>
	private bool backShowHP;
	private float showHPCount;

	/// <summary>
	/// One-shot flag consumed on the next arrival, adding cardManager.lifestCount HP when the hero
	/// is alive and below max.
	/// </summary>
	public bool needls;

	private void Start()
	{
		GameValues _gameValues = SceneController.Instance.GetComponent<GameValues> ();

		cardManager = CardManager.Instance;
		if (cardManager.gameMode == 2) {
			maxbosscount = 1;
		} 

		needSwitch1 = true;
		needSwitch2 = true;
		needMove = false;
		isLightning = false;
		showNumbs = false;
		showPoisonNumbs = false;
		canShowHP = true;
		backShowHP = false;
		showHPCount = 1f;
		heroAnim = GetComponent<SkeletonAnimation> ();
		TrackEntry _track = heroAnim.AnimationState.SetAnimation (0, "card_start2", false);
		_track.TimeScale = 1.5f;

		// Starting the looping idle at a random time between 0 and 50/30 s puts cards out of phase
		// with each other.
		heroAnim.AnimationState.SetAnimation (9, "idle1", true).TrackTime = Random.Range (0f, 50f) / 30f;

		// Gear tracks are frozen: time 0 shows tier 1 and 0.053333333 shows tier 2. Any other tier
		// keeps the start frame.
		TrackEntry _track2 = heroAnim.AnimationState.SetAnimation (10, "idle_sword", false);
		_track2.TimeScale = 0;
		if (_gameValues.hero1CurSword == 1) {
			_track2.TrackTime = 0f;
		} else if (_gameValues.hero1CurSword == 2) {
			_track2.TrackTime = 0.053333333f;
		}

		TrackEntry _track3 = heroAnim.AnimationState.SetAnimation (11, "idle_body", false);
		_track3.TimeScale = 0;
		if (_gameValues.hero1CurBody == 1) {
			_track3.TrackTime = 0f;
		} else if (_gameValues.hero1CurBody == 2) {
			_track3.TrackTime = 0.053333333f;
		}

		TrackEntry _track4 = heroAnim.AnimationState.SetAnimation (12, "idle_helm", false);
		_track4.TimeScale = 0;
		if (_gameValues.hero1CurHelm == 1) {
			_track4.TrackTime = 0f;
		} else if (_gameValues.hero1CurHelm == 2) {
			_track4.TrackTime = 0.053333333f;
		}

		// The number tracks (3 HP, 4 armor) are frozen, and setHP/setArmor seek them to (n +
		// 0.6)/30. A value of 7 gives 7.6/30 ≈ 0.253 s.
		TrackEntry _track5 = heroAnim.AnimationState.SetAnimation (3, "numbers", false);
		_track5.TimeScale = 0;
		TrackEntry _track6 = heroAnim.AnimationState.SetAnimation (4, "numbers2", false);
		_track6.TimeScale = 0;
		TrackEntry _track7 = heroAnim.AnimationState.SetAnimation (5, "hpBar", false);
		_track7.TimeScale = 0;
		// Bars seek to the percentage as a frame at 30 fps. HP 5 of maxHP 10 gives 50/30 ≈ 1.667
		// s.
		_track7.TrackTime = value / (float)maxHP * 100 / 30f;
		TrackEntry _track8 = heroAnim.AnimationState.SetAnimation (6, "arBar", false);
		_track8.TimeScale = 0;
		_track8.TrackTime = armor / (float)maxArmor * 100 / 30f;

		// _dmg is false, so armor is skipped and only the HP number is written. The number tracks
		// must already exist here, since setHP returns early without track 3.
		setHP (value, false, true);
		setArmor (armor);

		heroAnim.AnimationState.Event += HandleEvent;
		heroAnim.AnimationState.Complete += delegate(TrackEntry _track_) 
		{
			// Track 2 completing matters only while isLightning is set; the slot is marked empty
			// before the card is destroyed.
			if(isLightning && _track_.TrackIndex == 2)
			{
				isLightning = false;
				cardManager.slotsState[curx,cury] = false;	
				
				GameObject tmpDis = Instantiate(dissolver, transform.position, new Quaternion(0f, 0f, 0f, 1f));
				DestroyCard _destroyCard = tmpDis.GetComponent<DestroyCard>();
				_destroyCard.targetX = curx;
				_destroyCard.targetY = cury;
				_destroyCard.targetType = cardManager.GetNextCardType();
				
				Destroy(gameObject);
			}
			// The intro on track 0 opens the card only after the land event has fired.
			if (needSwitch2 && !needSwitch1 && _track_.TrackIndex == 0) 
			{
				needSwitch2 = false;
				TrackEntry _t = heroAnim.AnimationState.SetAnimation (2, "card_open", false);
				_t.TimeScale = 1.5f;
			}
		};
	}

	/// <summary>
	/// Shows the food icon with its fill track frozen at time 0. Update later seeks that track as
	/// healCount drops.
	/// </summary>
	public void ActivateFoodBuff()
	{
		foodBuff.gameObject.SetActive (true);
		isFoodBuff = true;
		foodTrack = foodBuff.AnimationState.SetAnimation (1, "food_fill", false);
		foodTrack.TimeScale = 0;
		foodTrack.TrackTime = 0;

		if (isPoisonBuff) {
			foodBuff.gameObject.transform.localPosition = leftPos;
			poisonBuff.gameObject.transform.localPosition = rightPos;
		} else {
			foodBuff.gameObject.transform.localPosition = midPos;
		}
	}

	public void ActivatePoisonBuff()
	{
		poisonBuff.gameObject.SetActive (true);
		isPoisonBuff = true;
		poisonTrack = poisonBuff.AnimationState.SetAnimation (1, "poison_fill", false);
		poisonTrack.TimeScale = 0;
		poisonTrack.TrackTime = 0;

		if (isFoodBuff) {
			foodBuff.gameObject.transform.localPosition = leftPos;
			poisonBuff.gameObject.transform.localPosition = rightPos;
		} else {
			poisonBuff.gameObject.transform.localPosition = midPos;
		}
	}

	void HandleEvent (TrackEntry _track, Spine.Event _event) 
	{
		// Only the first "startevent" spawns the landing effect.
		if (_event.Data.Name == "startevent") 
		{
			if (needSwitch1) 
			{
				needSwitch1 = false;
				Instantiate(landFX, transform.position, new Quaternion(0f, 0f, 0f,1f));
			}
		}
	}

	public override void setHP(int _value, bool _dmg = true, bool _armor = true)
	{
		// The damage is the drop from the current HP, so a heal gives a negative value.
		int _damage = value - _value;
		
		// Armor soaks damage first, and any overflow recurses into HP. With HP 10 and armor 3,
		// setHP(6) gives a damage of 4, so armor becomes 0 and the call recurses with setHP(9). If
		// armor covers the whole damage, HP does not change.
		if (armor > 0 && _dmg && _armor) 
		{
			int _tmp = armor - _damage;
			setArmor(_tmp);
			if (_tmp < 0) 
			{
				setHP(value + _tmp, true, true);
			}
		} 
		else 
		{	
			// These one-shot flags are set by Update just before a heal or a poison tick, so each
			// shows a single label of the absolute change.
			if(showNumbs)
			{
				showNumbs = false;
				cardManager.ShowLabels(Mathf.Abs(_damage),false,curx,cury,false);
			}
			if(showPoisonNumbs)
			{
				showPoisonNumbs = false;
				cardManager.ShowLabels(Mathf.Abs(_damage),true,curx,cury,false);
			}

			// Without the number track, HP is neither clamped nor stored.
			TrackEntry tmp = heroAnim.AnimationState.GetCurrent (3);
			if (tmp == null) 
			{
				return;
			} 
			else 
			{
				// Reaching 0 HP stops play and allows the game to end.
				if (_value <= 0) 
				{
					_value = 0;
					cardManager.canPlay = false;
					cardManager.canEndGame = true;
				} 
				else if (_value > maxHP) 
				{
					_value = maxHP;
				}
				
				tmp.TrackTime = (_value + 0.6f) / 30f;
				value = _value;
				
				TrackEntry trackHP = heroAnim.AnimationState.GetCurrent (5);
				trackHP.TrackTime = value / (float)maxHP * 100 / 30f;
			}
		}
	}

	public override void setArmor(int _value)
	{
		// Clamps armor to the range 0 to maxArmor, then updates the number track 4 and the bar
		// track 6.
		int _damage = armor - _value;
		
		if(_damage > armor)
		{
			_damage = armor;
		}
		TrackEntry tmp = heroAnim.AnimationState.GetCurrent (4);
		if (tmp == null) 
		{			
			return;
		}
		else
		{
			if (_value <= 0) 
			{
				_value = 0;
			} 
			else if (_value > maxArmor) 
			{
				_value = maxArmor;
			}
			tmp.TrackTime = (_value + 0.6f) / 30f;
			armor = _value;
			
			TrackEntry trackAR = heroAnim.AnimationState.GetCurrent (6);
			trackAR.TrackTime = armor / (float)maxArmor * 100 / 30f;
		}
	}

	/// <summary>
	/// Directions 0 to 3 lay the three rush effects along the top, bottom, left or right edge. Any
	/// other value keeps their old positions but still shows rushFX.
	/// </summary>
	public void SetRushFX(int _direction)
	{
		if (_direction == 0) {
			rush1fx.transform.localPosition = new Vector3(-.96f, 2.06f, 0f);
			rush2fx.transform.localPosition = new Vector3(-.02f, 2.04f, 0f);
			rush3fx.transform.localPosition = new Vector3(1.06f, 2.02f, 0f);
		} else if (_direction == 1) {
			rush1fx.transform.localPosition = new Vector3(-.96f, -2.06f, 0f);
			rush2fx.transform.localPosition = new Vector3(-.02f, -2.04f, 0f);
			rush3fx.transform.localPosition = new Vector3(1.06f, -2.02f, 0f);
		}else if (_direction == 2) {
			rush1fx.transform.localPosition = new Vector3(-1.62f, 1.21f, 0f);
			rush2fx.transform.localPosition = new Vector3(-1.62f, -0.14f, 0f);
			rush3fx.transform.localPosition = new Vector3(-1.62f, -1.61f, 0f);
		}else if (_direction == 3) {
			rush1fx.transform.localPosition = new Vector3(1.62f, 1.21f, 0f);
			rush2fx.transform.localPosition = new Vector3(1.62f, -0.14f, 0f);
			rush3fx.transform.localPosition = new Vector3(1.62f, -1.61f, 0f);
		}
		rushFX.SetActive (true);
	}
	public void SetRushOff()
	{
		rushFX.SetActive (false);
	}
	/// <summary>
	/// Lightning has no effect on this card.
	/// </summary>
	public override void ReceiveLightning (int _value)
	{
	}

	private void Update () 
	{
		// While paused, taps, the HP display timer and movement all freeze.
		if(cardManager.isPaused)
		{
			return;
		}

		if(canShowHP && cardManager.canPlay)
		{
			if(MyInputManager.Instance.tap)
			{
				Vector3 _tmpVec3 = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
				Vector2 _vec2 = new Vector2(_tmpVec3.x, _tmpVec3.y);
				RaycastHit2D _hit = Physics2D.Raycast(_vec2, Camera.main.transform.forward);
				
				// A tap on a Player-tagged collider shows maxHP and maxArmor as numbers and drops
				// both bars to their zero frame.
				if (_hit.collider != null && _hit.transform.tag == "Player") 
				{
					TrackEntry trackHP = heroAnim.AnimationState.GetCurrent (5);
					trackHP.TrackTime = 0f;
					TrackEntry trackAP = heroAnim.AnimationState.GetCurrent (6);
					trackAP.TrackTime = 0f;
					
					TrackEntry _track = heroAnim.AnimationState.GetCurrent (3);
					_track.TrackTime = (maxHP + 0.6f) / 30f;
					TrackEntry _track2 = heroAnim.AnimationState.GetCurrent (4);
					_track2.TrackTime = (maxArmor + 0.6f) / 30f;	
					
					canShowHP = false;
					backShowHP = true;
				}
			}
		}
		else if(backShowHP)
		{
			if(showHPCount <= 0f)
			{
				showHPCount = 1f;
				backShowHP = false;
				canShowHP = true;
				TrackEntry trackHP = heroAnim.AnimationState.GetCurrent (5);
				trackHP.TrackTime = value / (float)maxHP * 100 / 30f;
				TrackEntry trackAP = heroAnim.AnimationState.GetCurrent (6);
				trackAP.TrackTime = armor / (float)maxArmor * 100 / 30f;
				
				// Rewriting the stored value resets the number tracks from the max display back to
				// the real HP and armor.
				setHP(value, false, true);
				setArmor(armor);
			}
			else
			{
				showHPCount -= Time.deltaTime;
			}
		}

		if (needMove) 
		{
			// The card moves only while its target slot is still marked empty.
			if(!cardManager.slotsState[curx,cury])
			{
				// Lerping by 8·deltaTime each frame covers a fixed share of the remaining gap, so
				// the card eases in. It snaps once within 0.01.
				transform.position = Vector3.Lerp (transform.position, targetPos, 8f * Time.deltaTime);
				
				if (Vector3.Distance (transform.position, targetPos) < 0.01) 
				{
					cardManager.needCheckEggs = true;
					
					if(cardManager.armageddonMode)
					{
						cardManager.needArmCheck = true;
					}
					
					cardManager.CheckZombies();

					// At most one of lightning or meteor fires, each on a 5% roll checked in that
					// order. Fire rolls only if neither fired.
					bool _activated = false;
					
					if(cardManager.canLightning)
					{
						int _checkVal = UnityEngine.Random.Range(0, 100);
						if(_checkVal < 5)
						{
							_activated = true;
							cardManager.AddRandomLight();
						}
					}
					
					if(cardManager.canArtMeteor && !_activated)
					{
						int _checkVal = UnityEngine.Random.Range(0, 100);
						if(_checkVal < 5)
						{
							_activated = true;
							cardManager.AddMeteor();
						}
					}
					
					if(cardManager.canArtFire && !_activated)
					{
						int _checkVal = UnityEngine.Random.Range(0, 100);
						if(_checkVal < 5)
						{
							cardManager.AddPartFire();
						}
					}

					if(cardManager.isBossAlive)
					{
						if(cardManager.bossType == 4)
						{
							if(value > 0)
							{
								if(boss4count >= maxbosscount)
								{
									// Each BOSS4 card on the grid drains 1 HP from the hero,
									// ignoring armor and never going below 1, unless
									// poisonProtection is set. Each one also heals the boss by 1.
									for (int j = 0; j < cardManager.maxi; j++) 
									{
										for (int k = 0; k < cardManager.maxj; k++) 
										{
											if (cardManager.cards [j, k] != null) 
											{
												BaseCard _card = cardManager.cards [j, k].GetComponent<BaseCard>();
												if (_card.type == CardManager.BOSS4_ID) 
												{
													boss4count = 0;
													if (cardManager.poisonProtection == false) 
													{
														cardManager.ShowLabels (1, true, curx, cury, false);
														int _dmgVal = value - 1;
														if(_dmgVal <= 1)
														{
															_dmgVal = 1;
														}
														setHP (_dmgVal, true, false);
													}
													
													_card.setHP(_card.value + 1, false, false);
													cardManager.ShowLabels(1, false, _card.curx, _card.cury, false);
												}
											}
										}
									}
								}
								else
								{
									boss4count++;
								}
							}
						}
						else if(cardManager.bossType == 6)
						{
							cardManager.DecreaseGold();
						}
					}
					
					// The slot is marked occupied before the buffs run, and the card snaps to its
					// exact target.
					cardManager.slotsState[curx, cury] = true;
					needMove = false;
					
					transform.position = targetPos;
					
					// A hero killed by boss drain skips food, poison and needls healing.
					if(value <= 0)
					{
						return;
					}
					
					//food
					if(cardManager.needHeal && cardManager.healCount > 0)
					{
						showNumbs = true;
						if(cardManager.extraFood)
						{
							setHP(value + 2, false, true);
						}
						else
						{
							setHP(value + 1, false, true);
						}
						cardManager.healCount--;
						
						if(cardManager.healCount == 2)
						{
							foodTrack.TrackTime = 1.1f;
						}
						else if(cardManager.healCount == 1)
						{
							foodTrack.TrackTime = 2.3333333f;
						}
						
						if(cardManager.healCount <= 0)
						{
							cardManager.healCount = 0;
							cardManager.needHeal = false;
							foodBuff.gameObject.SetActive(false);
							isFoodBuff = false;

							if(isPoisonBuff)
							{
								poisonBuff.gameObject.transform.localPosition = midPos;
							}
							if(cardManager.extraFood)
							{
								cardManager.extraFood = false;
							}
						}
					}

					//poison
					if(cardManager.needPoison && cardManager.poisonCount > 0)
					{
						if(cardManager.poisonProtection == false)
						{
							showPoisonNumbs = true;
							int _dmgVal = value - cardManager.poisonDamage;
							if(_dmgVal < 1)
							{
								showPoisonNumbs = false;
								_dmgVal = 1;
							}
							setHP(_dmgVal, true, false);
						}
						cardManager.poisonCount--;
						
						if(cardManager.poisonCount == 2)
						{
							poisonTrack.TrackTime = 1.1f;
						}
						else if(cardManager.poisonCount == 1)
						{
							poisonTrack.TrackTime = 2.3333333f;
						}
						
						if(cardManager.poisonCount <= 0)
						{
							cardManager.poisonCount = 0;
							cardManager.needPoison = false;
							poisonBuff.gameObject.SetActive(false);
							isPoisonBuff = false;

							if(isFoodBuff)
							{
								foodBuff.gameObject.transform.localPosition = midPos;
							}
						}
					}

					if(value <= 0)
					{
						return;
					}

					if(needls)
					{
						needls = false;
						
						// The heal is skipped at full HP but can overshoot, and setHP then clamps
						// it to maxHP.
						if(value > 0 && value < maxHP && cardManager.lifestCount > 0)
						{
							setHP(value + cardManager.lifestCount, false, true);
							cardManager.ShowLabelsInst(cardManager.lifestCount, false, curx, cury, false);
						}
					}
				}
			}
		}
	}
}
