/*
 * Adds board actions to the partial CardManager that mostly act on the hero card at playerx,
 * playery in the cards grid, with cards and cardPositions both indexed [x, y]. Rush moves the hero
 * along its row or column by swapping or rotating it with the cards in the way. Each move updates
 * every moved BaseCard's coordinates, move target and sorting, then the cards array, and only then
 * playerx and playery, so all three stay in step. AddRandomLight, BuffAllCards and AddPartFire
 * scan the grid or the hero's neighbours to damage, raise or target cards. H5RegenHP and the two
 * food counters raise the hero's stats, and DecreaseGold takes coins by level tier.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class CardManager : MonoBehaviour
{
	/// <summary>
	/// Moves the hero from playerx, playery toward _targetX, _targetY. It first picks a rush effect
	/// direction. When _mode is 1 it does a two- or three-card swap; otherwise, when gameMode is 2,
	/// it does a two-, three- or four-card rotation. A target off the hero's row and column gets no
	/// rush effect and takes the plain swap path. playerx and playery are always updated last,
	/// because every earlier index reads the hero's old slot.
	/// </summary>
	public void Rush( int _targetX, int _targetY, int _mode )
	{

        // Effect codes follow the direction of travel: 2 for increasing y, 3 for decreasing y, 0
        // for increasing x, 1 for decreasing x. A target equal to the hero's own slot sets no
        // code.
        if (playerx == _targetX)
        {
            if (playery < _targetY)
            {
                (cards[playerx, playery].GetComponent<BaseCard>() as Hero1Card).SetRushFX(2);
            } else
            if (playery > _targetY)
            {
                (cards[playerx, playery].GetComponent<BaseCard>() as Hero1Card).SetRushFX(3);
            }
        } else
        if (playery == _targetY)
        {
            if (playerx < _targetX)
            {
                (cards[playerx, playery].GetComponent<BaseCard>() as Hero1Card).SetRushFX(0);
            } else
            if (playerx > _targetX)
            {
                (cards[playerx, playery].GetComponent<BaseCard>() as Hero1Card).SetRushFX(1);
            }
        }
        

        // Mode 1 treats a target at index 1 of the shared line as a corner: the hero jumps past it
        // to the far index, 0 or 2.
        if ( _mode == 1 )
        {
            
            // swapX and swapY stay -1 unless a corner case below sets them, and they are only read
            // when isCorner is true.
            int swapX = -1;
            int swapY = -1;
       
            bool isCorner = false;
          
           

            // Example: hero (0,0) with target (0,1) gives the swap slot (0,2), and hero (0,2) with
            // target (0,1) gives (0,0). Any other target index in the same column leaves isCorner
            // false.
            if ( _targetX == playerx )
            {
                if ( _targetY == 1)
                {
                    if ( playery < _targetY )
                    {
                        swapX = _targetX;
                        swapY = 2;
                        isCorner = true;
                    } else
                    if ( playery > _targetY )
                    {
                        swapX = _targetX;
                        swapY = 0;
                        isCorner = true;
                    }
                }
            } else
            if ( _targetY == playery )
            {
                // Row version of the same rule. Hero (0,1) with target (1,1) gives the swap slot
                // (2,1), and hero (2,1) with the same target gives (0,1).
                if (_targetX == 1)
                {
                    if (playerx < _targetX)
                    {
                        swapX = 2;
                        swapY = _targetY;
                        isCorner = true;
                    } else
                    if (playerx > _targetX)
                    {
                        swapX = 0;
                        swapY = _targetY;
                        isCorner = true;
                    }
                }
                
            }

            // Plain swap: the hero card and the target card trade slots. Each BaseCard gets its
            // new curx and cury, needMove and its cardPositions target, and both slots are set
            // false in slotsState.
            if (!isCorner)
            {
                BaseCard bc = cards[playerx, playery].GetComponent<BaseCard>();
                bc.curx = _targetX;
                bc.cury = _targetY;
                bc.needMove = true;
                bc.targetPos = cardPositions[_targetX, _targetY];
                slotsState[_targetX, _targetY] = false;
                SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc.curx, bc.cury);

                BaseCard bc2 = cards[_targetX, _targetY].GetComponent<BaseCard>();
                bc2.curx = playerx;
                bc2.cury = playery;
                bc2.needMove = true;
                bc2.targetPos = cardPositions[playerx, playery];
                slotsState[playerx, playery] = false;

                SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc2.curx, bc2.cury);

                // The cards array is swapped only after the BaseCard updates, because those
                // updates look cards up by their old slots.
                GameObject tmpObj = cards[playerx, playery];

                cards[playerx, playery] = cards[_targetX, _targetY];
                cards[_targetX, _targetY] = tmpObj;

                ShakeCamera();

                // Set last, since every index above depends on the hero's previous position.
                playerx = _targetX;
                playery = _targetY;
            } else
            {
               
                //SWAP CORNER
              
                BaseCard bc = cards[playerx, playery].GetComponent<BaseCard>();
                // Three-card rotation: the hero goes to the swap slot, the card there moves into
                // the target slot, and the target card moves into the hero's old slot. Example:
                // hero (0,0), target (0,1), swap slot (0,2) leaves the hero at (0,2), the old
                // (0,2) card at (0,1) and the old (0,1) card at (0,0).
                bc.curx = swapX;
                bc.cury = swapY;
                bc.needMove = true;
                bc.targetPos = cardPositions[swapX, swapY];
                slotsState[swapX, swapY] = false;
                SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc.curx, bc.cury);

                BaseCard bc2 = cards[swapX, swapY].GetComponent<BaseCard>();
                bc2.curx = _targetX;
                bc2.cury = _targetY;
                bc2.needMove = true;
                bc2.targetPos = cardPositions[_targetX, _targetY];
                slotsState[_targetX, _targetY] = false;
                SetLayerAndOrder(bc2.GetComponent<MeshRenderer>(), bc2.curx, bc2.cury);

                BaseCard bc3 = cards[_targetX, _targetY].GetComponent<BaseCard>();
                bc3.curx = playerx;
                bc3.cury = playery;
                bc3.needMove = true;
                bc3.targetPos = cardPositions[playerx, playery];
                slotsState[playerx, playery] = false;

                SetLayerAndOrder(bc3.GetComponent<MeshRenderer>(), bc3.curx, bc3.cury);

                // The array rotation mirrors the three BaseCard moves; tmpObj holds the hero while
                // its slot is overwritten.
                GameObject tmpObj = cards[playerx, playery];

                cards[playerx, playery] = cards[_targetX, _targetY];
                cards[_targetX, _targetY] = cards[swapX, swapY];
                cards[swapX, swapY] = tmpObj;

                ShakeCamera();

                playerx = swapX;
                playery = swapY;
            }

        } else
		if ( gameMode == 2 )
		{

            // This branch is chosen by the field gameMode, not by _mode. isCornerRow marks a
            // three-card jump past the target to the edge, and isCornerCol marks a four-card shift
            // of the whole line. posIsPlusInClose picks the edge for column moves (true means y
            // 0), and posIsPlusInCorner picks it for row moves (true means x 3).
            bool isCornerRow = false;
            bool isCornerCol = false;
            bool posIsPlusInCorner = false;
            bool posIsPlusInClose = false;

            // Only targets at index 1 or 2 are special; 0 or 3 fall through to the plain swap.
            // Target 1 reached from a lower y, or 2 from a higher y, is a four-card shift. Target
            // 2 from a lower y, or 1 from a higher y, is a three-card jump.
            if (_targetX == playerx)
            {
                if (_targetY != 0 && _targetY != 3)
                {
                    if (playery < _targetY)
                    {
                        if (_targetY == 1)
                        {
                            isCornerCol = true;
                            posIsPlusInClose = false;
                        } else
                        if (_targetY == 2)
                        {
                            isCornerRow = true;
                            posIsPlusInClose = false;
                        }
                    } else
                    if (playery > _targetY)
                    {
                        if (_targetY == 1)
                        {
                            isCornerRow = true;
                            posIsPlusInClose = true;
                        } else
                        if (_targetY == 2)
                        {
                            isCornerCol = true;
                            posIsPlusInClose = true;
                        }
                    }
                }
            } else
            if (_targetY == playery)
            {
                // Same classification along x. Moving toward higher x sets posIsPlusInCorner, so
                // the hero ends on x 3; moving toward lower x ends on x 0.
                if (_targetX != 0 && _targetX != 3)
                {
                    if (playerx < _targetX)
                    {
                        if (_targetX == 1)
                        {
                            isCornerCol = true;
                            posIsPlusInCorner = true;
                        } else
                        if (_targetX == 2)
                        {
                            isCornerRow = true;
                            posIsPlusInCorner = true;
                        }
                    } else
                    if (playerx > _targetX)
                    {
                        if (_targetX == 1)
                        {
                            isCornerRow = true;
                            posIsPlusInCorner = false;
                        } else
                        if (_targetX == 2)
                        {
                            isCornerCol = true;
                            posIsPlusInCorner = false;
                        }
                    }
                }
            }

            // Plain swap, identical in effect to the mode 1 swap above.
            if (!isCornerRow && !isCornerCol)
            {
                BaseCard bc = cards[playerx, playery].GetComponent<BaseCard>();
                bc.curx = _targetX;
                bc.cury = _targetY;
                bc.needMove = true;
                bc.targetPos = cardPositions[_targetX, _targetY];
                slotsState[_targetX, _targetY] = false;
                SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc.curx, bc.cury);

                BaseCard bc2 = cards[_targetX, _targetY].GetComponent<BaseCard>();
                bc2.curx = playerx;
                bc2.cury = playery;
                bc2.needMove = true;
                bc2.targetPos = cardPositions[playerx, playery];
                slotsState[playerx, playery] = false;

                SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc2.curx, bc2.cury);

                GameObject tmpObj = cards[playerx, playery];

                cards[playerx, playery] = cards[_targetX, _targetY];
                cards[_targetX, _targetY] = tmpObj;

                ShakeCamera();

                playerx = _targetX;
                playery = _targetY;
            } else
            if (isCornerRow)
            {
                // SWAP CORNERS ROW
                if (_targetX == playerx)
                {
                    // Three-card jump toward y 0. Example: hero (1,3), target (1,1) leaves the
                    // hero at (1,0), the old (1,0) card at (1,1) and the old (1,1) card at (1,3);
                    // slot (1,2) is untouched.
                    if (posIsPlusInClose)
                    {
                        // SWAP ROW [ByX], [byY], [ByX], [0]
                        BaseCard bc = cards[playerx, playery].GetComponent<BaseCard>();
                        bc.curx = _targetX;
                        bc.cury = 0;
                        bc.needMove = true;
                        bc.targetPos = cardPositions[_targetX, 0];
                        slotsState[_targetX, 0] = false;
                        SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc.curx, bc.cury);

                        BaseCard bc2 = cards[_targetX, 0].GetComponent<BaseCard>();
                        bc2.curx = _targetX;
                        bc2.cury = _targetY;
                        bc2.needMove = true;
                        bc2.targetPos = cardPositions[_targetX, _targetY];
                        slotsState[_targetX, _targetY] = false;
                        SetLayerAndOrder(bc2.GetComponent<MeshRenderer>(), bc2.curx, bc2.cury);

                        BaseCard bc3 = cards[_targetX, _targetY].GetComponent<BaseCard>();
                        bc3.curx = playerx;
                        bc3.cury = playery;
                        bc3.needMove = true;
                        bc3.targetPos = cardPositions[playerx, playery];
                        slotsState[playerx, playery] = false;

                        SetLayerAndOrder(bc3.GetComponent<MeshRenderer>(), bc3.curx, bc3.cury);

                        GameObject tmpObj = cards[playerx, playery];

                        cards[playerx, playery] = cards[_targetX, _targetY];
                        cards[_targetX, _targetY] = cards[_targetX, 0];
                        cards[_targetX, 0] = tmpObj;

                        ShakeCamera();

                        playerx = _targetX;
                        playery = 0;
                    } else
                    {
                        // SWAP ROW [ByX], [byY], [ByX], 3
                        BaseCard bc = cards[playerx, playery].GetComponent<BaseCard>();
                        // Jump toward y 3. Example: hero (1,1), target (1,2) moves the hero to
                        // (1,3), the old (1,3) card to (1,2) and the old (1,2) card to (1,1).
                        bc.curx = _targetX;
                        bc.cury = 3;
                        bc.needMove = true;
                        bc.targetPos = cardPositions[_targetX, 3];
                        slotsState[_targetX, 3] = false;
                        SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc.curx, bc.cury);

                        BaseCard bc2 = cards[_targetX, 3].GetComponent<BaseCard>();
                        bc2.curx = _targetX;
                        bc2.cury = _targetY;
                        bc2.needMove = true;
                        bc2.targetPos = cardPositions[_targetX, _targetY];
                        slotsState[_targetX, _targetY] = false;
                        SetLayerAndOrder(bc2.GetComponent<MeshRenderer>(), bc2.curx, bc2.cury);

                        BaseCard bc3 = cards[_targetX, _targetY].GetComponent<BaseCard>();
                        bc3.curx = playerx;
                        bc3.cury = playery;
                        bc3.needMove = true;
                        bc3.targetPos = cardPositions[playerx, playery];
                        slotsState[playerx, playery] = false;

                        SetLayerAndOrder(bc3.GetComponent<MeshRenderer>(), bc3.curx, bc3.cury);

                        GameObject tmpObj = cards[playerx, playery];

                        cards[playerx, playery] = cards[_targetX, _targetY];
                        cards[_targetX, _targetY] = cards[_targetX, 3];
                        cards[_targetX, 3] = tmpObj;

                        ShakeCamera();

                        playerx = _targetX;
                        playery = 3;
                    }
                } else
                if (_targetY == playery)
                {
                    // Row jump toward x 3, taken when the hero is at a lower x than target x 2.
                    // Example: hero (1,0), target (2,0) moves the hero to (3,0), the old (3,0)
                    // card to (2,0) and the old (2,0) card to (1,0).
                    if (posIsPlusInCorner)
                    {
                        // SWAP ROW 3, byY, byX, byY
                        BaseCard bc = cards[playerx, playery].GetComponent<BaseCard>();
                        bc.curx = 3;
                        bc.cury = _targetY;
                        bc.needMove = true;
                        bc.targetPos = cardPositions[3, _targetY];
                        slotsState[3, _targetY] = false;
                        SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc.curx, bc.cury);

                        BaseCard bc2 = cards[3, _targetY].GetComponent<BaseCard>();
                        bc2.curx = _targetX;
                        bc2.cury = _targetY;
                        bc2.needMove = true;
                        bc2.targetPos = cardPositions[_targetX, _targetY];
                        slotsState[_targetX, _targetY] = false;
                        SetLayerAndOrder(bc2.GetComponent<MeshRenderer>(), bc2.curx, bc2.cury);

                        BaseCard bc3 = cards[_targetX, _targetY].GetComponent<BaseCard>();
                        bc3.curx = playerx;
                        bc3.cury = playery;
                        bc3.needMove = true;
                        bc3.targetPos = cardPositions[playerx, playery];
                        slotsState[playerx, playery] = false;

                        SetLayerAndOrder(bc3.GetComponent<MeshRenderer>(), bc3.curx, bc3.cury);

                        GameObject tmpObj = cards[playerx, playery];

                        cards[playerx, playery] = cards[_targetX, _targetY];
                        cards[_targetX, _targetY] = cards[3, _targetY];
                        cards[3, _targetY] = tmpObj;

                        ShakeCamera();

                        playerx = 3;
                        playery = _targetY;
                    } else
                    {
                        // SWAP ROW 0, byY, byX, byY
                        BaseCard bc = cards[playerx, playery].GetComponent<BaseCard>();
                        // Row jump toward x 0, taken when the hero is at a higher x than target x
                        // 1. Example: hero (3,2), target (1,2) moves the hero to (0,2), the old
                        // (0,2) card to (1,2) and the old (1,2) card to (3,2).
                        bc.curx = 0;
                        bc.cury = _targetY;
                        bc.needMove = true;
                        bc.targetPos = cardPositions[0, _targetY];
                        slotsState[0, _targetY] = false;
                        SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc.curx, bc.cury);

                        BaseCard bc2 = cards[0, _targetY].GetComponent<BaseCard>();
                        bc2.curx = _targetX;
                        bc2.cury = _targetY;
                        bc2.needMove = true;
                        bc2.targetPos = cardPositions[_targetX, _targetY];
                        slotsState[_targetX, _targetY] = false;
                        SetLayerAndOrder(bc2.GetComponent<MeshRenderer>(), bc2.curx, bc2.cury);

                        BaseCard bc3 = cards[_targetX, _targetY].GetComponent<BaseCard>();
                        bc3.curx = playerx;
                        bc3.cury = playery;
                        bc3.needMove = true;
                        bc3.targetPos = cardPositions[playerx, playery];
                        slotsState[playerx, playery] = false;

                        SetLayerAndOrder(bc3.GetComponent<MeshRenderer>(), bc3.curx, bc3.cury);

                        GameObject tmpObj = cards[playerx, playery];

                        cards[playerx, playery] = cards[_targetX, _targetY];
                        cards[_targetX, _targetY] = cards[0, _targetY];
                        cards[0, _targetY] = tmpObj;

                        ShakeCamera();

                        playerx = 0;
                        playery = _targetY;
                    }

                }
            } else
            if (isCornerCol)
            {
                // SWAP CORNER COLS
                if (_targetX == playerx)
                {
                    // Four-card column shift toward y 0, taken when the hero's y is higher than
                    // target y 2. Example: hero (1,3), target (1,2) sends the hero to (1,0), the
                    // (1,0) card to (1,1), the (1,1) card to (1,2) and the target card to (1,3).
                    // The column turns by one slot, with the hero wrapping round to 0.
                    if (posIsPlusInClose)
                    {
                        // SWAP COL [ByX], [0], [ByX], [1]
                        BaseCard bc = cards[playerx, playery].GetComponent<BaseCard>();
                        bc.curx = _targetX;
                        bc.cury = 0;
                        bc.needMove = true;
                        bc.targetPos = cardPositions[_targetX, 0];
                        slotsState[_targetX, 0] = false;
                        SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc.curx, bc.cury);

                        BaseCard bc2 = cards[_targetX, 0].GetComponent<BaseCard>();
                        bc2.curx = _targetX;
                        bc2.cury = 1;
                        bc2.needMove = true;
                        bc2.targetPos = cardPositions[_targetX, 1];
                        slotsState[_targetX, 1] = false;
                        SetLayerAndOrder(bc2.GetComponent<MeshRenderer>(), bc2.curx, bc2.cury);

                        BaseCard bc3 = cards[_targetX, _targetY].GetComponent<BaseCard>();
                        bc3.curx = playerx;
                        bc3.cury = playery;
                        bc3.needMove = true;
                        bc3.targetPos = cardPositions[playerx, playery];
                        slotsState[playerx, playery] = false;

                        SetLayerAndOrder(bc3.GetComponent<MeshRenderer>(), bc3.curx, bc3.cury);

                        BaseCard bc4 = cards[_targetX, 1].GetComponent<BaseCard>();
                        bc4.curx = _targetX;
                        bc4.cury = _targetY;
                        bc4.needMove = true;
                        bc4.targetPos = cardPositions[_targetX, _targetY];
                        slotsState[_targetX, _targetY] = false;
                        SetLayerAndOrder(bc4.GetComponent<MeshRenderer>(), bc4.curx, bc4.cury);

                        // The array cycle mirrors the four moves. Each assignment reads a slot
                        // before the next one overwrites it, so their order cannot change.
                        GameObject tmpObj = cards[playerx, playery];

                        cards[playerx, playery] = cards[_targetX, _targetY];
                        cards[_targetX, _targetY] = cards[_targetX, 1];
                        cards[_targetX, 1] = cards[_targetX, 0];
                        cards[_targetX, 0] = tmpObj;

                        ShakeCamera();

                        playerx = _targetX;
                        playery = 0;
                    } else
                    {
                        // SWAP COL [ByX], [3], [ByX], [2]
                        BaseCard bc = cards[playerx, playery].GetComponent<BaseCard>();
                        // Column shift toward y 3, taken when the hero's y is lower than target y
                        // 1. Example: hero (2,0), target (2,1) sends the hero to (2,3), the (2,3)
                        // card to (2,2), the (2,2) card to (2,1) and the target card to (2,0).
                        bc.curx = _targetX;
                        bc.cury = 3;
                        bc.needMove = true;
                        bc.targetPos = cardPositions[_targetX, 3];
                        slotsState[_targetX, 3] = false;
                        SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc.curx, bc.cury);

                        BaseCard bc2 = cards[_targetX, 3].GetComponent<BaseCard>();
                        bc2.curx = _targetX;
                        bc2.cury = 2;
                        bc2.needMove = true;
                        bc2.targetPos = cardPositions[_targetX, 2];
                        slotsState[_targetX, 2] = false;
                        SetLayerAndOrder(bc2.GetComponent<MeshRenderer>(), bc2.curx, bc2.cury);

                        BaseCard bc3 = cards[_targetX, _targetY].GetComponent<BaseCard>();
                        bc3.curx = playerx;
                        bc3.cury = playery;
                        bc3.needMove = true;
                        bc3.targetPos = cardPositions[playerx, playery];
                        slotsState[playerx, playery] = false;

                        SetLayerAndOrder(bc3.GetComponent<MeshRenderer>(), bc3.curx, bc3.cury);

                        BaseCard bc4 = cards[_targetX, 2].GetComponent<BaseCard>();
                        bc4.curx = _targetX;
                        bc4.cury = _targetY;
                        bc4.needMove = true;
                        bc4.targetPos = cardPositions[_targetX, _targetY];
                        slotsState[_targetX, _targetY] = false;
                        SetLayerAndOrder(bc4.GetComponent<MeshRenderer>(), bc4.curx, bc4.cury);

                        GameObject tmpObj = cards[playerx, playery];

                        cards[playerx, playery] = cards[_targetX, _targetY];
                        cards[_targetX, _targetY] = cards[_targetX, 2];
                        cards[_targetX, 2] = cards[_targetX, 3];
                        cards[_targetX, 3] = tmpObj;

                        ShakeCamera();

                        playerx = _targetX;
                        playery = 3;
                    }
                } else
                if (_targetY == playery)
                {
                    // Row shift toward x 3, taken when the hero's x is lower than target x 1.
                    // Example: hero (0,1), target (1,1) sends the hero to (3,1), the (3,1) card to
                    // (2,1), the (2,1) card to (1,1) and the target card to (0,1).
                    if (posIsPlusInCorner)
                    {
                        // SWAP COL 3, byY, 2, byY
                        BaseCard bc = cards[playerx, playery].GetComponent<BaseCard>();
                        bc.curx = 3;
                        bc.cury = _targetY;
                        bc.needMove = true;
                        bc.targetPos = cardPositions[3, _targetY];
                        slotsState[3, _targetY] = false;
                        SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc.curx, bc.cury);

                        BaseCard bc2 = cards[3, _targetY].GetComponent<BaseCard>();
                        bc2.curx = 2;
                        bc2.cury = _targetY;
                        bc2.needMove = true;
                        bc2.targetPos = cardPositions[2, _targetY];
                        slotsState[2, _targetY] = false;
                        SetLayerAndOrder(bc2.GetComponent<MeshRenderer>(), bc2.curx, bc2.cury);

                        BaseCard bc3 = cards[_targetX, _targetY].GetComponent<BaseCard>();
                        bc3.curx = playerx;
                        bc3.cury = playery;
                        bc3.needMove = true;
                        bc3.targetPos = cardPositions[playerx, playery];
                        slotsState[playerx, playery] = false;

                        SetLayerAndOrder(bc3.GetComponent<MeshRenderer>(), bc3.curx, bc3.cury);

                        BaseCard bc4 = cards[2, _targetY].GetComponent<BaseCard>();
                        bc4.curx = _targetX;
                        bc4.cury = _targetY;
                        bc4.needMove = true;
                        bc4.targetPos = cardPositions[_targetX, _targetY];
                        slotsState[_targetX, _targetY] = false;
                        SetLayerAndOrder(bc4.GetComponent<MeshRenderer>(), bc4.curx, bc4.cury);

                        GameObject tmpObj = cards[playerx, playery];

                        cards[playerx, playery] = cards[_targetX, _targetY];
                        cards[_targetX, _targetY] = cards[2, _targetY];
                        cards[2, _targetY] = cards[3, _targetY];
                        cards[3, _targetY] = tmpObj;

                        ShakeCamera();

                        playerx = 3;
                        playery = _targetY;
                    } else
                    {
                        // SWAP COL 0, byY, 1, byY
                        BaseCard bc = cards[playerx, playery].GetComponent<BaseCard>();
                        // Row shift toward x 0, taken when the hero's x is higher than target x 2.
                        // Example: hero (3,0), target (2,0) sends the hero to (0,0), the (0,0)
                        // card to (1,0), the (1,0) card to (2,0) and the target card to (3,0).
                        bc.curx = 0;
                        bc.cury = _targetY;
                        bc.needMove = true;
                        bc.targetPos = cardPositions[0, _targetY];
                        slotsState[0, _targetY] = false;
                        SetLayerAndOrder(bc.GetComponent<MeshRenderer>(), bc.curx, bc.cury);

                        BaseCard bc2 = cards[0, _targetY].GetComponent<BaseCard>();
                        bc2.curx = 1;
                        bc2.cury = _targetY;
                        bc2.needMove = true;
                        bc2.targetPos = cardPositions[1, _targetY];
                        slotsState[1, _targetY] = false;
                        SetLayerAndOrder(bc2.GetComponent<MeshRenderer>(), bc2.curx, bc2.cury);

                        BaseCard bc3 = cards[_targetX, _targetY].GetComponent<BaseCard>();
                        bc3.curx = playerx;
                        bc3.cury = playery;
                        bc3.needMove = true;
                        bc3.targetPos = cardPositions[playerx, playery];
                        slotsState[playerx, playery] = false;

                        SetLayerAndOrder(bc3.GetComponent<MeshRenderer>(), bc3.curx, bc3.cury);

                        BaseCard bc4 = cards[1, _targetY].GetComponent<BaseCard>();
                        bc4.curx = _targetX;
                        bc4.cury = _targetY;
                        bc4.needMove = true;
                        bc4.targetPos = cardPositions[_targetX, _targetY];
                        slotsState[_targetX, _targetY] = false;
                        SetLayerAndOrder(bc4.GetComponent<MeshRenderer>(), bc4.curx, bc4.cury);

                        GameObject tmpObj = cards[playerx, playery];

                        cards[playerx, playery] = cards[_targetX, _targetY];
                        cards[_targetX, _targetY] = cards[1, _targetY];
                        cards[1, _targetY] = cards[0, _targetY];
                        cards[0, _targetY] = tmpObj;

                        ShakeCamera();

                        playerx = 0;
                        playery = _targetY;
                    }

                }

            }
            
        }


        // Runs after every branch. The card at the hero's final slot goes on sorting layer "New
        // Layer 1", set after the SetLayerAndOrder calls above.
        cards[playerx, playery].GetComponent<MeshRenderer>().sortingLayerName = "New Layer 1";

    }

    /// <summary>
    /// Strikes one random enemy-type card with lightning. It collects every card whose type is one
    /// of the listed ids and whose value is above 1. If any exist, it plays the "Electric" sound,
    /// spawns rndLightning at one of them for 0.4 seconds and deals value minus 2, at least 1. With
    /// no match it does nothing.
    /// </summary>
    public void AddRandomLight()
    {
        
        List<BaseCard> allEnemies = new List<BaseCard>();
        for (int i = 0; i < maxi; i++)
        {
            for (int j = 0; j < maxj; j++)
            {
                if (cards[i, j] != null)
                {
                    int type = cards[i, j].GetComponent<BaseCard>().type;

                    // Only these type ids are targets; a type not listed here is never struck.
                    if ( (type == BOSS1_ID) || (type == BOSS2_ID) || (type == BOSS3_ID) || (type == BOSS4_ID) || (type == EGGS_ID) || (type == ICE_ENEMY_ID) || (type == MONSTER_EYE_ID) || (type == POISON_TRAP_ID) || (type == PUDGE_ENEMY_ID) || (type == SHAMAN_ENEMY_ID) || (type == SKELETON1_ID) || (type == SKELETON2_ID) || (type == SPIDER_ID) || (type == TRAP1_ID) || (type == BARREL_MIMIK_ID) || (type == CHEST_MIMIK_ID) || (type == BEE_NEST) || (type == GOBLIN1_ID) || (type == BOSS5_ID) || (type == IMP_ENEMY_ID) || (type == CRYSTAL_ENEMY_ID) || (type == BOSS_GOBLIN_ID) )
                    {
                        // Cards at value 1 or less are left out, so the strike never picks them.
                        if (cards[i, j].GetComponent<BaseCard>().value > 1)
                            allEnemies.Add(cards[i, j].GetComponent<BaseCard>());
                    }
                }
            }
        }

        if (allEnemies.Count > 0)
        {

            AudioManager.instance.PlaySound("Electric");

            // Random.Range with int arguments excludes the upper bound, so rnd is always an index
            // from 0 to Count-1.
            int rnd = Random.Range(0, allEnemies.Count);
            GameObject lightning = Instantiate(rndLightning, cardPositions[allEnemies[rnd].curx, allEnemies[rnd].cury], Quaternion.identity);
            Destroy(lightning, 0.4f);
            // Example: value 7 takes 5 damage, while value 2 or 3 gives 0 or 1 here and both end
            // as 1.
            int dmg = allEnemies[rnd].value-2;
            if (dmg <= 0)
                dmg = 1;
            allEnemies[rnd].ReceiveDamage(dmg, allEnemies[rnd].curx, allEnemies[rnd].cury);
        }
    }

   

    /// <summary>
    /// Raises the value of every HP potion and armor card on the board and spawns the matching
    /// effect on each. The step bd is 3, or 5 when values.hero5CurBody is 2.
    /// </summary>
    public void BuffAllCards()
    {
        int bd = 3;
        if (values.hero5CurBody == 2)
            bd = 5;

        for (int i = 0; i < maxi; i++)
        {
            for (int j = 0; j < maxj; j++)
            {
                if (cards[i, j] != null)
                {
                    BaseCard bc = cards[i, j].GetComponent<BaseCard>();
                    if ((bc.type == HP_POTION1_ID) || (bc.type == HP_POTION2_ID) || (bc.type == ARMOR1_ID) || (bc.type == ARMOR2_ID) )
                    {
                        // Capped at 20. Example: a potion at 18 with bd 3 reaches 21 and is
                        // clamped to 20.
                        int val = bd + bc.value;
                        if (val > 20)
                            val = 20;
                        // setHP is used for armor cards too, so both kinds hold the buff in value.
                        bc.setHP(val, false, false);

                        if ( (bc.type == HP_POTION1_ID) || (bc.type == HP_POTION2_ID))
                            Instantiate(hpCircleFX).transform.position = cardPositions[bc.curx, bc.cury];
                        else
                            Instantiate(armorFX).transform.position = cardPositions[bc.curx, bc.cury];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Heals the hero by _hp through setHP and shows hpCircleFX on its slot. No cap is applied
    /// here, so any limit rests with setHP.
    /// </summary>
    public void H5RegenHP(int _hp)
    {
        BaseCard p = cards[playerx, playery].GetComponent<BaseCard>();
        p.setHP(p.value + _hp, false, false);
        Instantiate(hpCircleFX).transform.position = cardPositions[playerx, playery];
    } 

    /// <summary>
    /// Counts food-1 pickups, and every tenth call resets the counter and grants a permanent bonus.
    /// Hero 4 gets +1 maxHP and +1 value and triggers AddBonusEnemyHP; any other hero gets +1
    /// maxArmor and +1 armor. Both maximums cap at 50. _nx and _ny are only passed on to
    /// ShowBigLabel.
    /// </summary>
    private void CheckFood1(int _nx, int _ny)
    {
        // FOOD 1 x10
        curFood1Eaten++;
        // Example: calls one to nine only count up; the tenth sets the counter back to 0 and
        // applies the bonus.
        if (curFood1Eaten >= 10) {
            curFood1Eaten = 0;
            BaseCard p = cards[playerx, playery].GetComponent<BaseCard>();

            if ( currentHero == 4 )
            {
                p.maxHP += 1;
                if (p.maxHP > 50)
                    p.maxHP = 50;
                p.value += 1;
                AddBonusEnemyHP();
                p.setHP(p.value, false, false);
                ShowBigLabel(1, false, false, _nx, _ny);
            } else
            {
                p.maxArmor += 1;
                if (p.maxArmor > 50)
                    p.maxArmor = 50;
                p.armor += 1;
                p.setArmor(p.armor);
                // Differs from the hero 4 label call only in the third argument, which is true
                // here.
                ShowBigLabel(1, false, true, _nx, _ny);
            }

            
        }
    }

    /// <summary>
    /// Every tenth food-2 pickup gives any hero +1 maxHP and +1 value and calls AddBonusEnemyHP
    /// once. Hero 4 gets a second +1 to both and a label amount of 2 instead of 1. setHP is applied
    /// once at the end, after all increments.
    /// </summary>
    private void CheckFood2(int _nx, int _ny)
    {
        // FOOD 2 x10
        curFood2Eaten++;
        if (curFood2Eaten >= 10) {
            curFood2Eaten = 0;
            BaseCard p = cards[playerx, playery].GetComponent<BaseCard>();

            p.maxHP += 1;
            if (p.maxHP > 50)
                p.maxHP = 50;
            p.value += 1;
            AddBonusEnemyHP();

            if (currentHero == 4)
            {
                // Example: hero 4 at maxHP 49 reaches 50 with the first increase and 51 with the
                // second, which is clamped back to 50, while value still rises by 2.
                p.maxHP += 1;
                if (p.maxHP > 50)
                    p.maxHP = 50;
                p.value += 1;
               
                ShowBigLabel(2, false, false, _nx, _ny);
            } else
                ShowBigLabel(1, false, false, _nx, _ny);

            p.setHP(p.value, false, false);
        }
    }

    /// <summary>
    /// Takes coins from curCoins by currentLevel tier, floors the balance at 0, refreshes coinsText
    /// and spawns a CoinTextPop at the hero's slot. Costs are 1 below level 2, 5 below 4, 10 below
    /// 7, 25 below 10, 50 below 13, 100 below 15, 150 below 17, 300 below 20, and 500 otherwise.
    /// </summary>
    public void DecreaseGold()
    {
        // md is the tier index from 0 to 8, not the coin amount. Example: currentLevel 5 falls in
        // the below-7 tier, so md is 2 and 10 coins are taken.
        int md = 0;
        if (currentLevel < 2)
        {
            md = 0;
            curCoins -= 1;
        } else
        if (currentLevel < 4)
        {
            md = 1;
            curCoins -= 5;
        } else
        if (currentLevel < 7)
        {
            md = 2;
            curCoins -= 10;
        } else
        if (currentLevel < 10)
        {
            md = 3;
            curCoins -= 25;
        } else
        if (currentLevel < 13)
        {
            md = 4;
            curCoins -= 50;
        } else
        if (currentLevel < 15)
        {
            md = 5;
            curCoins -= 100;
        } else
        if (currentLevel < 17)
        {
            md = 6;
            curCoins -= 150;
        } else
        if (currentLevel < 20)
        {
            md = 7;
            curCoins -= 300;
        } else
        {
            md = 8;
            curCoins -= 500;
        }

        // Keeps a cost larger than the balance from leaving a negative coin count.
        if (curCoins < 0)
            curCoins = 0;

        // Refreshes the coin display with the clamped balance and the current coinMultiplier.
        coinsText.setCoins(curCoins, coinMultiplier);

        // Объект всплывающего сообщения с текстом -x
        GameObject coin_text_obj = Instantiate(coin_text_pf, cardPositions[playerx, playery], Quaternion.identity);
        // The popup receives the tier index md rather than the number of coins removed.
        coin_text_obj.GetComponent<CoinTextPop>().amount = md;
    }

    // Артефакт - Fire

    public void AddPartFire()
    {
        // Launches up to fireCount fireballs from the hero's slot at occupied neighbours. Each
        // pass takes the first direction, in the order up, down, right, left, whose bound check
        // passes and whose flag is still true. Firing clears that flag, so each direction fires at
        // most once and one call spawns at most four fireballs. If the chosen neighbour slot is
        // empty, that pass spawns nothing and the flag stays set.
        bool isLeft = true;
        bool isRight = true;
        bool isUp = true;
        bool isDown = true;
        // Example: fireCount 2, hero off the top edge, cards above and below. Pass one fires up
        // and clears isUp; pass two skips up and fires down.
        for (int i = 1; i <= fireCount; i++)
        {
            if ((playery < maxi - 1) && isUp)
            {
                if (cards[playerx, playery + 1] != null)
                {
                    isUp = false;
                    // Each fireball starts at the hero's slot and is given both the world position
                    // and the grid indices of its neighbour target.
                    GameObject fireballLinear = Instantiate(fireLinearFX);
                    fireballLinear.transform.position = cardPositions[playerx, playery];
                    fireballLinear.GetComponent<FireballLinear>().targetDirection = cardPositions[playerx, playery + 1];
                    fireballLinear.GetComponent<FireballLinear>().targetX = playerx;
                    fireballLinear.GetComponent<FireballLinear>().targetY = playery + 1;
                    // Set whenever any fireball is launched; a call that fires nothing leaves it
                    // unchanged.
                    waitFireArt = true;
                }
            }
            else
           if ((playery > 0) && isDown)
            {
                if (cards[playerx, playery - 1] != null)
                {
                    isDown = false;
                    GameObject fireballLinear = Instantiate(fireLinearFX);
                    fireballLinear.transform.position = cardPositions[playerx, playery];
                    fireballLinear.GetComponent<FireballLinear>().targetDirection = cardPositions[playerx, playery - 1];
                    fireballLinear.GetComponent<FireballLinear>().targetX = playerx;
                    fireballLinear.GetComponent<FireballLinear>().targetY = playery - 1;
                    waitFireArt = true;
                }
            }
            else
            if ((playerx < maxi - 1) && isRight)
            {
                if (cards[playerx + 1, playery] != null)
                {
                    isRight = false;
                    GameObject fireballLinear = Instantiate(fireLinearFX);
                    fireballLinear.transform.position = cardPositions[playerx, playery];
                    fireballLinear.GetComponent<FireballLinear>().targetDirection = cardPositions[playerx + 1, playery];
                    fireballLinear.GetComponent<FireballLinear>().targetX = playerx + 1;
                    fireballLinear.GetComponent<FireballLinear>().targetY = playery;
                    waitFireArt = true;
                }
            }
            else
           if ((playerx > 0) && isLeft)
            {
                if (cards[playerx - 1, playery] != null)
                {
                    isLeft = false;
                    GameObject fireballLinear = Instantiate(fireLinearFX);
                    fireballLinear.transform.position = cardPositions[playerx, playery];
                    fireballLinear.GetComponent<FireballLinear>().targetDirection = cardPositions[playerx-1, playery];
                    fireballLinear.GetComponent<FireballLinear>().targetX = playerx - 1;
                    fireballLinear.GetComponent<FireballLinear>().targetY = playery;
                    waitFireArt = true;
                }
            }
        }
    }
}
