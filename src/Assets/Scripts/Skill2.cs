/*
 * Drives a rush skill button whose Spine ring charges through UpdateFill, including a per-call
 * bonusCD. A tap on a full, open button turns on CardManager.skill2Active and its selection
 * effect, and a second tap cancels it. HitCard then spends the charge and asks CardManager to run
 * Rush on the chosen cell. Start freezes the idle, fill and frame tracks, OpenSkill and CloseSkill
 * switch the frame pose, and the Complete handler freezes the ring at the reached charge while
 * needFill is set. addSheepCard builds a type 22 card in a board slot and registers it in
 * CardManager's grids.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class Skill2 : MonoBehaviour {
	/// <summary>
	/// Prefab that addSheepCard instantiates; it must carry SheepCard and MeshRenderer components.
	/// </summary>
	public GameObject sheepCard;
	/// <summary>
	/// Charge from 0 to 100, shown as ring pose (fillCount + 0.6) / 30.
	/// </summary>
	public float fillCount = 0f;
	bool needFill = false;
	SkeletonAnimation skillAnim;
	public bool open = false;
	GameValues values;
	/// <summary>
	/// Extra charge added on every UpdateFill call after the other bonuses.
	/// </summary>
	public float bonusCD;
	TrackEntry showLVLtrack;
	bool needHideLVL = false;
	float hideCount = 1.5f;

	// Use this for initialization
	void Start () {
		// Two-decimal truncation of the aspect ratio: 0.4615 → 0.46 repositions the button, 0.5625
		// → 0.56 does not.
		float right = Camera.main.aspect;
		right = (int)(right * 100);
		right = right / 100;
		if(right <= 0.52f){
			transform.position = new Vector3(0f,-5.91f,0f);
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
		// The frame track holds the open pose at 3.6 / 30 and the closed pose at 2.6 / 30;
		// OpenSkill and CloseSkill use the same times.
		if(open){
			trackEntryFrames.TrackTime = 3.6f / 30;
		}else{
			trackEntryFrames.TrackTime = 2.6f / 30;
		}
		
		// While needFill is set, completion of track 0 swaps the moving ring for a frozen one at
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
		// While skills are globally closed, the first call only records skill2open and a full
		// charge, and leaves open false.
		if(CardManager.Instance.isSkillsClosed){
			if(!CardManager.Instance.skill2open){
				CardManager.Instance.skill2open = true;
				fillCount = 100f;
			}
		}else{
			if(!open){
				open = true;
				TrackEntry trackEntryFill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);  //small ring animation [0-1] 1st slow [0-0.987]
				trackEntryFill.TimeScale = 0f; 
				TrackEntry trackEntryFrames = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false); //small frame open[0-28],close[0.95 - 1.02]
				trackEntryFrames.TimeScale = 0f;
				trackEntryFrames.TrackTime = 3.6f / 30;
				TrackEntry trackEntryFillrem = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
				trackEntryFillrem.TimeScale = 0f;
				trackEntryFillrem.TrackTime = (fillCount+0.6f) / 30;
				// The first open of this skill starts it full and sets the ring to 100.6 / 30.
				if(!CardManager.Instance.skill2open){
					CardManager.Instance.skill2open = true;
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
			trackEntryFrames.TrackTime = 2.6f / 30;
		}
	}
	public void UpdateFill(){
		// Example: fillCount 60, pSkill4 > 0, bonusSkill 40, bonusSkillExp on and bonusCD 2 give
		// 60 + 5 + 4 + 3 + 2 = 74, so the ring plays from 60.6 / 30 to 74.6 / 30. Anything
		// reaching 100 is clamped and fires "skill_active" on track 4.
		if(open && fillCount < 100f){
			TrackEntry trackEntryFill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);  //small ring animation [0-1] 1st slow [0-0.987]
			trackEntryFill.TimeScale = 4f;
			trackEntryFill.TrackTime = (fillCount+0.6f) / 30;
			fillCount += 5f;
			if(values.pSkill4 > 0){
				fillCount += 10f * (values.bonusSkill / 100f);
			}
			if(CardManager.Instance.bonusSkillExp){
				fillCount += 3f;
			}
			fillCount += bonusCD;
			if(fillCount >= 100f){
				fillCount = 100f;
				skillAnim.AnimationState.SetAnimation(4, "skill_active", false);
			}
			// Ends the fast playback at the new charge pose; the Complete handler later freezes it
			// there.
			trackEntryFill.AnimationEnd = (fillCount+0.6f) / 30;
			needFill = true;
		}
	}
	public void HitCard(int targetX,int targetY){
		AudioManager.instance.PlaySound("Rush");
		// The charge and ring reset before Rush runs, so the button shows empty whatever Rush does
		// to the board.
		fillCount = 0f;
		TrackEntry trackEntryFill = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
		trackEntryFill.TimeScale = 0f;
		trackEntryFill.TrackTime = (fillCount+0.6f) / 30;
		CardManager.Instance.Rush(targetX,targetY,CardManager.Instance.gameMode);
		// If any mission slot equals 13, the use counter goes up, but is clamped at maxSkillUsed.
		if(values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13){
			values.curSkillUsed++;
			if(values.curSkillUsed > values.maxSkillUsed){
				values.curSkillUsed = values.maxSkillUsed;
			}
		}
	}
	void addSheepCard(int _targetX, int _targetY){
		// Places the card at the cell's stored world position and fills both the card grid and the
		// slot-occupied grid for that cell.
		GameObject thisCard = Instantiate	(sheepCard, CardManager.Instance.cardPositions[_targetX,_targetY], Quaternion.identity);
		SheepCard bc = thisCard.GetComponent<SheepCard>();
		bc.curx = _targetX;
		bc.cury = _targetY;
		bc.type = 22;
		bc.fromBox = false;
		CardManager.Instance.cards[_targetX,_targetY] = thisCard;
		CardManager.Instance.slotsState[_targetX,_targetY] = true;
		MeshRenderer bcspriterenderer = thisCard.GetComponent<MeshRenderer>();
		// Row picks the sorting layer: 0 top, 1 mid, 2 bot, and any other row bot2. The column
		// sets the order inside the layer, so cards further along draw above earlier ones.
		if(_targetX == 0){
			bcspriterenderer.sortingLayerName = "topLayer";
		}else if(_targetX == 1){
			bcspriterenderer.sortingLayerName = "midLayer";
		}else if(_targetX == 2){
			bcspriterenderer.sortingLayerName = "botLayer";
		}else{
			bcspriterenderer.sortingLayerName = "bot2Layer";
		}
		bcspriterenderer.sortingOrder = _targetY;
	}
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
		// A tap counts only when moving and playing are both allowed; the ray must hit a collider
		// tagged "Skill2".
		if(MyInputManager.Instance.tap && CardManager.Instance.canMove && CardManager.Instance.canPlay){
			Vector3 pos = Camera.main.ScreenToWorldPoint (new Vector3 (MyInputManager.Instance.startTouch.x, MyInputManager.Instance.startTouch.y, 0));
			Vector2 touchPos = new Vector2(pos.x,pos.y);
			RaycastHit2D hit = Physics2D.Raycast (touchPos, Camera.main.transform.forward);
			if(hit.collider != null && hit.transform.tag == "Skill2"){
				if(!open){
					showLVLtrack = skillAnim.AnimationState.SetAnimation(5, "skill_lock", false);
					showLVLtrack.TimeScale = 0f;
					showLVLtrack.TrackTime = 1.6f / 30;
					needHideLVL = true;
					hideCount = 1.5f;
				}else{
					// An active skill1 selection blocks this button. Otherwise a tap toggles
					// skill2Active, but only a full charge can turn it on; a partial charge
					// flashes "skill_red".
					if(!CardManager.Instance.skill1Active){
						if(!CardManager.Instance.skill2Active){
							if(fillCount >= 100f){
								AudioManager.instance.PlaySound("Click");
								CardManager.Instance.skill2Active = true;
								CardManager.Instance.CreateSelectFX();
							}else{
								skillAnim.AnimationState.SetAnimation(5, "skill_red", false);
							}
						}else if(CardManager.Instance.skill2Active){
							CardManager.Instance.skill2Active = false;
							CardManager.Instance.DestroySelectFX();
						}
					}
				}
			}
		}
	}
}
