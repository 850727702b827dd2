/*
 * Runs a targeted skill button. A 0 to 100 charge is shown by a paused Spine skill_fill animation,
 * and the button switches between open and locked frame poses. A tap toggles
 * CardManager.skill2Active to enter or leave a target-selection mode with selection effects.
 * HitCard applies the hit to the card at a grid cell, empties the charge, plays an effect,
 * regenerates claws for listed enemy and trap types, and counts mission progress. UpdateFill
 * raises the charge in steps and animates the meter, and the track-0 Complete handler freezes it
 * afterwards; the open flag here is named isopen.
 */
using Spine.Unity;
using UnityEngine;

public class Hero2Skill2 : MonoBehaviour
{
    /// <summary>
    /// Charge from 0 to 100. Poses on track 1 use time (fillCount + 0.6) / 30, so 100 maps to 100.6
    /// / 30 ≈ 3.35 seconds.
    /// </summary>
    public float fillCount;
    /// <summary>
    /// Raised by UpdateFill and cleared by the track-0 Complete handler when it re-poses the meter.
    /// </summary>
    private bool needFill;

    private SkeletonAnimation skillAnim;

    public bool isopen = false;

    private GameValues values;

    private Spine.TrackEntry showLVLtrack;
    private bool needHideLVL = false;
	private float hideCount = 1.5f;

    /// <summary>
    /// Subtracted from the target card's value in HitCard.
    /// </summary>
    public int damage = 1;

    // Start is called before the first frame update
    void Start()
    {
		float aspect = Camera.main.aspect;
        // Two-decimal truncation: an aspect of 0.5299 becomes 0.52, which still passes the check
        // and moves the button to x 0.
        aspect = (int)((aspect * 100)) / 100f;
        if (aspect <= 0.52f) {
            transform.position = new Vector3(0f,-5.91f,0);
        }

        values = SceneController.Instance.GetComponent<GameValues>();
        needFill = false;
        
        skillAnim = GetComponent<SkeletonAnimation>();
        // With TimeScale 0 on each track, the animations are still poses chosen by TrackTime.
        var trackEntry = skillAnim.AnimationState.SetAnimation(0, "skill_idle", false);
        trackEntry.TimeScale = 0;
        trackEntry.TrackTime = 0;
        var trackEntry2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
        trackEntry2.TimeScale = 0;

        var trackEntry3 = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
        trackEntry3.TimeScale = 0;
        // Open and locked poses of skill_frames; OpenSkill and CloseSkill repeat these exact
        // times.
        if (isopen) {
            trackEntry3.TrackTime = 0.48666668f;
        }
        else {
            trackEntry3.TrackTime = 0.52000004f;
        }

        // Reacts only to track 0 completing. needFill is consumed, so the meter is re-posed once
        // per UpdateFill.
        skillAnim.AnimationState.Complete += delegate (Spine.TrackEntry _track) { 
            if (_track.TrackIndex == 0) {
                if (needFill) {
                    needFill = false;
                    var tt = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                    tt.TimeScale = 0.0f;
                    tt.TrackTime = (fillCount+0.6f)/30.0f;
                }
            }
        }; 
    }

    public void OpenSkill() {
        // With skills globally closed, only skill2open and a full charge are recorded; isopen and
        // the animations stay as they are.
        if (CardManager.Instance.isSkillsClosed) {
            if (!CardManager.Instance.skill2open) {
                CardManager.Instance.skill2open = true;
                fillCount = 100;
            }
        }
        else {
            if (!isopen) {
                isopen = true;
                var trackEntry2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                trackEntry2.TimeScale = 0;

                var trackEntry3 = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
                trackEntry3.TimeScale = 0;
                trackEntry3.TrackTime = 0.48666668f;

                // This entry, frozen at the current charge, replaces the track-1 entry set above.
                var tt = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                tt.TimeScale = 0.0f;
                tt.TrackTime = (fillCount+0.6f)/30.0f;

                // The first opening tracked by skill2open fills the meter completely.
                if (!CardManager.Instance.skill2open) {
                    CardManager.Instance.skill2open = true;
                    fillCount = 100;
                    var tt2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                    tt2.TimeScale = 0.0f;
                    tt2.TrackTime = (fillCount+0.6f)/30.0f;
                }
            }
        }
    }

    public void CloseSkill() {
        // Switches to the locked pose; a call while already closed does nothing.
        if (isopen) {
            isopen = false;
            var trackEntry2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
            trackEntry2.TimeScale = 0;

            var trackEntry3 = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
            trackEntry3.TimeScale = 0;
            trackEntry3.TrackTime = 0.52000004f;
        }
    }

