/*
 * Runs a targeted skill that turns a card on the grid into a sheep card. A 0 to 100 charge is
 * shown by freezing a Spine skill_fill animation at (fillCount + 0.6) / 30 seconds, and UpdateFill
 * raises it. A tap on the Skill-tagged collider at full charge sets CardManager.skill1Active and
 * creates selection effects, and a second tap cancels. HitCard kills the card at the given cell,
 * places a sheep of value 1 (or 3 for boss types) and usually empties the charge. addSheepCard
 * instantiates the sheep prefab for the current game mode and registers it in CardManager's cards
 * and slotsState grids.
 */
using System;
using Spine.Unity;
using UnityEngine;

public class Hero3Skill1 : MonoBehaviour
{
    /// <summary>
    /// This prefab is used when CardManager.gameMode is 1; sheepCard_s is used for any other mode.
    /// </summary>
    public GameObject sheepCard;
    public GameObject sheepCard_s;
    /// <summary>
    /// Charge from 0 to 100; the skill is full at 100.
    /// </summary>
    public float fillCount;
    private bool needFill;

    private SkeletonAnimation skillAnim;

    public bool open = false;
    private GameValues values;

    /// <summary>
    /// Added in full to each UpdateFill step.
    /// </summary>
    public float bonusCD = 0;

    private Spine.TrackEntry showLVLtrack;
    private bool needHideLVL = false;
	private float hideCount = 1.5f;

    // Start is called before the first frame update
    void Start()
    {
		float aspect = Camera.main.aspect;
        // Two-decimal truncation of the aspect before the 0.52 check.
        aspect = (int)((aspect * 100)) / 100f;
        if (aspect <= 0.52f) {
            transform.position = new Vector3(-1.63f,-5.91f,0);
        }

        values = SceneController.Instance.GetComponent<GameValues>();
        needFill = false;
        
        skillAnim = GetComponent<SkeletonAnimation>();
        // Each track frozen at TimeScale 0 serves as a still pose.
        var trackEntry = skillAnim.AnimationState.SetAnimation(0, "skill_idle", false);
        trackEntry.TimeScale = 0;
        trackEntry.TrackTime = 0;
        var trackEntry2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
        trackEntry2.TimeScale = 0;

        var trackEntry3 = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
        trackEntry3.TimeScale = 0;
        // Open and locked poses, the same times OpenSkill and CloseSkill use.
        if (open) {
            trackEntry3.TrackTime = 0.25333333f;
        }
        else {
            trackEntry3.TrackTime = 0.22f;
        }

        // On a track-0 completion after UpdateFill, freezes the meter again at the charge it
        // reached.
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
        // When skills are globally closed, only skill1open and a full charge are stored.
        if (CardManager.Instance.isSkillsClosed) {
            if (!CardManager.Instance.skill1open) {
                CardManager.Instance.skill1open = true;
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
                trackEntry3.TrackTime = 0.25333333f;

                // Replaces the track-1 entry above with one frozen at the current charge.
                var tt = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                tt.TimeScale = 0.0f;
                tt.TrackTime = (fillCount+0.6f)/30.0f;

                // Starts full on the first opening tracked by skill1open.
                if (!CardManager.Instance.skill1open) {
                    CardManager.Instance.skill1open = true;
                    fillCount = 100;
                    var tt2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                    tt2.TimeScale = 0.0f;
                    tt2.TrackTime = (fillCount+0.6f)/30.0f;
                }
            }
        }
    }

    public void CloseSkill() {
        // Switches to the locked pose, and only if the skill was open.
        if (open) {
            open = false;
            var trackEntry2 = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
            trackEntry2.TimeScale = 0;

            var trackEntry3 = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
            trackEntry3.TimeScale = 0;
            trackEntry3.TrackTime = 0.22f;
        }
    }

    public void UpdateFill() {
        if (open) {
            // Skips entirely on a full meter.
            if (fillCount < 100) {
                var tt = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                tt.TimeScale = 4.0f;
                tt.TrackTime = (fillCount+0.6f)/30.0f;
                // Example with no bonuses and bonusCD 0: steps of 8 give 96 after 12 calls and 104
                // on the 13th, which is clamped to 100.
                fillCount += 8f;
                if (values.pSkill4 > 0) {
                    // When pSkill4 > 0, bonusSkill 30 adds 3.
                    fillCount += 10f * (values.bonusSkill / 100.0f);
                }
                if (CardManager.Instance.bonusSkillExp) {
                    fillCount += 5;
                }
                fillCount += bonusCD;
                // Clamps the charge and plays skill_active on track 4 once full.
                if (fillCount >= 100) {
                    fillCount = 100;
                    skillAnim.AnimationState.SetAnimation(4, "skill_active", false);
                }
                // Stops the 4x-speed playback at the new charge; needFill then lets the Complete
                // handler freeze it there.
                tt.AnimationEnd = (fillCount+0.6f)/30.0f;
                needFill = true;
            }
        }
   }

