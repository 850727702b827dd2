/*
 * Poses a hero skeleton by freezing tracks 3, 4 and 5 on idle animations, where each track's time
 * chooses which look of one equipment slot is shown. Each slot uses a value from GameValues. Start
 * picks the hero from the GameObject's name, and UpdateItems picks it from a number, with 5
 * standing for the object named Valkyrie. Start also hooks a sound to the "sword" Spine event. It
 * hooks a one-time switch of track 0 to the looping "menuidle" animation.
 */
using Spine;
using UnityEngine;
using Spine.Unity;
using Event = Spine.Event;

public class Hero1Select : MonoBehaviour {
	SkeletonAnimation skAnim;
	GameValues values;

	/// <summary>
	/// Cleared on the first track 0 completion; if it is already false when that happens, track 0
	/// is never switched to menuidle.
	/// </summary>
	public bool startIdle = true;
	// Use this for initialization
	void Start () {
		skAnim = GetComponent<SkeletonAnimation > ();
		// Cached so UpdateItems can read the current equipment choices later.
		values = SceneController.Instance.GetComponent<GameValues> ();

		// A name that matches none of the five branches leaves tracks 3–5 unset, though both
		// handlers below are still attached.
		if (transform.name == "Hero1") {
			// TimeScale 0 stops the track from advancing, so TrackTime alone decides the pose
			// shown. A slot value of 1 selects time 0 and 2 selects 0.053333335f. Any other value
			// keeps the time SetAnimation started at.
			TrackEntry _track = skAnim.AnimationState.SetAnimation (3, "idle_sword", false);
			_track.TimeScale = 0.0f;

			if (values.hero1CurSword == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero1CurSword == 2) {
				_track.TrackTime = 0.053333335f;
			}

			// Each slot has its own track, so the three frozen poses are applied together.
			_track = skAnim.AnimationState.SetAnimation (4, "idle_body", false);
			_track.TimeScale = 0.0f;

			if (values.hero1CurBody == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero1CurBody == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (5, "idle_helm", false);
			_track.TimeScale = 0.0f;

			if (values.hero1CurHelm == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero1CurHelm == 2) {
				_track.TrackTime = 0.053333335f;
			}
		}
		else if (transform.name == "Hero2") {
			// Same freeze-and-seek pattern, using the hero2 claws, belt and cape values.
			TrackEntry _track = skAnim.AnimationState.SetAnimation (3, "idle_claws", false);
			_track.TimeScale = 0.0f;

			if (values.hero2CurClaws == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero2CurClaws == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (4, "idle_belt", false);
			_track.TimeScale = 0.0f;

			if (values.hero2CurBelt == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero2CurBelt == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (5, "idle_cape", false);
			_track.TimeScale = 0.0f;

			if (values.hero2CurCape == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero2CurCape == 2) {
				_track.TrackTime = 0.053333335f;
			}
		}
		else if (transform.name == "Hero3") {
			// Same pattern again, using the hero3 weapon, body and head values.
			TrackEntry _track = skAnim.AnimationState.SetAnimation (3, "idle_weapon", false);
			_track.TimeScale = 0.0f;

			if (values.hero3CurWeapon == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero3CurWeapon == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (4, "idle_body", false);
			_track.TimeScale = 0.0f;

			if (values.hero3CurBody == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero3CurBody == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (5, "idle_head", false);
			_track.TimeScale = 0.0f;

			if (values.hero3CurHead == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero3CurHead == 2) {
				_track.TrackTime = 0.053333335f;
			}
		} else if (transform.name == "Hero4") {
			// Same pattern, using the hero4 axe, body and bracer values.
			TrackEntry _track = skAnim.AnimationState.SetAnimation (3, "idle_axe", false);
			_track.TimeScale = 0.0f;

			if (values.hero4CurAxe == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero4CurAxe == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (4, "idle_body", false);
			_track.TimeScale = 0.0f;

			if (values.hero4CurBody == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero4CurBody == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (5, "idle_bracer", false);
			_track.TimeScale = 0.0f;

			if (values.hero4CurBracer == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero4CurBracer == 2) {
				_track.TrackTime = 0.053333335f;
			}
		} else if (transform.name == "Valkyrie") {
			// The Valkyrie object reads the hero5 fields, matching _hero == 5 in UpdateItems.
			TrackEntry _track = skAnim.AnimationState.SetAnimation (3, "idle_spear", false);
			_track.TimeScale = 0.0f;

			if (values.hero5CurSpear == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero5CurSpear == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (4, "idle_body", false);
			_track.TimeScale = 0.0f;

			if (values.hero5CurBody == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero5CurBody == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (5, "idle_helm", false);
			_track.TimeScale = 0.0f;

			if (values.hero5CurHelm == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero5CurHelm == 2) {
				_track.TrackTime = 0.053333335f;
			}
		}

		// Subscribed once per instance in Start, so events on any track reach HandleEvent.
		skAnim.AnimationState.Event += HandleEvent;
        // Looping animations raise Complete at the end of every loop. Without startIdle being
        // cleared, each menuidle loop would call SetAnimation again and restart it. With the flag,
        // only the first track 0 completion switches the animation.
        skAnim.AnimationState.Complete += delegate (TrackEntry trackEntry) {
            if (trackEntry.TrackIndex == 0)
            {
                if (startIdle == true)
                {
                    startIdle = false;
                    skAnim.AnimationState.SetAnimation(0, "menuidle", true);
                }
            }
        };
    }

    /// <summary>
    /// Only the event named "sword" plays a sound; every other event name is ignored.
    /// </summary>
    private void HandleEvent(Spine.TrackEntry _track, Event _event)
    {
        if (_event.Data.Name == "sword")
        {
            AudioManager.instance.PlaySound("Sword");
        }
    }

    /// <summary>
    /// Repeats Start's posing, keyed by hero number instead of object name, so equipment changes
    /// made in GameValues can be shown again. A _hero outside 1–5 changes nothing. Each
    /// SetAnimation call replaces whatever was on tracks 3–5.
    /// </summary>
    public void UpdateItems(int _hero)
    {
		if (_hero == 1) {
			// For hero 1, as in Start, a slot value of 1 gives time 0 and 2 gives the later fixed
			// time.
			TrackEntry _track = skAnim.AnimationState.SetAnimation (3, "idle_sword", false);
			_track.TimeScale = 0.0f;

			if (values.hero1CurSword == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero1CurSword == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (4, "idle_body", false);
			_track.TimeScale = 0.0f;

			if (values.hero1CurBody == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero1CurBody == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (5, "idle_helm", false);
			_track.TimeScale = 0.0f;

			if (values.hero1CurHelm == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero1CurHelm == 2) {
				_track.TrackTime = 0.053333335f;
			}
		}
		else if (_hero == 2) {
			// Hero 2 reuses tracks 3–5 for claws, belt and cape.
			TrackEntry _track = skAnim.AnimationState.SetAnimation (3, "idle_claws", false);
			_track.TimeScale = 0.0f;

			if (values.hero2CurClaws == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero2CurClaws == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (4, "idle_belt", false);
			_track.TimeScale = 0.0f;

			if (values.hero2CurBelt == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero2CurBelt == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (5, "idle_cape", false);
			_track.TimeScale = 0.0f;

			if (values.hero2CurCape == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero2CurCape == 2) {
				_track.TrackTime = 0.053333335f;
			}
		}
		else if (_hero == 3) {
			// Hero 3 puts the same idle_body name on track 4 as heroes 1, 4 and 5, but takes its
			// pose from hero3CurBody.
			TrackEntry _track = skAnim.AnimationState.SetAnimation (3, "idle_weapon", false);
			_track.TimeScale = 0.0f;

			if (values.hero3CurWeapon == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero3CurWeapon == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (4, "idle_body", false);
			_track.TimeScale = 0.0f;

			if (values.hero3CurBody == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero3CurBody == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (5, "idle_head", false);
			_track.TimeScale = 0.0f;

			if (values.hero3CurHead == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero3CurHead == 2) {
				_track.TrackTime = 0.053333335f;
			}
		} else if (_hero == 4) {
			// Hero 4 takes axe, body and bracer from the hero4 fields.
			TrackEntry _track = skAnim.AnimationState.SetAnimation (3, "idle_axe", false);
			_track.TimeScale = 0.0f;

			if (values.hero4CurAxe == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero4CurAxe == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (4, "idle_body", false);
			_track.TimeScale = 0.0f;

			if (values.hero4CurBody == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero4CurBody == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (5, "idle_bracer", false);
			_track.TimeScale = 0.0f;

			if (values.hero4CurBracer == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero4CurBracer == 2) {
				_track.TrackTime = 0.053333335f;
			}
		} else if (_hero == 5) {
			// Hero 5 corresponds to the Valkyrie branch in Start.
			TrackEntry _track = skAnim.AnimationState.SetAnimation (3, "idle_spear", false);
			_track.TimeScale = 0.0f;

			if (values.hero5CurSpear == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero5CurSpear == 2) {
				_track.TrackTime = 0.053333335f;
			}

			_track = skAnim.AnimationState.SetAnimation (4, "idle_body", false);
			_track.TimeScale = 0.0f;

			if (values.hero5CurBody == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero5CurBody == 2) {
				_track.TrackTime = 0.053333335f;
			}

			// Track 5 is the last one set, so it is applied over tracks 3 and 4.
			_track = skAnim.AnimationState.SetAnimation (5, "idle_helm", false);
			_track.TimeScale = 0.0f;

			if (values.hero5CurHelm == 1) {
				_track.TrackTime = 0f;
			}
			else if (values.hero5CurHelm == 2) {
				_track.TrackTime = 0.053333335f;
			}
		}
    }
}
