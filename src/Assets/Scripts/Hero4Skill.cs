/*
 * Handles a targeted skill that throws axes across the card grid. With full charge, a tap on the
 * Skill-tagged collider sets CardManager.skill1Active and shows a selection effect, and another
 * tap cancels. HitCard, given the chosen cell, empties the charge, throws an axe from the player's
 * cell and starts a 0.3 second timer. Update then runs up to three timed stages in order. Each
 * stage damages the card in its cell. Stage one always bounces the axe to a neighbouring cell in a
 * direction that does not turn back, and stage two bounces again only when hero4CurAxe is 2.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

/// <summary>
/// Charge and Spine visuals follow the same track layout as the other skill buttons: fill on 1,
/// frames on 3, ready effect on 4, hints on 5.
/// </summary>
public class Hero4Skill1 : MonoBehaviour
{
    public float fillCount;
    private bool needFill;

    SkeletonAnimation skillAnim;
    public bool open;

    /// <summary>
    /// Subtracted from a hit card's value, and the result is what ReceiveDamage receives.
    /// </summary>
    public int damage = 1;

    /// <summary>
    /// Direction prefabs: gameMode 1 picks this set, and any other mode picks the _s set below.
    /// </summary>
    public GameObject axeRight, axeLeft, axeUp, axeDown;
    public GameObject axeRight_s, axeLeft_s, axeUp_s, axeDown_s;

    /// <summary>
    /// Stage one state: nextAxe counts down while needNextAxe is set, and targetAxeX and targetAxeY
    /// hold the cell given to HitCard.
    /// </summary>
    float nextAxe;
    bool needNextAxe;
    int targetAxeX;
    int targetAxeY;

    /// <summary>
    /// Allowed directions for the next bounce. A false flag forbids the way back toward the
    /// previous cell. HitCard sets them for stage one, and stage two sets them again for its own
    /// bounce.
    /// </summary>
    bool canRight;
    bool canLeft;
    bool canUp;
    bool canDown;

    /// <summary>
    /// Stage two: the neighbouring cell chosen by stage one and its own countdown.
    /// </summary>
    bool needAxe2;
    int axe2x;
    int axe2y;
    float nextAxe2;

    /// <summary>
    /// Stage three: filled only by stage two when hero4CurAxe is 2.
    /// </summary>
    bool needAxe3;
    int axe3x;
    int axe3y;
    float nextAxe3;

    GameValues values;

    TrackEntry showLVLtrack;
    private bool needHideLVL;
    private float hideCount = 1.5f;

    // Start is called before the first frame update
    void Start()
    {
        float _aspect = Camera.main.aspect;
        // Truncates the aspect ratio to two decimals, as the other buttons do. At or below 0.52
        // the button moves to x -1.63.
        _aspect = (int)(_aspect * 100f);
        _aspect = _aspect / 100f;
        if (_aspect <= 0.52f)
        {
            transform.position = new Vector3(-1.63f, -5.91f, 0);
        }

        values = SceneController.Instance.GetComponent<GameValues>();

        needFill = false;

        skillAnim = GetComponent<SkeletonAnimation>();
        // Each track is held still with TimeScale 0, so TrackTime alone picks the pose shown.
        TrackEntry trackEntry = skillAnim.AnimationState.SetAnimation(0, "skill_idle", false);
        trackEntry.TimeScale = 0;
        trackEntry.TrackTime = 0;
        trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
        trackEntry.TimeScale = 0;
        trackEntry = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
        trackEntry.TimeScale = 0;
        // The frames pose comes from open as set before Start.
        if (open)
            trackEntry.TrackTime = 0.62f;
        else
            trackEntry.TrackTime = 0.65333337f;

        // Once a track 0 entry completes with needFill pending, the handler freezes the fill at
        // the current charge and clears the flag.
        skillAnim.AnimationState.Complete += delegate (TrackEntry _track)
        {
            if (_track.TrackIndex == 0)
            {
                if (needFill)
                {
                    needFill = false;
                    trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                    trackEntry.TimeScale = 0;
                    trackEntry.TrackTime = (fillCount + 0.6f) / 30;
                }
            }
        };
    }

    public void OpenSkill()
    {
        // With skills closed for everyone, the first call only sets skill1open and a full charge,
        // leaving open false.
        if (CardManager.Instance.isSkillsClosed)
        {
            if (!CardManager.Instance.skill1open)
            {
                CardManager.Instance.skill1open = true;
                fillCount = 100f;
            }
            return;
        }
        if (!open)
        {
            open = true;
            TrackEntry trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
            trackEntry.TimeScale = 0;
            trackEntry = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
            trackEntry.TimeScale = 0;
            trackEntry.TrackTime = 0.62f;
            trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
            trackEntry.TimeScale = 0;
            trackEntry.TrackTime = (fillCount + 0.6f) / 30;

            // The first opening of this skill grants a full charge and redraws the fill at 100.
            if (!CardManager.Instance.skill1open)
            {
                CardManager.Instance.skill1open = true;
                fillCount = 100f;
                trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
                trackEntry.TimeScale = 0;
                trackEntry.TrackTime = (fillCount + 0.6f) / 30;
            }
        }
    }

    /// <summary>
    /// Shows the closed frame and sets the fill track to time 0. fillCount is not touched.
    /// </summary>
    public void CloseSkill()
    {
        if (open)
        {
            open = false;
            TrackEntry trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
            trackEntry.TimeScale = 0;
            trackEntry = skillAnim.AnimationState.SetAnimation(3, "skill_frames", false);
            trackEntry.TimeScale = 0;
            trackEntry.TrackTime = 0.65333337f;
        }
    }

    /// <summary>
    /// Each call adds 8, plus 10 × bonusSkill / 100 when pSkill4 is above 0, plus 5 with
    /// bonusSkillExp. For example, with bonusSkill 50 a call adds 18: five calls give 90 and the
    /// sixth clamps 108 to 100.
    /// </summary>
    public void UpdateFill()
    {
        if (!open || fillCount >= 100)
            return;
        // Starts the fill at the old charge at four times speed. AnimationEnd below stops it at
        // the new charge.
        TrackEntry trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
        trackEntry.TimeScale = 4;
        trackEntry.TrackTime = (fillCount + 0.6f) / 30;
        fillCount += 8;
        if (values.pSkill4 > 0)
            fillCount += 10f * (values.bonusSkill / 100f);
        if (CardManager.Instance.bonusSkillExp)
            fillCount += 5f;
        if (fillCount >= 100)
        {
            fillCount = 100;
            skillAnim.AnimationState.SetAnimation(4, "skill_active", false);
        }

        // End point of the fill animation, at the clamped charge.
        trackEntry.AnimationEnd = (fillCount + 0.6f) / 30;
        needFill = true;
    }

    /// <summary>
    /// Spends the whole charge and starts the axe chain. It neither checks fillCount nor clears
    /// skill1Active or the selection effect.
    /// </summary>
    public void HitCard(int targetX, int targetY)
    {
        int gameMode = CardManager.Instance.gameMode;

        fillCount = 0;
        TrackEntry trackEntry = skillAnim.AnimationState.SetAnimation(1, "skill_fill", false);
        trackEntry.TimeScale = 0;
        trackEntry.TrackTime = (fillCount + 0.6f) / 30;

        // The player's cell. A target with larger y gets the right axe and one with larger x the
        // down axe, so x runs down the rows and y along them.
        int px = CardManager.Instance.playerx;
        int py = CardManager.Instance.playery;
        canRight = true;
        canLeft = true;
        canUp = true;
        canDown = true;

        // Only a target in the player's row or column gets a first axe and a blocked direction.
        // Example: player (1,1) and target (1,3) throw right and forbid left. For any other target
        // no first axe appears and all four bounce directions stay open.
        if (px == targetX)
        { 
            if (py < targetY)
            {
                Instantiate(gameMode==1?axeRight:axeRight_s, CardManager.Instance.cardPositions[px, py], Quaternion.identity);
                canLeft = false;
            }
            else if (py > targetY)
            {
                Instantiate(gameMode == 1 ? axeLeft : axeLeft_s, CardManager.Instance.cardPositions[px, py], Quaternion.identity);
                canRight = false;
            }
        }
        else if (py == targetY)
        { 
            if (px < targetX)
            {
                Instantiate(gameMode == 1 ? axeDown : axeDown_s, CardManager.Instance.cardPositions[px, py], Quaternion.identity);
                canUp = false;
            }
            else if (px > targetX)
            {
                Instantiate(gameMode == 1 ? axeUp : axeUp_s, CardManager.Instance.cardPositions[px, py], Quaternion.identity);
                canDown = false;
            }
        }

        // The first axe lands on this cell once Update has counted nextAxe down from 0.3 seconds.
        targetAxeX = targetX;
        targetAxeY = targetY;
        needNextAxe = true;
        nextAxe = 0.3f;
        AudioManager.instance.PlaySound("Throw");

        // A use is counted here, when the target is struck, not when the button is tapped, and
        // only when one of the three missions equals 13.
        if (values.mission1 == 13 || values.mission2 == 13 || values.mission3 == 13)
        {
            values.curSkillUsed++;
            if (values.curSkillUsed > values.maxSkillUsed)
                values.curSkillUsed = values.maxSkillUsed;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A pause stops all three axe countdowns, so a chain in progress resumes where it stopped.
        if (CardManager.Instance.isPaused)
        {
            return;
        }

        if (needHideLVL)
        {
            if (hideCount <= 0)
            {
                needHideLVL = false;
                skillAnim.AnimationState.ClearTrack(5);
            }
            else
            {
                hideCount -= Time.deltaTime;
            }
        }

        if (needNextAxe)
        {
            if (nextAxe <= 0)
            {
                // An empty cell skips only the damage, and the axe still bounces on.
                if (CardManager.Instance.cards[targetAxeX, targetAxeY] != null)
                {
                    AudioManager.instance.PlaySound("Hit");
                    BaseCard target = CardManager.Instance.cards[targetAxeX, targetAxeY].GetComponent<BaseCard>();
                    // ReceiveDamage gets the card's value minus damage, together with the cell
                    // coordinates.
                    target.ReceiveDamage(target.value - damage, targetAxeX, targetAxeY);
                }
                int randomDir;
                int gameMode = CardManager.Instance.gameMode;
                bool started = false;
                // Draws random directions until one passes both its flag and its edge check. Both
                // coordinates are bounded by CardManager.maxi. Example: after a right throw to
                // (0,2), up fails the edge and left the flag, so only down or right can be drawn.
                while (!started)
                {
                    randomDir = Random.Range(0, 4);
                    if (randomDir == 0 && canUp)
                    {
                        if (targetAxeX > 0)
                        {
                            started = true;
                            needNextAxe = false;
                            Instantiate(gameMode == 1 ? axeUp : axeUp_s, CardManager.Instance.cardPositions[targetAxeX, targetAxeY], Quaternion.identity);
                            // Hands over to stage two with the neighbouring cell and a fresh 0.3
                            // second countdown. Because that block runs later in this same Update,
                            // its timer already drops by this frame's delta.
                            needAxe2 = true;
                            nextAxe2 = 0.3f;
                            axe2x = targetAxeX - 1;
                            axe2y = targetAxeY;
                            AudioManager.instance.PlaySound("Throw");
                        }
                    }
                    else if (randomDir == 1 && canDown)
                    {
                        if (targetAxeX < CardManager.Instance.maxi - 1)
                        {
                            started = true;
                            needNextAxe = false;
                            Instantiate(gameMode == 1 ? axeDown : axeDown_s, CardManager.Instance.cardPositions[targetAxeX, targetAxeY], Quaternion.identity);
                            needAxe2 = true;
                            nextAxe2 = 0.3f;
                            axe2x = targetAxeX + 1;
                            axe2y = targetAxeY;
                            AudioManager.instance.PlaySound("Throw");
                        }
                    }
                    else if (randomDir == 2 && canRight)
                    {
                        if (targetAxeY < CardManager.Instance.maxi - 1)
                        {
                            started = true;
                            needNextAxe = false;
                            Instantiate(gameMode == 1 ? axeRight : axeRight_s, CardManager.Instance.cardPositions[targetAxeX, targetAxeY], Quaternion.identity);
                            needAxe2 = true;
                            nextAxe2 = 0.3f;
                            axe2x = targetAxeX;
                            axe2y = targetAxeY + 1;
                            AudioManager.instance.PlaySound("Throw");
                        }
                    }
                    else if (randomDir == 3 && canLeft)
                    {
                        if (targetAxeY > 0)
                        {
                            started = true;
                            needNextAxe = false;
                            Instantiate(gameMode == 1 ? axeLeft : axeLeft_s, CardManager.Instance.cardPositions[targetAxeX, targetAxeY], Quaternion.identity);
                            needAxe2 = true;
                            nextAxe2 = 0.3f;
                            axe2x = targetAxeX;
                            axe2y = targetAxeY - 1;
                            AudioManager.instance.PlaySound("Throw");
                        }
                    }
                }
            }
            else
            {
                // Counts down only on unpaused frames.
                nextAxe -= Time.deltaTime;
            }
        }

        if (needAxe2)
        {
            if (nextAxe2 <= 0)
            {
                // Cleared first, so this stage runs once even though the bounce below may start
                // stage three.
                needAxe2 = false;

                if (CardManager.Instance.cards[axe2x, axe2y] != null)
                {
                    AudioManager.instance.PlaySound("Hit");
                    BaseCard target = CardManager.Instance.cards[axe2x, axe2y].GetComponent<BaseCard>();
                    target.ReceiveDamage(target.value - damage, axe2x, axe2y);
                }

                // A third throw happens only when hero4CurAxe is 2. Otherwise the chain ends here.
                if (values.hero4CurAxe == 2)
                {
                    int randomDir;
                    int gameMode = CardManager.Instance.gameMode;
                    bool started = false;

                    // Blocks the way back to the first target. Example: target (2,3) and second
                    // cell (2,4) share a row with the target to the left, so canLeft becomes
                    // false.
                    int pState = targetAxeX;
                    int pState2 = targetAxeY;
                    canRight = true;
                    canLeft = true;
                    canUp = true;
                    canDown = true;
                    if (pState == axe2x)
                    {
                        if (pState2 < axe2y)
                        {
                            canLeft = false;
                        }
                        else if (pState2 > axe2y)
                        {
                            canRight = false;
                        }
                    }
                    else if (pState2 == axe2y)
                    {
                        if (pState < axe2x)
                        {
                            canUp = false;
                        }
                        else if (pState > axe2x)
                        {
                            canDown = false;
                        }
                    }

                    // Same retry draw as stage one, starting from the second cell and setting up
                    // stage three.
                    while (!started)
                    {
                        randomDir = Random.Range(0, 4);
                        if (randomDir == 0 && canUp)
                        {
                            if (axe2x > 0)
                            {
                                started = true;
                                Instantiate(gameMode == 1 ? axeUp : axeUp_s, CardManager.Instance.cardPositions[axe2x, axe2y], Quaternion.identity);
                                needAxe3 = true;
                                nextAxe3 = 0.3f;
                                axe3x = axe2x - 1;
                                axe3y = axe2y;
                                AudioManager.instance.PlaySound("Throw");
                            }
                        }
                        else if (randomDir == 1 && canDown)
                        {
                            if (axe2x < CardManager.Instance.maxi - 1)
                            {
                                started = true;
                                Instantiate(gameMode == 1 ? axeDown : axeDown_s, CardManager.Instance.cardPositions[axe2x, axe2y], Quaternion.identity);
                                needAxe3 = true;
                                nextAxe3 = 0.3f;
                                axe3x = axe2x + 1;
                                axe3y = axe2y;
                                AudioManager.instance.PlaySound("Throw");
                            }
                        }
                        else if (randomDir == 2 && canRight)
                        {
                            if (axe2y < CardManager.Instance.maxi - 1)
                            {
                                started = true;
                                Instantiate(gameMode == 1 ? axeRight : axeRight_s, CardManager.Instance.cardPositions[axe2x, axe2y], Quaternion.identity);
                                needAxe3 = true;
                                nextAxe3 = 0.3f;
                                axe3x = axe2x;
                                axe3y = axe2y + 1;
                                AudioManager.instance.PlaySound("Throw");
                            }
                        }
                        else if (randomDir == 3 && canLeft)
                        {
                            if (axe2y > 0)
                            {
                                started = true;
                                Instantiate(gameMode == 1 ? axeLeft : axeLeft_s, CardManager.Instance.cardPositions[axe2x, axe2y], Quaternion.identity);
                                needAxe3 = true;
                                nextAxe3 = 0.3f;
                                axe3x = axe2x;
                                axe3y = axe2y - 1;
                                AudioManager.instance.PlaySound("Throw");
                            }
                        }
                    }
                }
            }
            else
            {
                nextAxe2 -= Time.deltaTime;
            }
        }

        // Final stage: it damages its cell and starts no further throw.
        if (needAxe3)
        {
            if (nextAxe3 <= 0)
            {
                needAxe3 = false;

                if (CardManager.Instance.cards[axe3x, axe3y] != null)
                {
                    AudioManager.instance.PlaySound("Hit");
                    BaseCard target = CardManager.Instance.cards[axe3x, axe3y].GetComponent<BaseCard>();
                    target.ReceiveDamage(target.value - damage, axe3x, axe3y);
                }
            }
            else
            {
                nextAxe3 -= Time.deltaTime;
            }
        }

        // Needs a tap this frame and both canMove and canPlay. The ray test below looks for the
        // collider tagged Skill.
        if (MyInputManager.Instance.tap && CardManager.Instance.canMove && CardManager.Instance.canPlay)
        {
            Vector3 wp2 = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
            Vector2 touchPos2 = new Vector2(wp2.x, wp2.y);
            RaycastHit2D hit2 = Physics2D.Raycast(touchPos2, Camera.main.transform.forward);
            if (hit2.collider != null && hit2.transform.tag == "Skill")
            {
                if (!open)
                {
                    // A closed button shows the lock pose at time 0 for 1.5 seconds, and the
                    // return skips the use check.
                    showLVLtrack = skillAnim.AnimationState.SetAnimation(5, "skill_lock", false);
                    showLVLtrack.TimeScale = 0;
                    showLVLtrack.TrackTime = 0;
                    needHideLVL = true;
                    hideCount = 1.5f;
                    return;
                }

                // While CardManager.skill2Active is set, taps on this button are ignored entirely.
                if(!CardManager.Instance.skill2Active)
                {
                    if (!CardManager.Instance.skill1Active)
                    {
                        // Full charge enters targeting: skill1Active is set, which the other skill
                        // buttons check before use, and the selection effect appears. The charge
                        // stays until HitCard spends it.
                        if (fillCount >= 100)
                        {
                            AudioManager.instance.PlaySound("Click");
                            CardManager.Instance.skill1Active = true;
                            CardManager.Instance.CreateSelectFX();
                        }
                        else
                        {
                            skillAnim.AnimationState.SetAnimation(5, "skill_red", false);
                        }
                    }
                    else if (CardManager.Instance.skill1Active)
                    {
                        CardManager.Instance.skill1Active = false;
                        CardManager.Instance.DestroySelectFX();
                    }
                }
            }
        }
    }
}
