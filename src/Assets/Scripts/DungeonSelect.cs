/*
 * Runs a tappable selector that switches between two states and starts a scene change for the
 * chosen one. ChangeState plays a switch animation on track 1, flips curState between 1 and 2, and
 * blocks further swipes. The Complete handler set up in Start lifts that block once track 1
 * finishes. Update raycasts each tap and calls Click on the DungeonSelect it hits. Click plays a
 * click animation, saves GameValues, then passes curState to SceneController.ChangeScene.
 */
using Spine;
using UnityEngine;
using Spine.Unity;

public class DungeonSelect : MonoBehaviour
{
    SkeletonAnimation skAnim;
    GameValues values;

    /// <summary>
    /// ChangeState only ever produces 1 or 2, and Click passes the value on as the scene argument.
    /// </summary>
    public int curState = 1;

    bool canClick = true;
    bool canSwipe = true;
    // Start is called before the first frame update
    void Start()
    {
        values = SceneController.Instance.GetComponent<GameValues>();
        skAnim = GetComponent<SkeletonAnimation>();

        // Completions on other tracks, such as the track 2 click, are ignored, so only a finished
        // switch animation reopens swiping.
        skAnim.AnimationState.Complete += delegate (TrackEntry trackEntry)
        {
            if (trackEntry.TrackIndex == 1)
            {
                if (canSwipe == false)
                    canSwipe = true;
            }
        };
    }

    /// <summary>
    /// A curState other than 1 or 2 plays no animation, but the toggle below still resets it to 1
    /// and locks swiping.
    /// </summary>
    public void ChangeState(bool _right)
    {
        if (canSwipe == true)
        {
            if (_right == true)
            {
                if (curState == 1)
                {
                    skAnim.AnimationState.SetAnimation(1, "3x3_switch_left", false);
                }
                else if (curState == 2)
                {
                    skAnim.AnimationState.SetAnimation(1, "3x3_switch2_left", false);
                }
            }
            else
            {
                if (curState == 1)
                {
                    skAnim.AnimationState.SetAnimation(1, "3x3_switch_right", false);
                }
                else if (curState == 2)
                {
                    skAnim.AnimationState.SetAnimation(1, "3x3_switch2_right", false);
                }
            }
            curState = curState == 1 ? 2 : 1;
            // Stays false until the non-looping track 1 animation completes, so repeated swipes
            // during the transition are dropped.
            canSwipe = false;
        }
    }

    public void Click()
    {
        if (canClick == true)
        {
            skAnim.AnimationState.SetAnimation(2, "3x3_click", false);
            // Nothing in this class sets canClick back to true, so only the first click saves and
            // changes scene.
            canClick = false;
            // Saving runs before the scene change is requested.
            values.SaveData();
            SceneController.Instance.ChangeScene(curState);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Every DungeonSelect instance runs this check, and each one calls Click on whatever
        // DungeonSelect the ray hits.
        if (MyInputManager.Instance.tap)
        {
            Vector3 _temp = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
            Vector2 _temp2 = new Vector2(_temp.x, _temp.y);

            RaycastHit2D _ray = Physics2D.Raycast(_temp2, Camera.main.transform.forward);

            if (_ray.collider != null)
            {
                DungeonSelect _item = _ray.transform.GetComponent<DungeonSelect>();

                if (_item == null)
                    return;

                AudioManager.instance.PlaySound("Click");
                _item.Click();
            }
        }
    }
}
