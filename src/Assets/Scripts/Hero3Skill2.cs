/*
 * Drives a skill button whose charge, fillCount from 0 to 100, is shown by holding Spine animation
 * tracks at set times. Track 1 shows the fill, track 3 the open or closed frame, track 4 the ready
 * effect, and track 5 short lock or refusal hints. Outside code adds charge through UpdateFill,
 * which plays the fill forward and sets needFill so the Complete handler can freeze track 1 again.
 * OpenSkill and CloseSkill toggle open, which gates both charging and use. Update polls the shared
 * input manager, and a tap on the Skill2-tagged collider with full charge resets the charge and
 * calls CardManager.SwapCard.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class Hero3Skill2 : MonoBehaviour
{
    /// <summary>
    /// Charge from 0 to 100, where 100 makes a tap fire the skill. UpdateFill clamps it, and
    /// OpenSkill can set it straight to 100.
    /// </summary>
    public float fillCount;
	/// <summary>
	/// Set by UpdateFill. The Complete handler clears it after it freezes track 1 at the current
	/// charge.
	/// </summary>
	private bool needFill;

	SkeletonAnimation skillAnim;

    public bool open;

    GameValues values;

    /// <summary>
    /// Flat extra charge added on every UpdateFill call, after the other bonuses and before the
    /// clamp to 100.
    /// </summary>
    public float bonusCD;

    /// <summary>
    /// Lock hint state: Update counts hideCount down from 1.5 seconds and clears track 5 when it
    /// reaches zero.
    /// </summary>
    TrackEntry showLVLtrack;
    private bool needHideLVL;
    private float hideCount = 1.5f;

    // Start is called before the first frame update
    void Start()
    {
        float _aspect = Camera.main.aspect;
        // Truncates the aspect ratio to two decimals. For example, 0.5196 becomes 51 and then
        // 0.51, which passes the test below; 0.5625 becomes 0.56 and does not. Width over height
        // at or below 0.52 means a tall screen, so the button moves.
        _aspect = (int)(_aspect * 100f);
        _aspect = _aspect / 100f;
        if (_aspect <= 0.52f)
        {
            transform.position = new Vector3(0f, -5.91f, 0);
        }

        values = SceneController.Instance.GetComponent<GameValues>();

        needFill = false;

        skillAnim = GetComponent<SkeletonAnimation>();
		// Every track gets TimeScale 0, so each one holds a single pose chosen by TrackTime
		// instead of playing.
		TrackEntry trackEntry = skillAnim.AnimationState.SetAnimation(0, "skill_idle", false);
		trackEntry.TimeScale = 0;
		trackEntry.TrackTime = 0;
		trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		trackEntry.TimeScale = 0;
		trackEntry = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
		trackEntry.TimeScale = 0;
        // The frames pose follows open as it stands before Start runs. OpenSkill and CloseSkill
        // reuse the same two times.
        if (open)
            trackEntry.TrackTime = 0.32f;
        else
            trackEntry.TrackTime = 0.2866667f;

		// Runs on every completion but acts only for track 0 with a fill pending. It then freezes
		// track 1 at the current charge and clears needFill, so this happens once per UpdateFill.
		skillAnim.AnimationState.Complete += delegate (TrackEntry _track)
		{
			if (_track.TrackIndex == 0)
			{
				if (needFill)
				{
					needFill = false;
					trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
					trackEntry.TimeScale = 0;
					// Maps charge to a time on the fill animation: 0 gives 0.02, 50 gives about
					// 1.687, and 100 gives about 3.353.
					trackEntry.TrackTime = (fillCount + 0.6f) / 30;
				}
			}
		};
    }

    public void OpenSkill()
    {
        // While skills are closed for everyone, the first call only marks skill2open and fills the
        // charge. open and the visuals stay as they are, and later calls do nothing.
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
            TrackEntry trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
            trackEntry.TimeScale = 0;
            trackEntry = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
            trackEntry.TimeScale = 0;
            trackEntry.TrackTime = 0.32f;
            trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
            trackEntry.TimeScale = 0;
            trackEntry.TrackTime = (fillCount + 0.6f) / 30;

            // The first opening of this skill, tracked in CardManager.skill2open, grants a full
            // charge and redraws the fill at 100.
            if (!CardManager.Instance.skill2open)
            {
                CardManager.Instance.skill2open = true;
                fillCount = 100f;
                trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                trackEntry.TimeScale = 0;
                trackEntry.TrackTime = (fillCount + 0.6f) / 30;
            }
        }
    }

    /// <summary>
    /// Puts the frames track at the closed pose and resets track 1 to time 0. fillCount is kept, so
    /// reopening redraws the old charge.
    /// </summary>
    public void CloseSkill()
    {
        if (open)
        {
            open = false;
            TrackEntry trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
            trackEntry.TimeScale = 0;
            trackEntry = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
            trackEntry.TimeScale = 0;
            trackEntry.TrackTime = 0.2866667f;
        }
    }

    public void UpdateFill()
    {
        // Returns early when the button is closed or already full, so the skill_active effect on
        // track 4 starts only when the charge crosses 100.
        if (!open || fillCount >= 100)
            return;
        // Starts the fill at the old charge at four times speed. AnimationEnd below stops it at
        // the new charge.
        TrackEntry trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
        trackEntry.TimeScale = 4;
        trackEntry.TrackTime = (fillCount + 0.6f) / 30;
        // Worked case: from 90, with pSkill4 above 0 and bonusSkill 50, the charge goes 90 + 5 + 3
        // = 98, then 101 with bonusSkillExp, then is clamped to 100 when bonusCD is 0.
        fillCount += 5;
        if (values.pSkill4 > 0)
            fillCount += 6f * (values.bonusSkill / 100f);
        if (CardManager.Instance.bonusSkillExp)
            fillCount += 3f;
        fillCount += bonusCD;
        if (fillCount >= 100)
        {
            fillCount = 100;
            skillAnim.AnimationState.SetAnimation(4, "skill_active", false);
        }

        trackEntry.AnimationEnd = (fillCount + 0.6f) / 30;
        needFill = true;
    }

    public void ResetSkill()
    {
        // When hero3CurHead is 2, Random.Range(0, 100) yields 0 to 99 and only values above 10
        // reset. In 11 of 100 uses the full charge survives.
        if (values.hero3CurHead == 2)
        {
            int rr = Random.Range(0, 100);
            if (rr > 10)
            {
                fillCount = 0;
                TrackEntry trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                trackEntry.TimeScale = 0;
                trackEntry.TrackTime = (fillCount + 0.6f) / 30;
            }
        }
        else
        {
            fillCount = 0;
            TrackEntry trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
            trackEntry.TimeScale = 0;
            trackEntry.TrackTime = (fillCount + 0.6f) / 30;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A pause freezes the lock hint timer and ignores taps.
        if (CardManager.Instance.isPaused)
        {
            return;
        }

        if(needHideLVL)
        {
            if(hideCount <= 0)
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
            // Converts the tap's start point to world space and casts along the camera's forward
            // axis. Only a collider tagged Skill2 counts.
            Vector3 wp2 = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
            Vector2 touchPos2 = new Vector2(wp2.x, wp2.y);
            RaycastHit2D hit2 = Physics2D.Raycast(touchPos2, Camera.main.transform.forward);
            if (hit2.collider != null && hit2.transform.tag == "Skill2")
            {
                // A closed button shows a held lock pose on track 5 for 1.5 seconds. The return
                // skips the rest of Update for this frame.
                if (!open)
                {
                    showLVLtrack = skillAnim.AnimationState.SetAnimation(5, "skill_lock", false);
                    showLVLtrack.TimeScale = 0;
                    showLVLtrack.TrackTime = 0.053333335f;
                    needHideLVL = true;
                    hideCount = 1.5f;
                    return;
                }

                // No use while CardManager.skill1Active is set, which Hero4Skill1 does while it
                // waits for a target.
                if(!CardManager.Instance.skill1Active)
                {
                    if (fillCount >= 100)
                    {
                        AudioManager.instance.PlaySound("Click");
                        AudioManager.instance.PlaySound("Puff");
                        // The charge resets before SwapCard runs. When hero3CurHead is 2 it may
                        // stay full.
                        ResetSkill();
                        CardManager.Instance.SwapCard(0, 0);
                        // The used-skill counter advances only when one of the three missions
                        // equals 13, and it is capped at maxSkillUsed.
                        if (values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13)
                        {
                            values.curSkillUsed++;
                            if (values.curSkillUsed > values.maxSkillUsed)
                                values.curSkillUsed = values.maxSkillUsed;
                        }
                    }
                    else
                    {
                        // When the charge is short, skill_red plays once on track 5. The hide
                        // timer is not started for it.
                        skillAnim.AnimationState.SetAnimation(5, "skill_red", false);
                    }
                }
            }          
        }
    }
}
