/*
 * Spell effects, swipe handling, hero abilities and per-run setup for the card grid, all working
 * on shared CardManager state such as playerx, playery, gameMode, maxi and cardPositions.
 * Lightning and fireballs use one neighbour rule: if the cell shares x with the source, only the y
 * move away from the source is allowed plus both x moves; otherwise only the x move away from the
 * source plus both y moves, all within maxi. Lightning picks one allowed neighbour at random and
 * spawns it at once. Fireballs take every allowed neighbour and queue them in fballsInfo with a
 * countdown. Each swipe calls MoveCard once with the swipe step, then a chain of MoveCard2 calls
 * whose last call passes true. initStats sets the grid size, hero skills, counters, lists and
 * artefact effects the other methods read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CardManager : MonoBehaviour
{
    /// <summary>
    /// Picks one random allowed neighbour of (_curx, _cury) and spawns a single lightning there.
    /// The flags map to AddLightning directions: left is 1 (x-1), right is 2 (x+1), up is 3 (y-1)
    /// and down is 4 (y+1). Both axes are bounded by Instance.maxi, which initStats sets equal to
    /// maxj.
    /// </summary>
    public void CreateLightning(int _curx, int _cury, int _ballx, int _bally, int _value)
    {
        bool left = false;
        bool right = false;
        bool up = false;
        bool down = false;
        bool needAdd = false;

        // Same x as the source: along y only the move away from it is allowed, and none if the
        // cells coincide; both x moves are allowed within bounds. Example on 3x3: cur (1,1) with
        // ball (1,2) sets up, left and right, never down toward the ball.
        if (_curx == _ballx)
        {
            if (_cury > 0 && _cury < _bally)
            {
                up = true;
            }
            else if (_cury < Instance.maxi - 1 && _cury > _bally)
            {
                down = true;
            }
            if (_curx > 0)
            {
                left = true;
            }
            if (_curx < Instance.maxi - 1)
            {
                right = true;
            }
        }
        else
        {
            // Different x: along x only the move away from the source is allowed; along y both
            // moves are allowed within bounds.
            if (_curx > 0 && _curx < _ballx)
            {
                left = true;
            }
            else if (_curx < Instance.maxi - 1 && _curx > _ballx)
            {
                right = true;
            }
            if (_cury > 0)
            {
                up = true;
            }
            if (_cury < Instance.maxi - 1)
            {
                down = true;
            }
        }

        // Without this guard the loop below would never end if no flag were set.
        if (left || right || up || down)
        {
            // Rejection sampling: rolls for disallowed directions are simply redrawn, so each
            // allowed direction is equally likely and exactly one lightning is added per call.
            while (!needAdd)
            {
                // The integer overload of Random.Range excludes its maximum, so this yields 1 to
                // 4.
                int rnd = Random.Range(1, 5);
                switch (rnd)
                {
                    case 1:
                        if (left)
                        {
                            needAdd = true;
                        }
                        break;
                    case 2:
                        if (right)
                        {
                            needAdd = true;
                        }
                        break;
                    case 3:
                        if (up)
                        {
                            needAdd = true;
                        }
                        break;
                    case 4:
                        if (down)
                        {
                            needAdd = true;
                        }
                        break;
                }
                if (needAdd)
                {
                    AddLightning(rnd, cardPositions[_curx, _cury], _curx, _cury, _value);
                }
            }
        }
    }

    /// <summary>
    /// Spawns one lightning prefab and points its Subemit at the neighbour one step in _direction.
    /// Callers pass 1 to 4.
    /// </summary>
    private void AddLightning(int _direction, Vector3 _positon, int _targetX, int _targetY, int _value)
    {
        // lightsLeft is set to 2 only when no lightning sequence is running yet, so further
        // branches added during the same sequence do not reset it.
        if (!isOnLight)
        {
            isOnLight = true;
            lightsLeft = 2;
        }
        GameObject light = null;
        switch (_direction)
        {
            case 1:
                light = Instantiate(lightningUp);
                break;
            case 2:
                light = Instantiate(lightningDown);
                break;
            case 3:
                light = Instantiate(lightningLeft);
                break;
            case 4:
                light = Instantiate(lightningRight);
                break;
        }

        AudioManager.instance.PlaySound("Electric");
        // Adds the cell position to the prefab's own instantiated position, keeping any offset
        // stored in the prefab; AddFireball instead assigns the position outright.
        light.transform.position += _positon;
        Subemit subemit = light.GetComponent<Subemit>();
        subemit.value = _value;

        // Target is the adjacent cell: 1 is x-1, 2 is x+1, 3 is y-1, 4 is y+1. Example: direction
        // 3 from (2,1) targets (2,0).
        switch (_direction)
        {
            case 1:
                subemit.targetX = _targetX - 1;
                subemit.targetY = _targetY;
                break;
            case 2:
                subemit.targetX = _targetX + 1;
                subemit.targetY = _targetY;
                break;
            case 3:
                subemit.targetX = _targetX;
                subemit.targetY = _targetY - 1;
                break;
            case 4:
                subemit.targetX = _targetX;
                subemit.targetY = _targetY + 1;
                break;
        }
        // prev holds the source cell alongside the target.
        subemit.prevX = _targetX;
        subemit.prevY = _targetY;
    }

    /// <summary>
    /// Same neighbour rule as CreateLightning, but a fireball is queued for every allowed direction
    /// instead of one random pick. That gives at most three: one away from the source on the shared
    /// axis and up to two on the other. Example on 3x3: cur (0,1) and ball (2,1) differ in x; x-1
    /// is out of bounds and x+1 points toward the ball, so only directions 3 and 4 are queued.
    /// </summary>
    private void CreateFireBalls(int _curx, int _cury, int _ballx, int _bally, int _value)
    {
        if (_curx == _ballx)
        {
            if (_cury > 0 && _cury < _bally)
            {
                AddFballsToList(3, cardPositions[_curx, _cury], _curx, _cury, _value);
            }
            else if (_cury < Instance.maxi - 1 && _cury > _bally)
            {
                AddFballsToList(4, cardPositions[_curx, _cury], _curx, _cury, _value);
            }
            if (_curx > 0)
            {
                AddFballsToList(1, cardPositions[_curx, _cury], _curx, _cury, _value);
            }
            if (_curx < Instance.maxi - 1)
            {
                AddFballsToList(2, cardPositions[_curx, _cury], _curx, _cury, _value);
            }
        }
        else
        {
            if (_curx > 0 && _curx < _ballx)
            {
                AddFballsToList(1, cardPositions[_curx, _cury], _curx, _cury, _value);
            }
            else if (_curx < Instance.maxi - 1 && _curx > _ballx)
            {
                AddFballsToList(2, cardPositions[_curx, _cury], _curx, _cury, _value);
            }
            if (_cury > 0)
            {
                AddFballsToList(3, cardPositions[_curx, _cury], _curx, _cury, _value);
            }
            if (_cury < Instance.maxi - 1)
            {
                AddFballsToList(4, cardPositions[_curx, _cury], _curx, _cury, _value);
            }
        }
    }

    /// <summary>
    /// Queues one fireball instead of spawning it; the five stored values match AddFireball's
    /// parameters in order.
    /// </summary>
    private void AddFballsToList(int _direction, Vector3 _position, int _targetX, int _targetY, int _value)
    {
        // isOnFire is set and fballsLeft grows by one for every queued fireball.
        isOnFire = true;
        fballsLeft++;
        fballsInfo.Add(new FireballInfo(_direction, _position, _targetX, _targetY, _value));
        // Only the first addition while needInitFireballs is false zeroes fballsCountdown, so
        // adding more to a pending batch does not restart its timer.
        if (!needInitFireballs)
        {
            needInitFireballs = true;
            fballsCountdown = 0.0f;
        }
    }

    /// <summary>
    /// Spawns one fireball and gives its PSFollowPath the direction, value and adjacent target
    /// cell, using the same 1 to 4 mapping as AddLightning.
    /// </summary>
    private void AddFireball(int _direction, Vector3 _positon, int _targetX, int _targetY, int _value)
    {
        GameObject ball = Instantiate(fireBall);
        // Assigned, not added, so any position stored in the prefab is replaced.
        ball.transform.position = _positon;
        PSFollowPath followPath = ball.GetComponent<PSFollowPath>();

        followPath.direction = _direction;
        followPath.value = _value;
        switch (_direction)
        {
            case 1:
                followPath.targetX = _targetX - 1;
                followPath.targetY = _targetY;
                break;
            case 2:
                followPath.targetX = _targetX + 1;
                followPath.targetY = _targetY;
                break;
            case 3:
                followPath.targetX = _targetX;
                followPath.targetY = _targetY - 1;
                break;
            case 4:
                followPath.targetX = _targetX;
                followPath.targetY = _targetY + 1;
                break;
        }

    }

    /// <summary>
    /// The sorting layer comes from row x: 0 is top, 1 mid, 2 bot, and any larger x (row 3 on the
    /// 4x4 grid) is bot2. Within a layer sortingOrder equals y, so a card draws over cards with
    /// lower y in the same row.
    /// </summary>
    private void SetLayerAndOrder(MeshRenderer _render, int _curx, int _cury)
    {
        if (_curx == 0)
        {
            _render.sortingLayerName = "topLayer";
        }
        else if (_curx == 1)
        {
            _render.sortingLayerName = "midLayer";
        }
        else if (_curx == 2)
        {
            _render.sortingLayerName = "botLayer";
        }
        else
        {
            _render.sortingLayerName = "bot2Layer";
        }
        _render.sortingOrder = _cury;
    }

    /// <summary>
    /// Does nothing when playerx is 0. Otherwise MoveCard(-1, 0) runs first, then a chain of
    /// MoveCard2 calls. Their first two arguments start at (1, 0), the negation of that step, and
    /// advance by the last two arguments on each call; only the final call passes true. While rows
    /// lie below the player the chain steps down the column by (1, 0); on the bottom row it steps
    /// along y instead.
    /// </summary>
    private void SwipeUp()
    {
        if (playerx == 1)
        {
            MoveCard(-1, 0);
            if (gameMode == 1)
            {
                MoveCard2(1, 0, 1, 0, true);
            }
            else if (gameMode == 2)
            {
                MoveCard2(1, 0, 1, 0, false);
                MoveCard2(2, 0, 1, 0, true);
            }
        }
        else if (playerx == 2)
        {
            MoveCard(-1, 0);
            if (gameMode == 2)
            {
                // On 4x4, row 2 still has row 3 below, so one call down the column is enough. The
                // playery branches after it serve only the 3x3 bottom row.
                MoveCard2(1, 0, 1, 0, true);
                return;
            }
            else if (playery == 0)
            {
                // Example, 3x3 with the player at (2,0): the first pair goes (1,0) then (1,1),
                // stepping by (0,1).
                MoveCard2(1, 0, 0, 1, false);
                MoveCard2(1, 1, 0, 1, true);
            }
            else if (playery == 1)
            {
                MoveCard2(1, 0, 0, 1, true);
            }
            else if (playery == 2)
            {
                MoveCard2(1, 0, 0, -1, false);
                MoveCard2(1, -1, 0, -1, true);
            }
        }
        else if (playerx == 3)
        {
            // Row 3 exists only on the 4x4 grid (gameMode 2), so on 3x3 this branch does nothing.
            // Chain lengths for playery 0 to 3 are three, two, one and three.
            if (gameMode == 2)
            {
                MoveCard(-1, 0);
                if (playery == 0)
                {
                    MoveCard2(1, 0, 0, 1, false);
                    MoveCard2(1, 1, 0, 1, false);
                    MoveCard2(1, 2, 0, 1, true);
                }
                else if (playery == 1)
                {
                    MoveCard2(1, 0, 0, 1, false);
                    MoveCard2(1, 1, 0, 1, true);
                }
                else if (playery == 2)
                {
                    MoveCard2(1, 0, 0, 1, true);
                }
                else if (playery == 3)
                {
                    MoveCard2(1, 0, 0, -1, false);
                    MoveCard2(1, -1, 0, -1, false);
                    MoveCard2(1, -2, 0, -1, true);
                }
            }
        }
    }
    /// <summary>
    /// Mirrors SwipeUp. Nothing happens when the player is on the bottom row (x 2 on 3x3, x 3 on
    /// 4x4). Otherwise MoveCard(1, 0) runs first, then MoveCard2 calls starting at (-1, 0). The
    /// chain walks up the column while rows lie above the player, and along row 0 when the player
    /// is in it.
    /// </summary>
    private void SwipeDown()
    {
        if (playerx == 0)
        {
            MoveCard(1, 0);
            if (playery == 0)
            {
                MoveCard2(-1, 0, 0, 1, false);
                if (gameMode == 1)
                {
                    MoveCard2(-1, 1, 0, 1, true);
                }
                else if (gameMode == 2)
                {
                    MoveCard2(-1, 1, 0, 1, false);
                    MoveCard2(-1, 2, 0, 1, true);
                }
            }
            else if (playery == 1)
            {
                MoveCard2(-1, 0, 0, -1, true);
            }
            else if (playery == 2)
            {
                MoveCard2(-1, 0, 0, -1, false);
                MoveCard2(-1, -1, 0, -1, true);
            }
            else if (playery == 3)
            {
                // Column 3 exists only on 4x4, so on 3x3 this case adds no chain after MoveCard.
                if (gameMode == 2)
                {
                    MoveCard2(-1, 0, 0, -1, false);
                    MoveCard2(-1, -1, 0, -1, false);
                    MoveCard2(-1, -2, 0, -1, true);
                }
            }
        }
        else if (playerx == 1)
        {
            MoveCard(1, 0);
            MoveCard2(-1, 0, -1, 0, true);
        }
        else if (playerx == 2)
        {
            // Row 2 is the bottom row on 3x3, so only gameMode 2 moves here; the chain has two
            // calls, one per row above.
            if (gameMode == 2)
            {
                MoveCard(1, 0);
                MoveCard2(-1, 0, -1, 0, false);
                MoveCard2(-2, 0, -1, 0, true);
            }
        }
    }
    /// <summary>
    /// Same scheme on the y axis. Nothing happens when the player is in the last column. Otherwise
    /// MoveCard(0, 1) runs first, then MoveCard2 calls starting at (0, -1). The chain walks toward
    /// lower y while columns lie there, and along column 0 in x when the player is in it.
    /// </summary>
    private void SwipeRight()
    {
        if (playery == 0)
        {
            MoveCard(0, 1);
            if (playerx == 0)
            {
                MoveCard2(0, -1, 1, 0, false);
                if (gameMode == 1)
                {
                    MoveCard2(1, -1, 1, 0, true);
                }
                else if (gameMode == 2)
                {
                    MoveCard2(1, -1, 1, 0, false);
                    MoveCard2(2, -1, 1, 0, true);
                }
            }
            else if (playerx == 1)
            {
                if (gameMode == 1)
                {
                    MoveCard2(0, -1, 1, 0, true);
                }
                else if (gameMode == 2)
                {
                    MoveCard2(0, -1, 1, 0, false);
                    MoveCard2(1, -1, 1, 0, true);
                }
            }
            else if (playerx == 2)
            {
                // On 4x4 a single call steps in +x. On 3x3 row 2 is the bottom row, so the chain
                // steps in -x instead: (0,-1) then (-1,-1).
                if (gameMode == 2)
                {
                    MoveCard2(0, -1, 1, 0, true);
                    return;
                }
                MoveCard2(0, -1, -1, 0, false);
                MoveCard2(-1, -1, -1, 0, true);
            }
            else if (playerx == 3)
            {
                if (gameMode == 2)
                {
                    MoveCard2(0, -1, -1, 0, false);
                    MoveCard2(-1, -1, -1, 0, false);
                    MoveCard2(-2, -1, -1, 0, true);
                }
            }
        }
        else if (playery == 1)
        {
            MoveCard(0, 1);
            MoveCard2(0, -1, 0, -1, true);
        }
        else if (playery == 2)
        {
            if (gameMode == 2)
            {
                MoveCard(0, 1);
                MoveCard2(0, -1, 0, -1, false);
                MoveCard2(0, -2, 0, -1, true);
            }
        }
    }
    /// <summary>
    /// Nothing happens when playery is 0. Otherwise MoveCard(0, -1) runs first, then MoveCard2
    /// calls starting at (0, 1). The chain walks toward higher y while columns lie there, and along
    /// the last column in x when the player is in it.
    /// </summary>
    private void SwipeLeft()
    {
        if (playery == 1)
        {
            MoveCard(0, -1);
            if (gameMode == 1)
            {
                MoveCard2(0, 1, 0, 1, true);
            }
            else if (gameMode == 2)
            {
                MoveCard2(0, 1, 0, 1, false);
                MoveCard2(0, 2, 0, 1, true);
            }
        }
        else if (playery == 2)
        {
            MoveCard(0, -1);
            if (gameMode == 2)
            {
                MoveCard2(0, 1, 0, 1, true);
                return;
            }
            else if (playerx == 0)
            {
                MoveCard2(0, 1, 1, 0, false);
                MoveCard2(1, 1, 1, 0, true);
            }
            else if (playerx == 1)
            {
                MoveCard2(0, 1, 1, 0, true);
            }
            else if (playerx == 2)
            {
                MoveCard2(0, 1, -1, 0, false);
                MoveCard2(-1, 1, -1, 0, true);
            }
        }
        else if (playery == 3)
        {
            // Column 3 exists only on 4x4. Chain lengths for playerx 0 to 3 are three, one, two
            // and three.
            if (gameMode == 2)
            {
                MoveCard(0, -1);
                if (playerx == 0)
                {
                    MoveCard2(0, 1, 1, 0, false);
                    MoveCard2(1, 1, 1, 0, false);
                    MoveCard2(2, 1, 1, 0, true);
                }
                else if (playerx == 1)
                {
                    MoveCard2(0, 1, -1, 0, true);
                }
                else if (playerx == 2)
                {
                    MoveCard2(0, 1, -1, 0, false);
                    MoveCard2(-1, 1, -1, 0, true);
                }
                else if (playerx == 3)
                {
                    MoveCard2(0, 1, -1, 0, false);
                    MoveCard2(-1, 1, -1, 0, false);
                    MoveCard2(-2, 1, -1, 0, true);
                }
            }
        }
    }

    /// <summary>
    /// Allows at most one meteor at a time: isMeteorActive blocks new ones until it is cleared, and
    /// initStats clears it. The sound plays only when a meteor is actually spawned.
    /// </summary>
    public void AddMeteor()
    {
        if (!isMeteorActive)
        {
            AudioManager.instance.PlaySound("Fire");
            Instantiate(meteor);
            isMeteorActive = true;
        }
    }

    /// <summary>
    /// Resets all per-run state and applies owned artefacts. Grid geometry comes from gameMode: 1
    /// is a 3x3 grid, 2 is a more tightly spaced 4x4. Any other value leaves startx, starty, distx,
    /// disty, maxi and maxj as they were.
    /// </summary>
    private void initStats()
    {
        if (gameMode == 1)
        {
            startx = -2.30f;
            starty = 2.70f;
            distx = 2.30f;
            disty = 2.86f;
            maxi = 3;
            maxj = 3;
        }
        else if (gameMode == 2)
        {
            startx = -2.59f;
            starty = 3.00f;
            distx = 1.74f;
            disty = 2.16f;
            maxi = 4;
            maxj = 4;
        }
        skill2Pressed = false;
        skill2Active = false;
        skill1Pressed = false;
        skill1Active = false;
        // currentHero is read before the skill block, which creates three skill objects for heroes
        // 1 to 5 only. In armageddonMode no skill fields are assigned here, including skill2hero2
        // used by RegenClaws and skill2hero4 used by MinusHP.
        currentHero = values.curHero;
        if (!armageddonMode)
        {
            if (currentHero == 1)
            {
                skill1hero1 = Instantiate(hero1skill1).GetComponent<Skill1>(); // скилл 1 - земля
                skill2hero1 = Instantiate(hero1skill2).GetComponent<Skill2>(); // скилл 2 - заморозка
                skill3hero1 = Instantiate(hero1skill3).GetComponent<Skill3>(); // скилл 3 - области под атакой
            }
            else if (currentHero == 2)
            {
                skill1hero2 = Instantiate(hero2skill1).GetComponent<Hero2Skill1>(); // скилл 1 генерация когтей
                skill2hero2 = Instantiate(hero2skill2).GetComponent<Hero2Skill2>(); // скилл 2 вой
                skill3hero2 = Instantiate(hero2skill3).GetComponent<Hero2Skill3>(); // скилл 3 - области под атакой
            }
            else if (currentHero == 3)
            {
                skill1hero3 = Instantiate(hero3skill1).GetComponent<Hero3Skill1>();
                skill2hero3 = Instantiate(hero3skill2).GetComponent<Hero3Skill2>();
                skill3hero3 = Instantiate(hero3skill3).GetComponent<Hero3Skill3>();
            }
            else if (currentHero == 4)
            {
                skill1hero4 = Instantiate(hero4skill1).GetComponent<Hero4Skill1>();
                skill2hero4 = Instantiate(hero4skill2).GetComponent<Hero4Skill2>();
                skill3hero4 = Instantiate(hero4skill3).GetComponent<Hero4Skill3>();
            }
            else if (currentHero == 5)
            {
                skill1hero5 = Instantiate(hero5skill1).GetComponent<Hero5Skill1>();
                skill2hero5 = Instantiate(hero5skill2).GetComponent<Hero5Skill2>();
                skill3hero5 = Instantiate(hero5skill3).GetComponent<Hero5Skill3>();
            }
        }

        offFire = 1.30f;
        offLight = 1.40f;
        offReload = 1.00f;
        coinMultiplier = 1;

        // A run starts at level 0 with 0 of 100 experience.
        currentLevel = 0;
        curEXP = 0;
        maxEXP = 100;

        enemiesCount = 0;
        skill1Count = 1.0f;

        canMove = true;
        canPlay = false;
        canEndGame = false;
        needNextMove = true;
        isOnFire = false;
        isOpening = false;
        isBossAlive = false;
        needTreasure = false;
        needArtefact = false;
        isMeteorActive = false;
        canMeteorOff = false;
        canRandomChest = true;
        isSpellAlive = false;
        isBombAlive = false;
        isReloading = false;
        isNestHit = false;
        needHeal = false;
        extraFood = false;
        canLightning = false;
        needPoison = false;
        bonusSkillExp = false;
        isBlind = false;
        curCoins = 0;
        fballsLeft = 0;
        lightsLeft = 0;
        reloadLeft = 0;
        healCount = 0;
        poisonCount = 0;
        poisonDamage = 0;
        needInitCards = true;
        needCreateCard = false;
        needClearSlot = false;
        needInitFireballs = false;
        isOnLight = false;
        isPaused = false;
        initX = 0;
        initY = 0;
        // The boss countdown starts at 10 moves and is written to bossTextUI right away, so
        // bossTextUI must already be assigned.
        nextBossCount = 10;
        maxNextBossMoves = 10;
        bossTextUI.text = nextBossCount.ToString();
        initCountdown = 0.01f;
        clearCountdown = 0.8f;
        endCountdown = 1.0f;
        fballsCountdown = 0.0f;

        // Fresh lists, so anything queued in a previous run, such as pending fireballs in
        // fballsInfo, is dropped.
        cardsList = new List<CardInfo>();
        clearList = new List<Vector2>();
        fballsInfo = new List<FireballInfo>();
        eggsList = new List<BaseCard>();
        zombiesList = new List<BaseCard>();
        armgList = new List<BaseCard>();

        // Reset before the artefact blocks so a missing artefact leaves these false; canLightning
        // and bonusSkillExp are reset above for the same reason. Other fields set in the blocks
        // below, such as needKey, bonusGold or crystalCount, are not assigned anywhere else in
        // this method.
        canRevive = false;
        poisonProtection = false;

        waitForEggsCounter = 0.2f;
        waitForZombieCounter = 0.2f;

        // Each owned artefact applies its effect and records itself in the matching values.a_art
        // flag. After each one, if all sixteen a_art flags are set and A8 is not, A8 is set. Flags
        // only turn true here, so the outcome does not depend on block order.
        if (values.artefact1)
        {
            needKey = true;
            keysCount = 5;
            values.a_art1 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact2)
        {
            canRevive = true;
            canHeart = false;
            values.a_art2 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact4)
        {
            poisonProtection = true;
            values.a_art4 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact5)
        {
            bonusGold = true;
            values.a_art5 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact6)
        {
            canLightning = true;
            values.a_art6 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact7)
        {
            bonusSkillExp = true;
            values.a_art7 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact9)
        {
            artExtBoost = true;
            // Added to, not assigned, and not reset in this method, so each call with artefact9
            // owned raises globalExpBonus by another 50.
            globalExpBonus += 50;
            values.a_art9 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact10)
        {
            canArtFire = true;
            fireCount = 1;
            values.a_art10 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact11)
        {
            canArtMeteor = true;
            values.a_art11 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact12)
        {
            crystalCount = 1;
            values.a_art12 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact13)
        {
            lifestCount = 1;
            values.a_art13 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact14)
        {
            canArtBoss = true;
            values.a_art14 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact15)
        {
            armorCount = 1;
            values.a_art15 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
        if (values.artefact16)
        {
            hppCount = 1;
            values.a_art16 = true;
            if (values.a_art1 && values.a_art2 && values.a_art3 && values.a_art4 && values.a_art5 && values.a_art6 && values.a_art7 && values.a_art8 &&
                values.a_art9 && values.a_art10 && values.a_art11 && values.a_art12 && values.a_art13 && values.a_art14 && values.a_art15 && values.a_art16
                && !values.A8)
            {
                values.A8 = true;
            }
        }
    }
    /// <summary>
    /// Hero 2 only. Heals the player card by skill2hero2.damage, plus 2 when values.hero2CurClaws
    /// is 2, capped at 10. Example: damage 9 with claws 2 gives 11, which is capped to 10. Needs
    /// skill2hero2 and a card at the player cell.
    /// </summary>
    public void RegenClaws()
    {
        if (currentHero == 2)
        {
            int a = skill2hero2.damage;
            if (values.hero2CurClaws == 2)
            {
                a += 2;
            }
            if (a > 10)
            {
                a = 10;
            }
            BaseCard card = cards[playerx, playery].GetComponent<BaseCard>();
            card.setHP(card.value + a, false, false);
            ShowLabels(a, false, card.curx, card.cury, false);
        }
    }
    public void RegenArmor()
    {
        // Integer Random.Range(3, 7) gives 3 to 6, then l_regenArmor is added. Example: a roll of
        // 5 with l_regenArmor 2 adds 7 armor. Unlike RegenClaws, this checks no hero and applies
        // no cap.
        int a = Random.Range(3, 7);
        a = a  + l_regenArmor;
        BaseCard card = cards[playerx, playery].GetComponent<BaseCard>();
        card.setArmor(card.armor + a);


        // Same label call as RegenHP, but with true as its last argument where RegenHP passes
        // false.
        ShowLabels(a, false, playerx, playery, true);
        GameObject fx = Instantiate(armorFX);
        fx.transform.position = cardPositions[playerx, playery];
    }
    /// <summary>
    /// Hero 4 only, and only when a card sits at the player cell. Each call costs one maxHP, except
    /// that with values.hero4CurBody at 2 a roll of 0 to 10 on Random.Range(0, 100) spares it, so
    /// 89 of 100 rolls cost a point.
    /// </summary>
    public void MinusHP()
    {
        if (currentHero == 4 && cards[playerx, playery] != null)
        {
            BaseCard card = cards[playerx, playery].GetComponent<BaseCard>();
            if (values.hero4CurBody == 2)
            {
                int rnd = Random.Range(0, 100);
                if (rnd > 10)
                {
                    card.maxHP--;
                    ShowBigLabel(1, true, false,playerx,playery);
                }
            }
            else
            {
                card.maxHP--;
                ShowBigLabel(1, true, false, playerx, playery);
            }
            // The sacrifice counter rises on every call, even a spared one, and is clamped at 50;
            // reaching 50 sets A15.
            values.a_sacrifice++;
            if (values.a_sacrifice >= 50)
            {
                values.a_sacrifice = 50;
                if (!values.A15)
                {
                    values.A15 = true;
                }
            }
            // Re-applies the card's current value after maxHP may have dropped.
            card.setHP(card.value, false, false);

            // Below 2 maxHP, skill2hero4 is closed; this needs skill2hero4 to have been created by
            // initStats.
            if (card.maxHP < 2)
            {
                skill2hero4.CloseSkill();
            }
        }
    }
    public void RegenHP()
    {
        // Same formula as RegenArmor but with l_regenHP: 3 to 6 plus the bonus, added to the
        // card's current value, with an hpCircleFX spawned at the player cell.
        int a = Random.Range(3, 7);
        a = a  + l_regenHP;
        BaseCard card = cards[playerx, playery].GetComponent<BaseCard>();
        card.setHP(card.value + a, false, false);
        ShowLabels(a, false, playerx, playery, false);
        GameObject fx = Instantiate(hpCircleFX);
        fx.transform.position = cardPositions[playerx, playery];
    }
    /// <summary>
    /// Hero 2 only; the as cast relies on the player card's BaseCard being a Hero2Card.
    /// </summary>
    public void ChangeWolf()
    {
        if (currentHero == 2)
        {
            Hero2Card card = cards[playerx, playery].GetComponent<BaseCard>() as Hero2Card;
            card.ChangeToWolf();
        }
    }
    /// <summary>
    /// Hero 2 only; calls Haul on the player's Hero2Card, then calls addFX with 9 at the player
    /// cell.
    /// </summary>
    public void Haul()
    {
        if (currentHero == 2)
        {
            Hero2Card card = cards[playerx, playery].GetComponent<BaseCard>() as Hero2Card;
            card.Haul();
            addFX(9, playerx, playery);
        }
    }
}
