/*
 * Drives an armor skill button whose Spine ring charges through UpdateFill. When it is open and
 * full, a tap spends the charge at once on CardManager.RegenArmor, with no target to choose. Start
 * freezes the idle, fill and frame tracks, and OpenSkill and CloseSkill switch the frame track
 * between open and closed poses. After UpdateFill's four-times-speed playback, the needFill flag
 * lets the Complete handler freeze the ring at the reached charge. It uses the same "Skill3" tag
 * and CardManager.skill3open flag as Hero5Skill3.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class Skill3 : MonoBehaviour {
	/// <summary>
	/// Charge from 0 to 100; the ring pose is (fillCount + 0.6) / 30.
	/// </summary>
	public float fillCount = 0f;
	bool needFill = false;
	SkeletonAnimation skillAnim;
	public bool open = false;
	GameValues values;
	TrackEntry showLVLtrack;
	bool needHideLVL = false;
	float hideCount = 1.5f;

	// Use this for initialization
	void Start () {
		// Truncates the aspect ratio to two decimals; a result at or below 0.52, such as 0.4615 →
		// 0.46, moves the button.
		float right = Camera.main.aspect;
		right = (int)(right * 100);
		right = right / 100;
		if(right <= 0.52f){
			transform.position = new Vector3(1.63f,-5.91f,0f);
		}
		values = SceneController.Instance.GetComponent<GameValues>();
		needFill = false;
		skillAnim = GetComponent<SkeletonAnimation>();
		TrackEntry trackEntryIdle = skillAnim.AnimationState.SetAnimation(0, "skill_idle", false); //0
		trackEntryIdle.TimeScale = 0f;
		trackEntryIdle.TrackTime = 0f;
		TrackEntry trackEntryFill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);  //small ring animation [0-1] 1st slow [0-0.987]
		trackEntryFill.TimeScale = 0f; 
		TrackEntry trackEntryFrames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false); //small frame open[0-28],close[0.95 - 1.02]
		trackEntryFrames.TimeScale = 0f;
		// The frame track holds the open pose at 5.6 / 30 and the closed pose at 4.6 / 30,
		// matching OpenSkill and CloseSkill.
		if(open){
			trackEntryFrames.TrackTime = 5.6f / 30;
		}else{
			trackEntryFrames.TrackTime = 4.6f / 30;
		}
		
		// Completion of track 0 with a pending fill replaces the moving ring with a frozen one at
		// the current charge.
		skillAnim.AnimationState.Complete += delegate (TrackEntry _track) {
			if(_track.TrackIndex == 0 && needFill){
				needFill = false;
				TrackEntry trackEntryFill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
				trackEntryFill.TimeScale = 0f;
				trackEntryFill.TrackTime = (fillCount+0.6f) / 30;
			}
		};
	}
	public void OpenSkill(){
		// While skills are globally closed, the first call only marks skill3open and a full
		// charge; the button stays closed.
		if(CardManager.Instance.isSkillsClosed){
			if(!CardManager.Instance.skill3open){
				CardManager.Instance.skill3open = true;
				fillCount = 100f;
			}
		}else{
			if(!open){
				open = true;
				TrackEntry trackEntryFill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);  //small ring animation [0-1] 1st slow [0-0.987]
				trackEntryFill.TimeScale = 0f; 
				TrackEntry trackEntryFrames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false); //small frame open[0-28],close[0.95 - 1.02]
				trackEntryFrames.TimeScale = 0f;
				trackEntryFrames.TrackTime = 5.6f / 30;
				TrackEntry trackEntryFillrem = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
				trackEntryFillrem.TimeScale = 0f;
				trackEntryFillrem.TrackTime = (fillCount+0.6f) / 30;
				// The first open starts the skill full and sets the ring to the 100 pose.
				if(!CardManager.Instance.skill3open){
					CardManager.Instance.skill3open = true;
					fillCount = 100f;
					trackEntryFillrem = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
					trackEntryFillrem.TimeScale = 0f;
					trackEntryFillrem.TrackTime = (fillCount+0.6f) / 30;
				}
			}
		}
	}
	public void CloseSkill(){
		if(open){
			open = false;
			TrackEntry trackEntryFill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);  //small ring animation [0-1] 1st slow [0-0.987]
			trackEntryFill.TimeScale = 0f; 
			TrackEntry trackEntryFrames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false); //small frame open[0-28],close[0.95 - 1.02]
			trackEntryFrames.TimeScale = 0f;
			trackEntryFrames.TrackTime = 4.6f / 30;
		}
	}
	public void UpdateFill(){
		// Example: fillCount 90, pSkill4 > 0 and bonusSkill 50 give 90 + 6 + 2 = 98, and
		// bonusSkillExp adds 4 for 102. That is clamped to 100 and triggers "skill_active" on
		// track 4.
		if(open && fillCount < 100f){
			TrackEntry trackEntryFill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);  //small ring animation [0-1] 1st slow [0-0.987]
			trackEntryFill.TimeScale = 4f;
			trackEntryFill.TrackTime = (fillCount+0.6f) / 30;
			fillCount += 6f;
			if(values.pSkill4 > 0){
				fillCount += 4f * (values.bonusSkill / 100f);
			}
			if(CardManager.Instance.bonusSkillExp){
				fillCount += 4f;
			}
			if(fillCount >= 100f){
				fillCount = 100f;
				skillAnim.AnimationState.SetAnimation(4, "skill_active", false);
			}
			// Ends the fast ring playback at the new charge pose.
			trackEntryFill.AnimationEnd = (fillCount+0.6f) / 30;
			needFill = true;
		}
	}
	public void ResetSkill(){
		// Empties the charge and freezes the ring at 0.6 / 30; it is called before the armor
		// effect runs.
		fillCount = 0f;
		TrackEntry trackEntryFill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		trackEntryFill.TimeScale = 0f;
		trackEntryFill.TrackTime = (fillCount+0.6f) / 30;
	}
	// Update is called once per frame
	void Update () {
		if(CardManager.Instance.isPaused){
			return;
		}
		// Clears the lock cue on track 5 after 1.5 seconds of unpaused frames.
		if(needHideLVL){
			if(hideCount <= 0f){
				needHideLVL = false;
				skillAnim.AnimationState.ClearTrack (5);
			}else{
				hideCount -= Time.deltaTime;
			}
		}
		// The touch start is projected into world space, and a 2D ray along the camera's forward
		// axis must hit a "Skill3" collider.
		if(MyInputManager.Instance.tap && CardManager.Instance.canMove && CardManager.Instance.canPlay){
			Vector3 pos = Camera.main.ScreenToWorldPoint (new Vector3 (MyInputManager.Instance.startTouch.x, MyInputManager.Instance.startTouch.y, 0));
			Vector2 touchPos = new Vector2(pos.x,pos.y);
			RaycastHit2D hit = Physics2D.Raycast (touchPos, Camera.main.transform.forward);
			if(hit.collider != null && hit.transform.tag == "Skill3"){
				if(!open){
					showLVLtrack = skillAnim.AnimationState.SetAnimation(5, "skill_lock", false);
					showLVLtrack.TimeScale = 0f;
					showLVLtrack.TrackTime = 2.6f / 30;
					needHideLVL = true;
					hideCount = 1.5f;
				}else{
					// Either targeted selection being active makes this button ignore taps. A
					// partial charge only flashes "skill_red".
					if(!CardManager.Instance.skill1Active && !CardManager.Instance.skill2Active){
						if(fillCount >= 100f){
							AudioManager.instance.PlaySound("Click");
							AudioManager.instance.PlaySound("Armor");
							ResetSkill();
							CardManager.Instance.RegenArmor();
							// If any mission slot equals 13, the use counter goes up, but stays
							// clamped at maxSkillUsed.
							if(values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13){
								values.curSkillUsed++;
								if(values.curSkillUsed > values.maxSkillUsed){
									values.curSkillUsed = values.maxSkillUsed;
								}
							}
						}else{
							skillAnim.AnimationState.SetAnimation(5, "skill_red", false);
						}
					}
				}
			}
		}
	}
}