    public void UpdateFill() {
        if (isopen) {
            // A full meter skips the whole step.
            if (fillCount < 100) {
                var tt = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                tt.TimeScale = 4.0f;
                tt.TrackTime = (fillCount+0.6f)/30.0f;
                // Example: steps of 5 with no bonuses reach 100 on the 20th call, exactly meeting
                // the clamp check. With pSkill4 > 0, bonusSkill 20 adds 2 more per call.
                fillCount += 5f;
                if (values.pSkill4 > 0) {
                    fillCount += 10f * (values.bonusSkill / 100.0f);
                }
                if (CardManager.Instance.bonusSkillExp) {
                    fillCount += 3;
                }
                if (values.hero2CurCape == 2) {
                    fillCount += 1;
                }
                // Caps the charge at 100, so the meter stops at 100.6 / 30, and starts
                // skill_active on track 4.
                if (fillCount >= 100) {
                    fillCount = 100;
                    skillAnim.AnimationState.SetAnimation(4, "skill_active", false);
                }
                // Ends the 4x-speed playback at the new charge.
                tt.AnimationEnd = (fillCount+0.6f)/30.0f;
                needFill = true;
            }
        }
   }

    public void HitCard(int targetX, int targetY) {
        // The type is read before the hit, so the claw check below uses the card as it was when
        // targeted.
        var cType = CardManager.Instance.cards[targetX,targetY].GetComponent<BaseCard>().type;
        AudioManager.instance.PlaySound("StrongHit");
        
        // ReceiveDamage receives the new value: a value of 5 with damage 1 gives 4.
        var ccvalue = CardManager.Instance.cards[targetX,targetY].GetComponent<BaseCard>().value - damage;
        CardManager.Instance.cards[targetX,targetY].GetComponent<BaseCard>().ReceiveDamage(ccvalue, targetX, targetY);

        // Empties the charge directly; skill2Active is not cleared here.
        fillCount = 0;
        var tt = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
        tt.TimeScale = 0.0f;
        tt.TrackTime = (fillCount+0.6f)/30.0f;

        //effects
        CardManager.Instance.addFX(8, targetX, targetY);
        //regen claws
        if ((cType == CardManager.BOSS1_ID) || (cType == CardManager.BOSS2_ID) || (cType == CardManager.BOSS3_ID) || (cType == CardManager.BOSS4_ID) || (cType == CardManager.EGGS_ID) || (cType == CardManager.ICE_ENEMY_ID) || (cType == CardManager.MONSTER_EYE_ID) || (cType == CardManager.POISON_TRAP_ID) || (cType == CardManager.PUDGE_ENEMY_ID) || 
            (cType == CardManager.SHAMAN_ENEMY_ID) || (cType == CardManager.SKELETON1_ID) || (cType == CardManager.SKELETON2_ID) || (cType == CardManager.SPIDER_ID) || (cType == CardManager.TRAP1_ID) || (cType == CardManager.BARREL_MIMIK_ID) || (cType == CardManager.CHEST_MIMIK_ID) || (cType == CardManager.BEE_NEST) || (cType == CardManager.GOBLIN1_ID) || (cType == CardManager.BOSS5_ID) || (cType == CardManager.BOSS_GOBLIN_ID)) {
            // Only the boss, enemy, trap, mimic and nest types listed in the condition trigger
            // RegenClaws; any other card type does not.
            CardManager.Instance.RegenClaws();
        }

        // A mission slot holding 13 makes each hit count toward curSkillUsed, never above
        // maxSkillUsed.
        if (values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13) {
            values.curSkillUsed++;
            if (values.curSkillUsed > values.maxSkillUsed) {
                values.curSkillUsed = values.maxSkillUsed;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Paused frames skip both the hint countdown and tap handling.
        if (CardManager.Instance.isPaused) {
            return;
        }

        // After 1.5 seconds of unpaused frames, the lock hint on track 5 is cleared.
        if (needHideLVL) {
			if (hideCount <= 0) {
				needHideLVL = false;
                skillAnim.AnimationState.ClearTrack(5);
			}
			else {
				hideCount -= Time.deltaTime;
			}
		}

        if (MyInputManager.Instance.tap) {
            if ((CardManager.Instance.canMove) && (CardManager.Instance.canPlay)) {
                var m = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
                var mouseTransformPos = new Vector2(m.x, m.y);
                var hit = Physics2D.Raycast(mouseTransformPos, Camera.main.transform.forward);
                // Only a collider tagged Skill2 under the tap point counts.
                if (hit.collider != null && hit.transform.tag == "Skill2") {
                    if (!isopen) {
                        // A locked button shows skill_lock frozen at a fixed pose instead of
                        // acting.
                        showLVLtrack = skillAnim.AnimationState.SetAnimation(5, "skill_lock", false);
                        showLVLtrack.TimeScale = 0.0f;
					    showLVLtrack.TrackTime = 0.053333335f;
                        needHideLVL = true;
                        hideCount = 1.5f;
                    }
                    else {
                        // When not targeting, a full charge sets skill2Active and creates the
                        // selection effect; a partial charge shows skill_red on track 5.
                        if (!CardManager.Instance.skill2Active) {
                            if (fillCount >= 100) {
                                AudioManager.instance.PlaySound("Click");
                                CardManager.Instance.skill2Active = true;
                                CardManager.Instance.CreateSelectFX();
                            }
                            else {
                                skillAnim.AnimationState.SetAnimation(5, "skill_red", false);
                            }
                        }
                        else if (CardManager.Instance.skill2Active) {
                            // A second tap while targeting cancels it at any charge and removes
                            // the selection effect.
                            CardManager.Instance.skill2Active = false;
                            CardManager.Instance.DestroySelectFX();
                        }
                    }
                }
            }
        }
    }
}
