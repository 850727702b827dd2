using UnityEngine;
using Spine;
using Spine.Unity;

/// <summary>
/// Achievements popup. Each achievement is drawn as a frozen Spine frame, and a tap on the collider
/// named "close" dismisses it.
/// </summary>
public class AchievementsMenu : MonoBehaviour {

    public GameObject back1;
    private bool canClose = true;

    private SkeletonAnimation skanim;
    private GameValues values;

    // Use this for initialization
    void Start () {
        values = SceneController.Instance.GetComponent<GameValues>();
        // Init Anim: track N shows achievement AN earned ("AN_on") or not yet ("AN_off")
        skanim = GetComponent<SkeletonAnimation>();
        bool[] earned = { values.A1, values.A2, values.A3, values.A4, values.A5, values.A6, values.A7, values.A8,
            values.A9, values.A10, values.A11, values.A12, values.A13, values.A14, values.A15 };
        for (int i = 0; i < earned.Length; i++)
        {
            TrackEntry track = skanim.AnimationState.SetAnimation(i + 1, "A" + (i + 1) + (earned[i] ? "_on" : "_off"), false);
            // TimeScale 0 holds each track on its first frame, so the animation works as a static
            // on/off picture.
            track.TimeScale = 0;
        }
    }

    // Update is called once per frame
    void Update () {
        if (MyInputManager.Instance.tap2)
        {
            Vector3 wp = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
            Vector2 touchPos = new Vector2(wp.x, wp.y);

            RaycastHit2D hit = Physics2D.Raycast(touchPos, Camera.main.transform.forward);
            if (hit.collider != null)
            {
                if (hit.transform.name == "close" && canClose)
                {
                    AudioManager.instance.PlaySound("Click");
                    // Destroy takes effect only at the end of the frame, so this flag stops a
                    // second tap from closing twice before the object is gone.
                    canClose = false;
                    back1.SetActive(false);
                    Destroy(gameObject);
                    SelectManager.Instance.CloseAchievements();
                }
            }
        }
    }
}
