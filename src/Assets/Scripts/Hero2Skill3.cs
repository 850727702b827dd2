/*
 * Controls a skill button whose charge, from 0 to 100, is shown by freezing a Spine skill_fill
 * animation at a time computed from it. UpdateFill adds a fixed step plus bonuses and plays the
 * meter forward to the new value, then leaves needFill for the track-0 Complete handler to freeze
 * it again. OpenSkill and CloseSkill switch between the unlocked and locked poses of skill_frames.
 * A tap on the Skill3-tagged collider fires the skill when full, calling CardManager.Haul after
 * ResetSkill empties the meter, and counts mission progress in GameValues.
 */
using Spine.Unity;
using UnityEngine;

public class Hero2Skill3 : MonoBehaviour
{
    /// <summary>
    /// Charge from 0 to 100, where 100 means ready. The meter time is (fillCount + 0.6) / 30.
    /// </summary>
    public float fillCount;
    /// <summary>
    /// Tells the track-0 Complete handler to freeze the meter again after an UpdateFill.
    /// </summary>
    private bool needFill;

    private SkeletonAnimation skillAnim;

    public bool open = false;
    private GameValues values;

    private Spine.TrackEntry showLVLtrack;
    private bool needHideLVL = false;
	private float hideCount = 1.5f;

    // Start is called before the first frame update
    void Start()
    {
		float aspect = Camera.main.aspect;
        // The aspect is cut to two decimals before the 0.52 test, so 0.528 becomes 0.52 and still
        // qualifies.
        aspect = (int)((aspect * 100)) / 100f;
        if (aspect <= 0.52f) {
            transform.position = new Vector3(1.63f,-5.91f,0);
        }

        values = SceneController.Instance.GetComponent<GameValues>();
        needFill = false;
        
        skillAnim = GetComponent<SkeletonAnimation>();
        // TimeScale 0 on each track makes these still poses chosen by TrackTime.
        var trackEntry = skillAnim.AnimationState.SetAnimation(0, "skill_idle", false);
        trackEntry.TimeScale = 0;
        trackEntry.TrackTime = 0.0f;
        var trackEntry2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
        trackEntry2.TimeScale = 0;

        var trackEntry3 = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
        trackEntry3.TimeScale = 0;
        // Open and locked skill_frames poses, shared with OpenSkill and CloseSkill.
        if (open) {
            trackEntry3.TrackTime = 0.55333334f;
        }
        else {
            trackEntry3.TrackTime = 0.5866667f;
        }

        // Only track-0 completions freeze the meter again, and only once per UpdateFill.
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
        // When skills are globally closed, only skill3open and a full charge are recorded.
        if (CardManager.Instance.isSkillsClosed) {
            if (!CardManager.Instance.skill3open) {
                CardManager.Instance.skill3open = true;
                fillCount = 100;
            }
        }
        else {
            if (!open) {
                open = true;
                var trackEntry2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                trackEntry2.TimeScale = 0;

                var trackEntry3 = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
                trackEntry3.TimeScale = 0;
                trackEntry3.TrackTime = 0.55333334f;

                // Overrides the earlier track-1 entry with one frozen at the current charge.
                var tt = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                tt.TimeScale = 0.0f;
                tt.TrackTime = (fillCount+0.6f)/30.0f;

                // The first opening tracked by skill3open starts full.
                if (!CardManager.Instance.skill3open) {
                    CardManager.Instance.skill3open = true;
                    fillCount = 100;
                    var tt2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                    tt2.TimeScale = 0.0f;
                    tt2.TrackTime = (fillCount+0.6f)/30.0f;
                }
            }
        }
    }

    public void CloseSkill() {
        // Restores the locked pose only if the skill was open.
        if (open) {
            open = false;
            var trackEntry2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
            trackEntry2.TimeScale = 0;

            var trackEntry3 = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
            trackEntry3.TimeScale = 0;
            trackEntry3.TrackTime = 0.5866667f;
        }
    }

    public void UpdateFill() {
        if (open) {
            // Nothing happens on a full meter.
            if (fillCount < 100) {
                var tt = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                tt.TimeScale = 4.0f;
                tt.TrackTime = (fillCount+0.6f)/30.0f;
                // Example: steps of 4 with no bonuses hit exactly 100 on the 25th call. With
                // pSkill4 > 0, bonusSkill 50 adds 3 more per call; bonusSkillExp adds 2.5 and cape
                // 2 adds 1.
                fillCount += 4f;
                if (values.pSkill4 > 0) {
                    fillCount += 6f * (values.bonusSkill / 100.0f);
                }
                if (CardManager.Instance.bonusSkillExp) {
                    fillCount += 2.5f;
                }
                if (values.hero2CurCape == 2) {
                    fillCount += 1;
                }
                // The clamp keeps the meter's end at 100.6 / 30 and plays skill_active on track 4.
                if (fillCount >= 100) {
                    fillCount = 100;
                    skillAnim.AnimationState.SetAnimation(4, "skill_active", false);
                }
                tt.AnimationEnd = (fillCount+0.6f)/30.0f;
                needFill = true;
            }
        }
   }

    public void ResetSkill() {
        // Used after firing; the meter freezes at 0.6 / 30.
        fillCount = 0;
        var tt = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
        tt.TimeScale = 0.0f;
        tt.TrackTime = (fillCount+0.6f)/30.0f;
    }
    
    // Update is called once per frame
    void Update()
    {
        // Pausing suspends the hint timer along with tap handling.
        if (CardManager.Instance.isPaused) {
            return;
        }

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
                // The tap must land on a collider tagged Skill3.
                if (hit.collider != null && hit.transform.tag == "Skill3") {
                    if (!open) {
                        // A locked button shows a skill_lock pose for 1.5 seconds.
                        showLVLtrack = skillAnim.AnimationState.SetAnimation(5, "skill_lock", false);
                        showLVLtrack.TimeScale = 0.0f;
		            	showLVLtrack.TrackTime = 0.086666666f;
                        needHideLVL = true;
                        hideCount = 1.5f;
                    }
                    else {
                        // Skill2's targeting flag blocks this skill too.
                        if (!CardManager.Instance.skill2Active) {
                            if (fillCount >= 100) {
                                AudioManager.instance.PlaySound("Click");
                                AudioManager.instance.PlaySound("Howl");
                                // The meter is emptied before CardManager.Haul runs.
                                ResetSkill();
                                CardManager.Instance.Haul();

                                // A mission slot holding 13 counts each use toward curSkillUsed,
                                // capped at maxSkillUsed.
                                if (values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13) {
                                    values.curSkillUsed++;
                                    if (values.curSkillUsed > values.maxSkillUsed) {
                                        values.curSkillUsed = values.maxSkillUsed;
                                    }
                                }
                            }
                            else {
                                // When not full, track 5 shows skill_red.
                                skillAnim.AnimationState.SetAnimation(5, "skill_red", false);
                            }
                        }
                    }
                }
            }
        }
    }
}