    public void HitCard(int targetX, int targetY) {
        // Reads the card before it is killed, because its type decides the sheep's value.
        BaseCard c = CardManager.Instance.cards[targetX,targetY].GetComponent<BaseCard>();
        
        var addCnt = 1;
        // Boss types become a sheep of value 3; all other types give value 1.
        if (c.type == CardManager.BOSS1_ID || c.type == CardManager.BOSS2_ID || c.type == CardManager.BOSS3_ID || c.type == CardManager.BOSS4_ID || c.type == CardManager.BOSS5_ID || c.type == CardManager.BOSS_GOBLIN_ID) {
            addCnt = 3;
        }

        //effects
        CardManager.Instance.addFX(4, targetX, targetY);

        // KillCard2 runs first, then the sheep takes over the same cell.
        c.KillCard2();
        addSheepCard(targetX,targetY,addCnt);

        // With hero3CurHead 2, Random.Range(0,100) gives 0 to 99 and only rolls of 11 to 99 empty
        // the meter, so 11 of 100 rolls keep it full.
        if (values.hero3CurHead == 2) {
            var rnd = UnityEngine.Random.Range(0,100);
            if (rnd > 10) {
                fillCount = 0;
                var tt = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                tt.TimeScale = 0.0f;
                tt.TrackTime = (fillCount+0.6f)/30.0f;
            }
        }
        else {
            // Without that head, the charge is always emptied.
            fillCount = 0;
            var tt = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
            tt.TimeScale = 0.0f;
            tt.TrackTime = (fillCount+0.6f)/30.0f;
        }

        // A mission slot holding 13 counts each hit toward curSkillUsed, never above maxSkillUsed.
        if (values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13) {
            values.curSkillUsed++;
            if (values.curSkillUsed > values.maxSkillUsed) {
                values.curSkillUsed = values.maxSkillUsed;
            }
        }
    }

    /// <summary>
    /// _dmg becomes the sheep's value.
    /// </summary>
    private void addSheepCard(int _targetX, int _targetY, int _dmg) {
        AudioManager.instance.PlaySound("Puff");
        AudioManager.instance.PlaySound("Goat");
        // Spawned at the stored world position for the cell, with identity rotation.
        var newCard = Instantiate(((CardManager.Instance.gameMode == 1) ? sheepCard : sheepCard_s), CardManager.Instance.cardPositions[_targetX,_targetY], new Quaternion(0,0,0,1));
        var card = newCard.GetComponent<SheepCard>();

        card.curx = _targetX;
        card.cury = _targetY; 
        card.type = CardManager.SHEEP_ID;
        card.value = _dmg;
        card.fromBox = false;
        // Overwrites the grid entry and marks the slot occupied, so later lookups at this cell
        // find the sheep.
        CardManager.Instance.cards[_targetX,_targetY] = newCard;
        CardManager.Instance.slotsState[_targetX,_targetY] = true;

        var meshRenderer = newCard.GetComponent<MeshRenderer>();
        // x 0 draws on topLayer, 1 on midLayer, 2 on botLayer and any other x on bot2Layer. The
        // sortingOrder is set to y.
        if (_targetX == 0) {
            meshRenderer.sortingLayerName = "topLayer";
        } else if (_targetX == 1) {
            meshRenderer.sortingLayerName = "midLayer";
        } else if (_targetX == 2) {
            meshRenderer.sortingLayerName = "botLayer";
        } else {
            meshRenderer.sortingLayerName = "bot2Layer";
        }
        meshRenderer.sortingOrder = _targetY;
    }

    // Update is called once per frame
    void Update()
    {
        // Paused frames skip the hint countdown and tap handling.
        if (CardManager.Instance.isPaused) {
            return;
        }

        // The lock hint is cleared after 1.5 seconds of unpaused frames.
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
                // Reacts to a collider tagged Skill, the same tag Hero2Skill1 checks.
                if (hit.collider != null && hit.transform.tag == "Skill") {
                    if (!open) {
                        // A locked button shows the skill_lock pose for 1.5 seconds.
                        showLVLtrack = skillAnim.AnimationState.SetAnimation(5, "skill_lock", false);
                        showLVLtrack.TimeScale = 0.0f;
					    showLVLtrack.TrackTime = 0f;
                        needHideLVL = true;
                        hideCount = 1.5f;
                    }
                    else {
                        // When not targeting, a full charge enters targeting through skill1Active
                        // and the selection effect; otherwise track 5 shows skill_red.
                        if (!CardManager.Instance.skill1Active) {
                            if (fillCount >= 100) {
                                AudioManager.instance.PlaySound("Click");
                                CardManager.Instance.skill1Active = true;
                                CardManager.Instance.CreateSelectFX();
                            }
                            else {
                                skillAnim.AnimationState.SetAnimation(5, "skill_red", false);
                            }
                        }
                        else if (CardManager.Instance.skill1Active) {
                            // Tapping again while targeting cancels it at any charge.
                            CardManager.Instance.skill1Active = false;
                            CardManager.Instance.DestroySelectFX();
                        }
                    }
                }
            }
        }
    }
}
