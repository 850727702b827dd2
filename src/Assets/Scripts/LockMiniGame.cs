/*
 * Runs a timing lock-pick mini-game on a Spine skeleton: Start loops a key animation on track 1,
 * picks one of six target layouts at random, and freezes a bar track and one colour track per
 * target at fixed poses. Each Update that sees MyInputManager.Instance.tap2 converts the key's
 * loop time to a frame count and checks it against that layout's windows; a hit lights a target
 * and a miss ends the game. Either ending plays a non-looping animation on track 0, and the
 * Complete handler set up in Start waits for it before calling
 * CardManager.Instance.ResumeAfterLock with the result and destroying the object.
 */
using UnityEngine;
using Spine.Unity;

public class LockMiniGame : MonoBehaviour
{
	/// <summary>
	/// Switched off by both the win and the miss branch.
	/// </summary>
	public GameObject followFX;
	/// <summary>
	/// hitFX objects are switched on in the order each layout checks its targets, so one object
	/// marks different targets in different layouts; for example, hitFX2 marks middle1 in layout 0
	/// but small2 in layout 1.
	/// </summary>
	public GameObject hitFX1;
	public GameObject hitFX2;
	public GameObject hitFX3;
	public GameObject hitFX4;
	public GameObject hitFX5;
	public GameObject hitFX6;

	SkeletonAnimation lockAnim;
	/// <summary>
	/// Looping key animation; Update samples its AnimationTime to judge whether a tap lands in a
	/// target window.
	/// </summary>
	private Spine.TrackEntry keyTrack;
	/// <summary>
	/// Frozen with TimeScale 0; Start sets its TrackTime once to show the bar arrangement of the
	/// chosen layout.
	/// </summary>
	private Spine.TrackEntry barsTrack;
	/// <summary>
	/// Colour tracks stay frozen at time 0 until their target is hit, when Update moves them to
	/// time 1. A layout creates only the tracks it uses, so the others stay null and are never
	/// touched by its Update branch.
	/// </summary>
	private Spine.TrackEntry small1Colors;
	private Spine.TrackEntry small2Colors;
	private Spine.TrackEntry small3Colors;
	private Spine.TrackEntry middle1Colors;
	private Spine.TrackEntry middle2Colors;
	private Spine.TrackEntry large1Colors;

	/// <summary>
	/// Layout index from 0 to 5, chosen in Start; it selects both the set-up branch in Start and
	/// the checking branch in Update, so the two must stay in step.
	/// </summary>
	private int currentFrame = 0;
	/// <summary>
	/// Per-target hit flags; each layout reads only the flags for its own targets, and all of those
	/// must be true to win.
	/// </summary>
	private bool small1Hit = false;
	private bool small2Hit = false;
	private bool small3Hit = false;
	private bool middle1Hit = false;
	private bool middle2Hit = false;
	private bool large1Hit = false;

	/// <summary>
	/// Set by either ending, so the track 0 Complete handler resumes the game and destroys the
	/// object once.
	/// </summary>
	private bool needDestroy = false;
	/// <summary>
	/// Passed to ResumeAfterLock; it stays false after a miss.
	/// </summary>
	private bool win = false;
	/// <summary>
	/// Cleared by either ending, so no further tap is judged while the ending animation plays.
	/// </summary>
	private bool canCheck = true;

