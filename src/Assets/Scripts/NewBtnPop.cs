/*
 * Holds info_idle paused at one pose on track 0 while info_anim loops on track 1.
 */
using Spine;
using UnityEngine;
using Spine.Unity;

public class NewBtnPop : MonoBehaviour
{
    SkeletonAnimation skanim;

    void Start()
    {
        skanim = GetComponent<SkeletonAnimation>();
        TrackEntry _track = skanim.AnimationState.SetAnimation(0, "info_idle", false);
        _track.TimeScale = 0;
        _track.TrackTime = 0.086666666f;

        _track = skanim.AnimationState.SetAnimation(1, "info_anim", true);
        // Integer Range yields 0–109, so the loop starts 0 to about 3.63 seconds in.
        _track.TrackTime = UnityEngine.Random.Range(0, 110) / 30f;
    }
}
