/*
 * Four MonoBehaviour components, each drives one skill button drawn by a Spine SkeletonAnimation,
 * using frozen animation tracks as still images: track 0 holds skill_idle, track 1 uses skill_fill
 * as a charge gauge whose time comes from fillCount, track 3 holds a skill_frames frame chosen by
 * the open flag, track 4 plays skill_active, and track 5 shows the skill_lock or skill_red
 * overlays. Other code calls OpenSkill, CloseSkill and UpdateFill, and for the two targeted skills
 * HitCard. Update reads taps from MyInputManager and raycasts for the button's tag. Charge, unlock
 * and selection state are shared with CardManager.Instance flags, and skill-use counts are shared
 * with GameValues.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

/// <summary>
/// Targeted skill button: a full gauge arms skill2Active, and HitCard later spends the charge on a
/// chosen cell.
/// </summary>
public class Hero4Skill2 : MonoBehaviour
{
	/// <summary>
	/// Charge from 0 to 100, also used as a frame number, so the gauge is shown at time (fillCount
	/// + 0.6) / 30 on track 1.
	/// </summary>
	public float fillCount;
	/// <summary>
	/// Set by UpdateFill so that the Complete handler can later settle the gauge as a frozen frame.
	/// </summary>
	bool needFill;
	SkeletonAnimation skillAnim;
	public bool open;
	GameValues values;
	/// <summary>
	/// Flat amount added to each UpdateFill step after the other bonuses.
	/// </summary>
	public float bonusCD;
	/// <summary>
	/// Seconds left before the lock overlay on track 5 is cleared; reset to 1.5 each time the lock
	/// is shown.
	/// </summary>
	float hideCount = 1.5f;
	TrackEntry showLVLtrack;
	bool needHideLVL;


	void Start()
	{
		float screenRatio = Camera.main.aspect;
		// Truncates the aspect ratio to two decimals, for example 0.5625 becomes 56.25, then 56,
		// then 0.56, which is above 0.52, so the button keeps its scene position; only narrower
		// screens move it.
		screenRatio = (int)((screenRatio * 100)) / 100f;
		if (screenRatio <= 0.52f)
		{
			transform.position = new Vector3(0, -5.91f, 0);
		}

		values = SceneController.Instance.GetComponent<GameValues>();
		needFill = false;
		skillAnim = GetComponent<SkeletonAnimation>();
		// Every track starts with TimeScale 0, so each animation acts as a still frame picked by
		// TrackTime.
		TrackEntry idle = skillAnim.AnimationState.SetAnimation(0, "skill_idle", false);
		idle.TimeScale = 0;
		idle.TrackTime = 0;
		TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill.TimeScale = 0;
		TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
		frames.TimeScale = 0;

		// Frame 20.6 is the open look and 21.6 the closed look; OpenSkill and CloseSkill set the
		// same two times.
		if (open)
		{
			frames.TrackTime = 20.6f / 30f;
		}
		else
		{
			frames.TrackTime = 21.6f / 30f;
		}

		// When a track-0 entry completes while needFill is set, the gauge is re-set frozen at the
		// frame for the current fillCount, ending the animated fill that UpdateFill started.
		skillAnim.AnimationState.Complete += delegate (TrackEntry _track)
		{
			if (_track.TrackIndex == 0 && needFill)
			{
				needFill = false;
				TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
				fill2.TimeScale = 0;
				fill2.TrackTime = (fillCount + 0.6f) / 30f;
			}
		};
	}

	/// <summary>
	/// Does nothing if already closed; otherwise a new fill entry is set and left at its starting
	/// time, and the frames track shows the closed frame.
	/// </summary>
	public void CloseSkill()
	{
		if (open)
		{
			open = false;
			TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill.TimeScale = 0;
			TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
			frames.TimeScale = 0;
			frames.TrackTime = 21.6f / 30f;
		}
	}


	/// <summary>
	/// Opens the button and shows the gauge at the current charge, but the first time the
	/// CardManager flag is unset the charge is set to 100 so the skill starts full.
	/// </summary>
	public void OpenSkill()
	{
		// While skills are closed, only the shared flag and charge change and the open field stays
		// as it is, so a later OpenSkill call still runs the branch below, though the flag is then
		// already set and the charge is not refilled.
		if (CardManager.Instance.isSkillsClosed)
		{
			if (!CardManager.Instance.skill2open)
			{
				CardManager.Instance.skill2open = true;
				fillCount = 100f;
			}
			return;
		}
		if (!open)
		{
			open = true;
			TrackEntry fill1 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill1.TimeScale = 0;
			TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
			frames.TimeScale = 0;
			frames.TrackTime = 20.6f / 30f;

			// This second SetAnimation on track 1 replaces the entry set a few lines above.
			TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill.TimeScale = 0;
			fill.TrackTime = (fillCount + 0.6f) / 30f;

			if (!CardManager.Instance.skill2open)
			{
				CardManager.Instance.skill2open = true;
				fillCount = 100f;
				TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
				fill2.TimeScale = 0;
				fill2.TrackTime = (fillCount + 0.6f) / 30f;
			}
		}
	}

	/// <summary>
	/// Adds one step of charge and animates the gauge from the old frame to the new one at four
	/// times speed; does nothing when closed or already full.
	/// </summary>
	public void UpdateFill()
	{
		if (!open || fillCount >= 100)
			return;
		TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill2.TimeScale = 4;
		fill2.TrackTime = (fillCount + 0.6f) / 30f;
		fillCount += 5f;

		// Charge gained per step is 5, plus 6 × bonusSkill / 100 when pSkill4 is above 0, plus 3
		// with bonusSkillExp, plus bonusCD.
		if (values.pSkill4 > 0)
		{
			fillCount += 6 * (values.bonusSkill / 100);
		}
		if (CardManager.Instance.bonusSkillExp)
		{
			fillCount += 3;
		}
		fillCount += bonusCD;
		// Caps the charge, for example 97 + 5 = 102 becomes 100, and plays skill_active on track 4
		// once the gauge is full.
		if (fillCount >= 100)
		{
			fillCount = 100;
			skillAnim.AnimationState.SetAnimation(4, "skill_active", false);
		}
		// The entry stops at the new frame, so starting from 90 with no bonuses the gauge plays
		// from 90.6/30 to 95.6/30.
		fill2.AnimationEnd = (fillCount + 0.6f) / 30f;
		needFill = true;
	}


	/// <summary>
	/// Spends the charge: the gauge is emptied first, then the cell at targetX, targetY takes the
	/// hit if a card is there.
	/// </summary>
	public void HitCard(int targetX, int targetY)
	{
		AudioManager.instance.PlaySound("StrongHit");
		fillCount = 0;
		TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill.TimeScale = 0;
		fill.TrackTime = (fillCount + 0.6f) / 30f;

		if (CardManager.Instance.cards[targetX, targetY] != null)
		{
			BaseCard e = CardManager.Instance.cards[targetX, targetY].GetComponent<BaseCard>();
			// The hit passes -1 as the damage value to ReceiveDamage, and MinusHP and effect 10
			// follow only when a card was present.
			e.ReceiveDamage(-1, targetX, targetY);
			CardManager.Instance.MinusHP();
			CardManager.Instance.addFX(10, targetX, targetY);
		}
		// If any of the three missions equals 13, the use counter rises by one and is capped at
		// maxSkillUsed.
		if (values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13)
		{
			values.curSkillUsed++;
			if (values.curSkillUsed > values.maxSkillUsed)
				values.curSkillUsed = values.maxSkillUsed;
		}
	}

	/// <summary>
	/// Nothing runs while CardManager reports a pause, and that includes the lock-overlay
	/// countdown.
	/// </summary>
	void Update()
	{
		if (CardManager.Instance.isPaused)
			return;
		// Counts the lock overlay down with frame time, then clears track 5 on the first frame
		// where hideCount is 0 or less.
		if (needHideLVL)
		{
			if (hideCount <= 0)
			{
				needHideLVL = false;
				skillAnim.AnimationState.ClearTrack(5);
			}
			else
			{
				hideCount -= Time.deltaTime;
			}
		}
		// A tap is handled only when the board allows both moving and playing.
		if (MyInputManager.Instance.tap && CardManager.Instance.canMove && CardManager.Instance.canPlay)
		{
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
			Vector2 test = new Vector2(mouseWorldPos.x, mouseWorldPos.y);
			// Casts from the touch's world point along the camera's forward axis and takes the
			// first collider hit.
			RaycastHit2D hitInformation = Physics2D.Raycast(test, Camera.main.transform.forward);
			if (hitInformation.collider != null)
			{
				GameObject touchedObject = hitInformation.transform.gameObject;
				if (touchedObject.tag == "Skill2")
				{
					// A closed button shows the lock frame for 1.5 seconds and ignores the rest of
					// the tap.
					if (!open)
					{
						showLVLtrack = skillAnim.AnimationState.SetAnimation(5, "skill_lock", false);
						showLVLtrack.TimeScale = 0;
						showLVLtrack.TrackTime = 1.6f / 30f;
						needHideLVL = true;
						hideCount = 1.5f;
						return;
					}
					// While skill1Active is set this button does nothing, so two targeted skills
					// are never armed together through this button.
					if (CardManager.Instance.skill1Active)
						return;
					// Tapping again after arming disarms the skill and removes the selection
					// effect; an unfilled gauge only plays skill_red on track 5.
					if (!CardManager.Instance.skill2Active)
					{
						if (fillCount >= 100)
						{
							AudioManager.instance.PlaySound("Click");
							CardManager.Instance.skill2Active = true;
							CardManager.Instance.CreateSelectFX();
						}
						else
						{
							skillAnim.AnimationState.SetAnimation(5, "skill_red", false);
						}
					}
					else if (CardManager.Instance.skill2Active)
					{
						CardManager.Instance.skill2Active = false;
						CardManager.Instance.DestroySelectFX();
					}
				}
			}
		}
	}
}


/// <summary>
/// Instant skill button that restores HP as soon as a full gauge is tapped, with no target to
/// choose.
/// </summary>
public class Hero4Skill3 : MonoBehaviour
{
	public float fillCount;
	bool needFill;
	SkeletonAnimation skillAnim;
	public bool open;
	GameValues values;
	float hideCount = 1.5f;
	TrackEntry showLVLtrack;
	bool needHideLVL;

	void Start()
	{
		float screenRatio = Camera.main.aspect;
		screenRatio = (int)((screenRatio * 100)) / 100f;
		if (screenRatio <= 0.52f)
		{
			transform.position = new Vector3(1.63f, -5.91f, 0);
		}

		values = SceneController.Instance.GetComponent<GameValues>();
		needFill = false;
		skillAnim = GetComponent<SkeletonAnimation>();
		TrackEntry idle = skillAnim.AnimationState.SetAnimation(0, "skill_idle", false);
		idle.TimeScale = 0;
		idle.TrackTime = 0;
		TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill.TimeScale = 0;
		TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
		frames.TimeScale = 0;

		// Uses frames 22.6 for open and 23.6 for closed.
		if (open)
		{
			frames.TrackTime = 22.6f / 30f;
		}
		else
		{
			frames.TrackTime = 23.6f / 30f;
		}

		skillAnim.AnimationState.Complete += delegate (TrackEntry _track)
		{
			if (_track.TrackIndex == 0 && needFill)
			{
				needFill = false;
				TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
				fill2.TimeScale = 0;
				fill2.TrackTime = (fillCount + 0.6f) / 30f;
			}
		};
	}

	/// <summary>
	/// Works like the other OpenSkill methods but with CardManager's skill3open flag.
	/// </summary>
	public void OpenSkill()
	{
		if (CardManager.Instance.isSkillsClosed)
		{
			if (!CardManager.Instance.skill3open)
			{
				CardManager.Instance.skill3open = true;
				fillCount = 100f;
			}
			return;
		}
		if (!open)
		{
			open = true;
			TrackEntry fill1 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill1.TimeScale = 0;
			TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
			frames.TimeScale = 0;
			frames.TrackTime = 22.6f / 30f;

			TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill.TimeScale = 0;
			fill.TrackTime = (fillCount + 0.6f) / 30f;

			if (!CardManager.Instance.skill3open)
			{
				CardManager.Instance.skill3open = true;
				fillCount = 100f;
				TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
				fill2.TimeScale = 0;
				fill2.TrackTime = (fillCount + 0.6f) / 30f;
			}
		}
	}

	public void CloseSkill()
	{
		if (open)
		{
			open = false;
			TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill.TimeScale = 0;
			TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
			frames.TimeScale = 0;
			frames.TrackTime = 23.6f / 30f;
		}
	}

	/// <summary>
	/// Gains 4 per step, plus 5 × bonusSkill / 100 when pSkill4 is above 0, plus 2.5 with
	/// bonusSkillExp; there is no bonusCD term, so with no bonuses 25 steps fill the gauge.
	/// </summary>
	public void UpdateFill()
	{
		if (!open || fillCount >= 100)
			return;
		TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill2.TimeScale = 4;
		fill2.TrackTime = (fillCount + 0.6f) / 30f;
		fillCount += 4f;
		if (values.pSkill4 > 0)
		{
			fillCount += 5 * (values.bonusSkill / 100);
		}
		if (CardManager.Instance.bonusSkillExp)
		{
			fillCount += 2.5f;
		}
		if (fillCount >= 100)
		{
			fillCount = 100;
			skillAnim.AnimationState.SetAnimation(4, "skill_active", false);
		}
		fill2.AnimationEnd = (fillCount + 0.6f) / 30f;
		needFill = true;
	}

	/// <summary>
	/// Empties the charge and freezes the gauge at its first frame.
	/// </summary>
	public void ResetSkill()
	{
		fillCount = 0;
		TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill.TimeScale = 0;
		fill.TrackTime = (fillCount + 0.6f) / 30f;
	}

	void Update()
	{
		if (CardManager.Instance.isPaused)
			return;
		if (needHideLVL)
		{
			if (hideCount <= 0)
			{
				needHideLVL = false;
				skillAnim.AnimationState.ClearTrack(5);
			}
			else
			{
				hideCount -= Time.deltaTime;
			}
		}
		if (MyInputManager.Instance.tap && CardManager.Instance.canMove && CardManager.Instance.canPlay)
		{
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
			Vector2 test = new Vector2(mouseWorldPos.x, mouseWorldPos.y);
			RaycastHit2D hitInformation = Physics2D.Raycast(test, Camera.main.transform.forward);
			if (hitInformation.collider != null)
			{
				GameObject touchedObject = hitInformation.transform.gameObject;
				if (touchedObject.tag == "Skill3")
				{
					if (!open)
					{
						showLVLtrack = skillAnim.AnimationState.SetAnimation(5, "skill_lock", false);
						showLVLtrack.TimeScale = 0;
						// The lock overlay for this button is frozen at frame 2.6.
						showLVLtrack.TrackTime = 2.6f / 30f;
						needHideLVL = true;
						hideCount = 1.5f;
						return;
					}
					if (CardManager.Instance.skill1Active)
						return;
					// Use happens on the tap itself: the gauge is reset before RegenHP runs, and
					// the skill-use counter follows the same mission-13 rule as HitCard.
					if (fillCount >= 100)
					{
						AudioManager.instance.PlaySound("Click");
						AudioManager.instance.PlaySound("Potion");
						// Movement is turned off here and is not turned back on anywhere in this
						// component.
						CardManager.Instance.canMove = false;
						ResetSkill();
						CardManager.Instance.RegenHP();
						if (values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13)
						{
							values.curSkillUsed++;
							if (values.curSkillUsed > values.maxSkillUsed)
								values.curSkillUsed = values.maxSkillUsed;
						}
					}
					else
					{
						skillAnim.AnimationState.SetAnimation(5, "skill_red", false);
					}
				}
			}
		}
	}
}


/// <summary>
/// Targeted skill button tied to skill1open and skill1Active, whose hit damage depends on the
/// player's missing HP.
/// </summary>
public class Hero5Skill1 : MonoBehaviour
{
	public float fillCount;
	bool needFill;
	SkeletonAnimation skillAnim;
	public bool isopen;
	GameValues values;
	/// <summary>
	/// Subtracted from the target card's value in HitCard.
	/// </summary>
	public int damage = 1;
	float hideCount = 1.5f;
	TrackEntry showLVLtrack;
	bool needHideLVL;


	void Start()
    {
		float screenRatio = Camera.main.aspect;
		screenRatio = (int)((screenRatio * 100)) / 100f;
		if (screenRatio <= 0.52f)
		{
			transform.position = new Vector3(-1.63f, -5.91f, 0);
		}
		values = SceneController.Instance.GetComponent<GameValues>();
		needFill = false;
		skillAnim = GetComponent<SkeletonAnimation>();
		TrackEntry idle = skillAnim.AnimationState.SetAnimation(0, "skill_idle", false);
		idle.TimeScale = 0;
		idle.TrackTime = 0;
		TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill.TimeScale = 0;
		TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
		frames.TimeScale = 0;
		if (isopen)
		{
			// Uses frames 24.6 for open and 25.6 for closed.
			frames.TrackTime = 24.6f / 30f;
		}
		else
		{
			frames.TrackTime = 25.6f / 30f;
		}
		skillAnim.AnimationState.Complete += delegate (TrackEntry _track)
		{
			if (_track.TrackIndex == 0 && needFill)
			{
				needFill = false;
				TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
				fill2.TimeScale = 0;
				fill2.TrackTime = (fillCount+0.6f) / 30f;
			}
		};
	}


	/// <summary>
	/// Same open pattern as the other buttons, but it reads and writes isopen and CardManager's
	/// skill1open.
	/// </summary>
	public void OpenSkill()
	{
		if (CardManager.Instance.isSkillsClosed)
		{
			if (!CardManager.Instance.skill1open)
			{
				CardManager.Instance.skill1open = true;
				fillCount = 100f;
			}
			return;
		}
		if (!isopen)
		{
			isopen = true;
			TrackEntry fill1 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill1.TimeScale = 0;
			TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
			frames.TimeScale = 0;
			frames.TrackTime = 24.6f / 30f;
			
			TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill.TimeScale = 0;
			fill.TrackTime = (fillCount + 0.6f) / 30f;

			if (!CardManager.Instance.skill1open)
			{
				CardManager.Instance.skill1open = true;
				fillCount = 100f;
				TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
				fill2.TimeScale = 0;
				fill2.TrackTime = (fillCount + 0.6f) / 30f;
			}
		}		
	}

	public void CloseSkill()
	{
		if (isopen)
		{
			isopen = false;
			TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill.TimeScale = 0;
			TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
			frames.TimeScale = 0;
			frames.TrackTime = 25.6f / 30f;
		}
	}


	/// <summary>
	/// Gains 7 per step, plus 8 × bonusSkill / 100 when pSkill4 is above 0, plus 4 with
	/// bonusSkillExp, so with no bonuses 15 steps reach 100 (105 capped).
	/// </summary>
	public void UpdateFill()
	{
		if (!isopen || fillCount >= 100)
			return;
		TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill2.TimeScale = 4;
		fill2.TrackTime = (fillCount + 0.6f) / 30f;
		fillCount += 7f;

		if (values.pSkill4 > 0)
		{
			fillCount += 8 * (values.bonusSkill / 100);
		}
		if (CardManager.Instance.bonusSkillExp)
		{
			fillCount += 4;
		}
		if (fillCount >= 100)
		{
			fillCount = 100;
			skillAnim.AnimationState.SetAnimation(4, "skill_active", false);
		}
		fill2.AnimationEnd = (fillCount + 0.6f) / 30f;
		needFill = true;
	}


	/// <summary>
	/// The value given to ReceiveDamage is the target's value minus damage minus the player's
	/// missing HP, with that missing HP capped at 5.
	/// </summary>
	public void HitCard(int targetX, int targetY)
	{
		AudioManager.instance.PlaySound("StrongHit");
		AudioManager.instance.PlaySound("Electric");
		int hp1 = CardManager.Instance.cards[targetX, targetY].GetComponent<BaseCard>().value - damage;
		BaseCard p = CardManager.Instance.cards[CardManager.Instance.playerx, CardManager.Instance.playery].GetComponent<BaseCard>();
		// For example a target of 8, damage 1 and a player at 7 of 10 HP give addHP 3 and a new
		// value of 4; a player missing 9 HP still subtracts only 5.
		int addHP = p.maxHP - p.value;
		if (addHP > 5)
			addHP = 5;
		hp1 = hp1 - addHP;
		CardManager.Instance.cards[targetX, targetY].GetComponent<BaseCard>().ReceiveDamage(hp1, targetX, targetY);
		// The charge is emptied after the damage is applied, and effects 10 and 11 are both added
		// at the target cell.
		fillCount = 0;
		TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill.TimeScale = 0;
		fill.TrackTime = (fillCount + 0.6f) / 30f;

		CardManager.Instance.addFX(10, targetX, targetY);
		CardManager.Instance.addFX(11, targetX, targetY);
		if (values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13)
		{
			values.curSkillUsed++;
			if (values.curSkillUsed > values.maxSkillUsed)
				values.curSkillUsed = values.maxSkillUsed;
		}
	}

	void Update()
    {
		if (CardManager.Instance.isPaused)
			return;
		if (needHideLVL)
		{
			if (hideCount <= 0)
			{
				needHideLVL = false;
				skillAnim.AnimationState.ClearTrack(5);
			}
			else
			{
				hideCount -= Time.deltaTime;
			}
		}

		if (MyInputManager.Instance.tap && CardManager.Instance.canMove && CardManager.Instance.canPlay)
		{
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
			Vector2 test = new Vector2(mouseWorldPos.x, mouseWorldPos.y);
			RaycastHit2D hitInformation = Physics2D.Raycast(test, Camera.main.transform.forward);
			if (hitInformation.collider != null)
			{
				GameObject touchedObject = hitInformation.transform.gameObject;
				// Responds to the tag "Skill", while the other buttons use "Skill2" and "Skill3".
				if (touchedObject.tag == "Skill")
				{
					if (!isopen)
					{
						showLVLtrack = skillAnim.AnimationState.SetAnimation(5, "skill_lock", false);
						showLVLtrack.TimeScale = 0;
						// This lock overlay is frozen at its first frame.
						showLVLtrack.TrackTime = 0;
						needHideLVL = true;
						hideCount = 1.5f;
						return;
					}
					// Unlike the other buttons this one does not check another skill's active flag
					// before arming or disarming skill1Active.
					if (!CardManager.Instance.skill1Active)
					{
						if (fillCount >= 100)
						{
							AudioManager.instance.PlaySound("Click");
							CardManager.Instance.skill1Active = true;
							CardManager.Instance.CreateSelectFX();
						}
						else
						{
							skillAnim.AnimationState.SetAnimation(5, "skill_red", false);
						}
					}
					else if (CardManager.Instance.skill1Active)
					{
						CardManager.Instance.skill1Active = false;
						CardManager.Instance.DestroySelectFX();
					}
				}
			}
		}
	}
}


/// <summary>
/// Instant skill button that calls BuffAllCards when a full gauge is tapped.
/// </summary>
public class Hero5Skill2 : MonoBehaviour
{
	public float fillCount;
	bool needFill;
	SkeletonAnimation skillAnim;
	public bool open;
	GameValues values;
	public float bonusCD;
	float hideCount = 1.5f;
	TrackEntry showLVLtrack;
	bool needHideLVL;

	void Start()
	{
		float screenRatio = Camera.main.aspect;
		screenRatio = (int)((screenRatio * 100)) / 100f;
		if (screenRatio <= 0.52f)
		{
			transform.position = new Vector3(1.63f, -5.91f, 0);
		}

		values = SceneController.Instance.GetComponent<GameValues>();
		needFill = false;
		skillAnim = GetComponent<SkeletonAnimation>();
		TrackEntry idle = skillAnim.AnimationState.SetAnimation(0, "skill_idle", false);
		idle.TimeScale = 0;
		idle.TrackTime = 0;
		TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill.TimeScale = 0;
		TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
		frames.TimeScale = 0;

		if (open)
		{
			// Uses frames 26.6 for open and 27.6 for closed.
			frames.TrackTime = 26.6f / 30f;
		}
		else
		{
			frames.TrackTime = 27.6f / 30f;
		}

		skillAnim.AnimationState.Complete += delegate (TrackEntry _track)
		{
			if (_track.TrackIndex == 0 && needFill)
			{
				needFill = false;
				TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
				fill2.TimeScale = 0;
				fill2.TrackTime = (fillCount + 0.6f) / 30f;
			}
		};
	}

	public void OpenSkill()
	{
		if (CardManager.Instance.isSkillsClosed)
		{
			if (!CardManager.Instance.skill2open)
			{
				CardManager.Instance.skill2open = true;
				fillCount = 100f;
			}
			return;
		}
		if (!open)
		{
			open = true;
			TrackEntry fill1 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill1.TimeScale = 0;
			TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
			frames.TimeScale = 0;
			frames.TrackTime = 26.6f / 30f;

			TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill.TimeScale = 0;
			fill.TrackTime = (fillCount + 0.6f) / 30f;

			if (!CardManager.Instance.skill2open)
			{
				CardManager.Instance.skill2open = true;
				fillCount = 100f;
				TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
				fill2.TimeScale = 0;
				fill2.TrackTime = (fillCount + 0.6f) / 30f;
			}
		}
	}

	public void CloseSkill()
	{
		if (open)
		{
			open = false;
			TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
			fill.TimeScale = 0;
			TrackEntry frames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
			frames.TimeScale = 0;
			frames.TrackTime = 27.6f / 30f;
		}
	}

	/// <summary>
	/// Gains 4 per step, plus 6 × bonusSkill / 100 when pSkill4 is above 0, plus 2.5 with
	/// bonusSkillExp, plus bonusCD, plus 1 when hero2CurCape is 2.
	/// </summary>
	public void UpdateFill()
	{
		if (!open || fillCount >= 100)
			return;
		TrackEntry fill2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill2.TimeScale = 4;
		fill2.TrackTime = (fillCount + 0.6f) / 30f;
		fillCount += 4f;
		if (values.pSkill4 > 0)
		{
			fillCount += 6 * (values.bonusSkill / 100);
		}
		if (CardManager.Instance.bonusSkillExp)
		{
			fillCount += 2.5f;
		}
		fillCount += bonusCD;
		// With only the cape bonus a step adds 5, so 20 steps fill the gauge.
		if (values.hero2CurCape == 2)
		{
			fillCount += 1;
		}
		if (fillCount >= 100)
		{
			fillCount = 100;
			skillAnim.AnimationState.SetAnimation(4, "skill_active", false);
		}
		fill2.AnimationEnd = (fillCount + 0.6f) / 30f;
		needFill = true;
	}

	public void ResetSkill()
	{
		fillCount = 0;
		TrackEntry fill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		fill.TimeScale = 0;
		fill.TrackTime = (fillCount + 0.6f) / 30f;
	}


	void Update()
	{
		if (CardManager.Instance.isPaused)
			return;
		if (needHideLVL)
		{
			if (hideCount <= 0)
			{
				needHideLVL = false;
				skillAnim.AnimationState.ClearTrack(5);
			}
			else
			{
				hideCount -= Time.deltaTime;
			}
		}

		if (MyInputManager.Instance.tap && CardManager.Instance.canMove && CardManager.Instance.canPlay)
		{
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
			Vector2 test = new Vector2(mouseWorldPos.x, mouseWorldPos.y);
			RaycastHit2D hitInformation = Physics2D.Raycast(test, Camera.main.transform.forward);
			if (hitInformation.collider != null)
			{
				GameObject touchedObject = hitInformation.transform.gameObject;
				if (touchedObject.tag == "Skill2")
				{
					if (!open)
					{
						showLVLtrack = skillAnim.AnimationState.SetAnimation(5, "skill_lock", false);
						showLVLtrack.TimeScale = 0;
						showLVLtrack.TrackTime = 2.6f / 30f;
						needHideLVL = true;
						hideCount = 1.5f;
						return;
					}
					if (CardManager.Instance.skill1Active)
						return;
					// Use happens on the tap itself: the gauge resets, BuffAllCards runs and the
					// mission-13 counter rises, and unlike Hero4Skill3 movement stays enabled.
					if (fillCount >= 100)
					{
						AudioManager.instance.PlaySound("Click");
						AudioManager.instance.PlaySound("Magic");
						ResetSkill();
						CardManager.Instance.BuffAllCards();
						if (values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13)
						{
							values.curSkillUsed++;
							if (values.curSkillUsed > values.maxSkillUsed)
								values.curSkillUsed = values.maxSkillUsed;
						}
					}
					else
					{
						skillAnim.AnimationState.SetAnimation(5, "skill_red", false);
					}
				}
			}
		}
	}
}