	void Start ()
	{
		AudioManager.instance.PlaySound("Popup");

		lockAnim = GetComponent<SkeletonAnimation> ();

		// Loops at 2.5x speed. The windows are measured in animation time, so raising this
		// TimeScale shortens how long each window stays open in real time.
		keyTrack = lockAnim.AnimationState.SetAnimation(1, "key_circle", true);
		keyTrack.TimeScale = 2.5f;

		// Random.Range with int arguments excludes the upper bound, so the value is 0 to 5, one
		// for each branch below.
		currentFrame = UnityEngine.Random.Range (0, 6);

		// TimeScale 0 freezes the bar animation, and the TrackTime chosen per layout picks which
		// pose is displayed.
		barsTrack = lockAnim.AnimationState.SetAnimation(2, "bar_frames", false);
		barsTrack.TimeScale = 0;

		if (currentFrame == 0) {
			barsTrack.TrackTime = 0;

			// Layout 0 puts small1, middle1 and large1 on tracks 3 to 5, each frozen at time 0,
			// the pose shown before a hit.
			small1Colors = lockAnim.AnimationState.SetAnimation(3, "small1_colors", false);
			small1Colors.TimeScale = 0;
			small1Colors.TrackTime = 0;

			middle1Colors = lockAnim.AnimationState.SetAnimation(4, "middle1_colors", false);
			middle1Colors.TimeScale = 0;
			middle1Colors.TrackTime = 0;

			large1Colors = lockAnim.AnimationState.SetAnimation(5, "large1_colors", false);
			large1Colors.TimeScale = 0;
			large1Colors.TrackTime = 0;
		} else if (currentFrame == 1) {
			barsTrack.TrackTime = 0.0533333350f;

			small1Colors = lockAnim.AnimationState.SetAnimation(3, "small1_colors", false);
			small1Colors.TimeScale = 0;
			small1Colors.TrackTime = 0;

			small2Colors = lockAnim.AnimationState.SetAnimation(4, "small2_colors", false);
			small2Colors.TimeScale = 0;
			small2Colors.TrackTime = 0;

			large1Colors = lockAnim.AnimationState.SetAnimation(5, "large1_colors", false);
			large1Colors.TimeScale = 0;
			large1Colors.TrackTime = 0;
		} else if (currentFrame == 2) {
			barsTrack.TrackTime = 0.0866666660f;

			small1Colors = lockAnim.AnimationState.SetAnimation(3, "small1_colors", false);
			small1Colors.TimeScale = 0;
			small1Colors.TrackTime = 0;

			middle1Colors = lockAnim.AnimationState.SetAnimation(4, "middle1_colors", false);
			middle1Colors.TimeScale = 0;
			middle1Colors.TrackTime = 0;

			middle2Colors = lockAnim.AnimationState.SetAnimation(5, "middle2_colors", false);
			middle2Colors.TimeScale = 0;
			middle2Colors.TrackTime = 0;
		} else if (currentFrame == 3) {
			barsTrack.TrackTime = 0.12f;

			// Layouts differ in how they assign colour tracks to indices. Each index must differ
			// from the others and from tracks 0, 1, 2 and 10 (used for the ending, key, bars and
			// hit flash), because SetAnimation on an occupied track replaces its entry.
			large1Colors = lockAnim.AnimationState.SetAnimation(3, "large1_colors", false);
			large1Colors.TimeScale = 0;
			large1Colors.TrackTime = 0;

			small1Colors = lockAnim.AnimationState.SetAnimation(4, "small1_colors", false);
			small1Colors.TimeScale = 0;
			small1Colors.TrackTime = 0;

			small2Colors = lockAnim.AnimationState.SetAnimation(5, "small2_colors", false);
			small2Colors.TimeScale = 0;
			small2Colors.TrackTime = 0;

			small3Colors = lockAnim.AnimationState.SetAnimation(6, "small3_colors", false);
			small3Colors.TimeScale = 0;
			small3Colors.TrackTime = 0;
		} else if (currentFrame == 4) {
			barsTrack.TrackTime = 0.153333338f;

			large1Colors = lockAnim.AnimationState.SetAnimation(3, "large1_colors", false);
			large1Colors.TimeScale = 0;
			large1Colors.TrackTime = 0;

			middle1Colors = lockAnim.AnimationState.SetAnimation(4, "middle1_colors", false);
			middle1Colors.TimeScale = 0;
			middle1Colors.TrackTime = 0;

			middle2Colors = lockAnim.AnimationState.SetAnimation(5, "middle2_colors", false);
			middle2Colors.TimeScale = 0;
			middle2Colors.TrackTime = 0;
		} else if (currentFrame == 5) {
			barsTrack.TrackTime = 0.186666670f;

			small1Colors = lockAnim.AnimationState.SetAnimation(3, "small1_colors", false);
			small1Colors.TimeScale = 0;
			small1Colors.TrackTime = 0;

			small2Colors = lockAnim.AnimationState.SetAnimation(4, "small2_colors", false);
			small2Colors.TimeScale = 0;
			small2Colors.TrackTime = 0;

			small3Colors = lockAnim.AnimationState.SetAnimation(5, "small3_colors", false);
			small3Colors.TimeScale = 0;
			small3Colors.TrackTime = 0;

			// Layout 5 has five targets, the most of any layout, so it also occupies tracks 6 and
			// 7.
			middle1Colors = lockAnim.AnimationState.SetAnimation(6, "middle1_colors", false);
			middle1Colors.TimeScale = 0;
			middle1Colors.TrackTime = 0;

			middle2Colors = lockAnim.AnimationState.SetAnimation(7, "middle2_colors", false);
			middle2Colors.TimeScale = 0;
			middle2Colors.TrackTime = 0;
		}

		// Reacts only to track 0, which in this class is set only by the win and miss branches, so
		// the result is reported after the ending animation finishes rather than at the tap.
		lockAnim.AnimationState.Complete += delegate(Spine.TrackEntry _track)
		{
			if (_track.TrackIndex == 0)
			{
				if (needDestroy)
				{
					// Cleared before the calls so that a repeated Complete on track 0 cannot
					// resume the game twice.
					needDestroy = false;
					CardManager.Instance.ResumeAfterLock(win);
					Destroy(this.gameObject);
				}
			}
		};
	}

	void Update ()
	{
		// After either ending no tap is evaluated, even though the object stays alive until the
		// ending animation completes.
		if (!canCheck)
			return;

		if (MyInputManager.Instance.tap2) {

			// Converts the key's looping animation time in seconds to units of 1/30 s to match the
			// window bounds; for example, an AnimationTime of 1.2 s gives 36, which falls inside
			// layout 0's small1 window of 27 to 43.
			float time = keyTrack.AnimationTime * 30;
			// Stays false unless the window of some unhit target contains time. No two windows
			// within a layout overlap, so one tap lights at most one target.
			bool succ = false;
			
			if (currentFrame == 0) {
				// A target that is already hit fails its first condition, so tapping inside its
				// window again counts as a miss.
				if (!small1Hit && time >= 27f && time <= 43f) {
					hitFX1.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					small1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					// Jumps the frozen colour track to time 1 to show the target as hit, while
					// track 10 plays the shared green flash.
					small1Colors.TrackTime = 1f;
				}

				if (!middle1Hit && time >= 53f && time <= 67f) {
					hitFX2.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					middle1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					middle1Colors.TrackTime = 1f;
				}

				if (!large1Hit && time >= 78f && time <= 95f) {
					hitFX3.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					large1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					large1Colors.TrackTime = 1f;
				}

				// Miss: stops checking, plays lock_idle_closed_end on track 0 so destruction
				// follows its completion, resets the global Time.timeScale to 1 and shakes the
				// camera; win stays false.
				if (!succ) {
					AudioManager.instance.PlaySound ("Locked");
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_closed_end", false);
					Time.timeScale = 1f;
					CardManager.Instance.ShakeCamera ();
				}

				// Checked after every tap. Once the layout's last target is lit, the opened
				// animation goes on track 0 and win is reported when it completes.
				if (small1Hit && middle1Hit && large1Hit) {
					AudioManager.instance.PlaySound ("Open");
					win = true;
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_opened", false);
				}
			}

			else if (currentFrame == 1) {
				if (!small1Hit && time >= 02f && time <= 13f) {
					hitFX1.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					small1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					small1Colors.TrackTime = 1f;
				}

				if (!small2Hit && time >= 15f && time <= 27f) {
					hitFX2.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					small2Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					small2Colors.TrackTime = 1f;
				}

				if (!large1Hit && time >= 56f && time <= 74f) {
					hitFX3.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					large1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					large1Colors.TrackTime = 1f;
				}

				if (!succ) {
					AudioManager.instance.PlaySound ("Locked");
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_closed_end", false);
					Time.timeScale = 1f;
					CardManager.Instance.ShakeCamera ();
				}

				if (small1Hit && small2Hit && large1Hit) {
					AudioManager.instance.PlaySound ("Open");
					win = true;
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_opened", false);
				}
			}

			else if (currentFrame == 2) {
				if (!small1Hit && time >= 77f && time <= 89f) {
					hitFX1.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					small1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					small1Colors.TrackTime = 1f;
				}

				if (!middle1Hit && time >= 61f && time <= 74f) {
					hitFX2.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					middle1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					middle1Colors.TrackTime = 1f;
				}

				if (!middle2Hit && time >= 23f && time <= 36f) {
					hitFX3.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					middle2Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					middle2Colors.TrackTime = 1f;
				}

				if (!succ) {
					AudioManager.instance.PlaySound ("Locked");
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_closed_end", false);
					Time.timeScale = 1f;
					CardManager.Instance.ShakeCamera ();
				}

				if (small1Hit && middle1Hit && middle2Hit) {
					AudioManager.instance.PlaySound ("Open");
					win = true;
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_opened", false);
				}
			}

			else if (currentFrame == 3) {
				if (!small1Hit && time >= 69f && time <= 81f) {
					hitFX1.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					small1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					small1Colors.TrackTime = 1f;
				}

				// This window wraps across the restart of the key loop, accepting 94 and above or
				// 6 and below, so taps just before and just after the loop point both count.
				if (!small2Hit && (time >= 94f || time <= 6f)) {
					hitFX2.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					small2Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					small2Colors.TrackTime = 1f;
				}

				if (!small3Hit && time >= 19f && time <= 31f) {
					hitFX3.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					small3Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					small3Colors.TrackTime = 1f;
				}

				if (!large1Hit && time >= 41f && time <= 59f) {
					// Layout 3 has a fourth target, so it uses hitFX4.
					hitFX4.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					large1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					large1Colors.TrackTime = 1f;
				}

				if (!succ) {
					AudioManager.instance.PlaySound ("Locked");
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_closed_end", false);
					Time.timeScale = 1f;
					CardManager.Instance.ShakeCamera ();
				}

				if (large1Hit && small1Hit && small2Hit && small3Hit) {
					AudioManager.instance.PlaySound ("Open");
					win = true;
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_opened", false);
				}
			}

			else if (currentFrame == 4) {
				if (!middle1Hit && time >= 80f && time <= 94f) {
					hitFX1.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					middle1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					middle1Colors.TrackTime = 1f;
				}

				if (!middle2Hit && time >= 62f && time <= 76f) {
					hitFX2.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					middle2Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					middle2Colors.TrackTime = 1f;
				}

				if (!large1Hit && time >= 06f && time <= 24f) {
					hitFX3.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					large1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					large1Colors.TrackTime = 1f;
				}

				if (!succ) {
					AudioManager.instance.PlaySound ("Locked");
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_closed_end", false);
					Time.timeScale = 1f;
					CardManager.Instance.ShakeCamera ();
				}

				if (large1Hit && middle1Hit && middle2Hit) {
					AudioManager.instance.PlaySound ("Open");
					win = true;
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_opened", false);
				}
			}

			else if (currentFrame == 5) {
				// Layout 5 needs five hits and uses hitFX1 to hitFX5 in this order.
				if (!small1Hit && time >= 76f && time <= 87f) {
					hitFX1.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					small1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					small1Colors.TrackTime = 1f;
				}

				if (!small2Hit && time >= 46f && time <= 57f) {
					hitFX2.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					small2Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					small2Colors.TrackTime = 1f;
				}

				if (!small3Hit && time >= 7f && time <= 18f) {
					hitFX3.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					small3Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					small3Colors.TrackTime = 1f;
				}

				if (!middle1Hit && time >= 60f && time <= 74f) {
					hitFX4.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					middle1Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					middle1Colors.TrackTime = 1f;
				}

				if (!middle2Hit && time >= 26f && time <= 39f) {
					hitFX5.SetActive (true);
					lockAnim.AnimationState.SetAnimation (10, "lock_green_hit", false);
					middle2Hit = true;
					succ = true;
					AudioManager.instance.PlaySound ("Key");
					middle2Colors.TrackTime = 1f;
				}

				if (!succ) {
					AudioManager.instance.PlaySound ("Locked");
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_closed_end", false);
					Time.timeScale = 1f;
					CardManager.Instance.ShakeCamera ();
				}

				if (small1Hit && small2Hit && small3Hit && middle1Hit && middle2Hit) {
					AudioManager.instance.PlaySound ("Open");
					win = true;
					canCheck = false;
					needDestroy = true;
					followFX.SetActive (false);
					lockAnim.AnimationState.SetAnimation (0, "lock_idle_opened", false);
				}
			}

		}
	}
}
