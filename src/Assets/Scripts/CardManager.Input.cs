/*
 * Turns input from the MyInputManager singleton into actions on the card grid. A press on a
 * non-hero card starts a long-press timer that opens that card's info after 0.8 unscaled seconds.
 * A tap on an orthogonally adjacent card, or a swipe, either spends the current hero's armed skill
 * on that neighbour or moves the player that way. The grid is indexed cards[x, y]: up and down
 * change x, left and right change y, and the largest index is 2 when gameMode is 1 and 3
 * otherwise. Using a skill clears its armed flag, sets its pressed flag and count, blocks movement
 * through canMove, and removes the highlights that CreateSelectFX put on the neighbouring cards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class CardManager : MonoBehaviour
{	
	/// <summary>
	/// The long-press check comes first and returns when it fires, so showing info uses up that
	/// call. Any skill use, any armed skill, or a tap whose collider has no BaseCard also returns
	/// early, and then the swipe branches below are not reached in that call.
	/// </summary>
	private  void CheckInputs ()
	{
		// When tap2 is set, the method raycasts at the touch start point. A hit on a non-hero
		// BaseCard while isBlind is false arms the long-press timer and stores the card's type.
		if (MyInputManager.Instance.tap2)
		{
			// The screen point becomes a world point and is flattened to 2D. A 2D raycast reports
			// colliders that overlap its origin, so this finds the card under the touch.
			Vector3 vector = Camera.main.ScreenToWorldPoint((Vector3)MyInputManager.Instance.startTouch);
			Vector2 rayPos = new Vector2(vector.x, vector.y);
			RaycastHit2D raycastHit2D = Physics2D.Raycast(rayPos, Camera.main.transform.forward);
			if (raycastHit2D.collider != null)
			{
				BaseCard component = raycastHit2D.transform.GetComponent<BaseCard>();
				if (component != null && !isBlind)
				 {
					 // Hero cards never start a long-press, so no info opens for them.
					 if(component.type != HERO_ID)
					 {
						needtapcalk = true;
						longtapcount = 0f;
						taptype = component.type;
					 }
				}
			}
			
		}
		if (needtapcalk)
		  {
			 // Unscaled time keeps the timer running even when Time.timeScale is 0. At 60 calls
			 // per second each call adds about 0.0167, so about 48 calls pass 0.8.
			 longtapcount += Time.unscaledDeltaTime;
			 // A taptype of 0 means nothing is pending. Resetting it and needtapcalk below makes
			 // the info open only once per press.
			 if (longtapcount > 0.8f && taptype != 0)
			 {
				longtapcount = 0f;
			    needtapcalk = false;
				HideUI();
				ShowInfo(taptype);
				taptype = 0;
				return;
			 }
		  }
		// A tap cancels any pending long-press, so the info opens only if 0.8 s pass before a tap
		// is reported.
		if(MyInputManager.Instance.tap)
		{
			needtapcalk = false;
			longtapcount = 0f;
			taptype = 0;
		}
		// Tap handling works only while canMove is true, which skill use sets to false.
		if (MyInputManager.Instance.tap && canMove)
		{
			Vector3 vector = Camera.main.ScreenToWorldPoint((Vector3)MyInputManager.Instance.startTouch);
			Vector2 rayPos = new Vector2(vector.x, vector.y);
			RaycastHit2D raycastHit2D = Physics2D.Raycast(rayPos, Camera.main.transform.forward);
			if (raycastHit2D.collider != null)
			{
				BaseCard component = raycastHit2D.transform.GetComponent<BaseCard>();
				if (component == null)
				{
					// A collider without a BaseCard ends the whole method, so swipes are also
					// ignored in this call.
					return;
				}
				// The card's own grid coordinates are compared with playerx and playery to decide
				// adjacency.
				int curx = component.curx;
				int cury = component.cury;
				// Skill availability differs by hero: heroes 1 and 4 check both skills, hero 2
				// only skill2, and heroes 3 and 5 only skill1. Skill1 is checked before skill2, so
				// if both are armed, skill1 is used.
				if(currentHero == 1)
				{
					if (skill1Active)
					{
						// Adjacency means exactly one step along x or along y, never diagonal.
						// With the player at (1,1), the cells (0,1), (2,1), (1,0) and (1,2) pass
						// and (2,2) fails.
						bool flag = false;
						if (cury == playery)
						{
							if (curx == playerx - 1 || curx == playerx + 1)
							{
								flag = true;
							}
						}
						if (curx == playerx)
						{
							if (cury == playery - 1 || cury == playery + 1)
							{
								flag = true;
							}
						}
						if (flag)
						{
							skill1Active = false;
							skill1hero1.HitCard(curx, cury);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						// The return happens even when the tapped card is not adjacent. While a
						// skill is armed, taps never move the player; they either spend the skill
						// or do nothing.
						return;
					}
					if (skill2Active)
					{
						bool flag = false;
						if (cury == playery)
						{
							if (curx == playerx - 1 || curx == playerx + 1)
							{
								flag = true;
							}
						}
						if (curx == playerx)
						{
							if (cury == playery - 1 || cury == playery + 1)
							{
								flag = true;
							}
						}
						if (flag)
						{
							skill2Active = false;
							skill2hero1.HitCard(curx, cury);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 2)
				{
					if (skill2Active)
					{
						bool flag = false;
						if (cury == playery)
						{
							if (curx == playerx - 1 || curx == playerx + 1)
							{
								flag = true;
							}
						}
						if (curx == playerx)
						{
							if (cury == playery - 1 || cury == playery + 1)
							{
								flag = true;
							}
						}
						if (flag)
						{
							skill2Active = false;
							skill2hero2.HitCard(curx, cury);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 3)
				{
					if (skill1Active)
					{
						bool flag = false;
						if (cury == playery)
						{
							if (curx == playerx - 1 || curx == playerx + 1)
							{
								flag = true;
							}
						}
						if (curx == playerx)
						{
							if (cury == playery - 1 || cury == playery + 1)
							{
								flag = true;
							}
						}
						if (flag)
						{
							skill1Active = false;
							skill1hero3.HitCard(curx, cury);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 4)
				{
					if (skill1Active)
					{
						bool flag = false;
						if (cury == playery)
						{
							if (curx == playerx - 1 || curx == playerx + 1)
							{
								flag = true;
							}
						}
						if (curx == playerx)
						{
							if (cury == playery - 1 || cury == playery + 1)
							{
								flag = true;
							}
						}
						if (flag)
						{
							skill1Active = false;
							skill1hero4.HitCard(curx, cury);
							skill1Pressed = true;
							canMove = false;
							// Hero 4's first skill sets a longer count than the others: 2, or 2.6
							// when values.hero4CurAxe is 2.
							skill1Count = 2f;
							if(values.hero4CurAxe == 2)
							{
								skill1Count = 2.6f;
							}
							DestroySelectFX();
						}
						return;
					}
					if (skill2Active)
					{
						bool flag = false;
						if (cury == playery)
						{
							if (curx == playerx - 1 || curx == playerx + 1)
							{
								flag = true;
							}
						}
						if (curx == playerx)
						{
							if (cury == playery - 1 || cury == playery + 1)
							{
								flag = true;
							}
						}
						if (flag)
						{
							skill2Active = false;
							skill2hero4.HitCard(curx, cury);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				// This is reached when the hero has no matching armed skill; hero 5 is handled the
				// same way as the else-if branches above.
				if(currentHero == 5)
				{
					if (skill1Active)
					{
						bool flag = false;
						if (cury == playery)
						{
							if (curx == playerx - 1 || curx == playerx + 1)
							{
								flag = true;
							}
						}
						if (curx == playerx)
						{
							if (cury == playery - 1 || cury == playery + 1)
							{
								flag = true;
							}
						}
						if (flag)
						{
							skill1Active = false;
							skill1hero5.HitCard(curx, cury);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				// The tapped card must differ from the player's cell and be at most one step away
				// in x. Only exact orthogonal neighbours move the player. With the player at
				// (1,1), (0,1) gives SwipeUp, (2,1) SwipeDown, (1,2) SwipeRight and (1,0)
				// SwipeLeft, while (0,2) and (1,3) do nothing.
				if ((Mathf.Abs(playerx-curx) != 0 || Mathf.Abs(playery-cury) != 0) && Mathf.Abs(playerx-curx) <= 1)
				{
					if(playery-cury == 0)
					{
						if(playerx>curx)
						{
							SwipeUp();
						}
						else if(playerx<curx)
						{
							SwipeDown();
						}
					}
					else if(Mathf.Abs(playery-cury) == 1 && playerx == curx)
					{
						if(playery<cury)
						{
							SwipeRight();
						}
						else if(playery>cury)
						{
							SwipeLeft();
						}
					}
				}
			}
		}
		// These are the largest valid x and y indices: 0..2 in gameMode 1, giving a 3×3 grid, and
		// 0..3 otherwise, giving 4×4. They bound the down and right skill targets the same way
		// CreateSelectFX bounds its highlights.
		int num = (gameMode == 1) ? 2 : 3;
		int num2 = (gameMode == 1) ? 2 : 3;
			// The else-if chain handles only the first set direction in the order up, down, right,
			// left. Every swipe also cancels a pending long-press.
			if (MyInputManager.Instance.swipeUp && canMove)
			{
				needtapcalk = false;
				longtapcount = 0f;
				taptype = 0;
				if(currentHero == 1)
				{
					if (skill1Active)
					{
						// A swipe aims the armed skill at the neighbour in the swipe's direction.
						// If that cell is off the grid, the skill stays armed and nothing happens,
						// because the branch still returns.
						if (playerx - 1 >= 0)
						{
							skill1Active = false;
							skill1hero1.HitCard(playerx - 1, playery);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
					if (skill2Active)
					{
						if (playerx - 1 >= 0)
						{
							skill2Active = false;
							skill2hero1.HitCard(playerx - 1, playery);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 2)
				{
					if (skill2Active)
					{
						if (playerx - 1 >= 0)
						{
							skill2Active = false;
							skill2hero2.HitCard(playerx - 1, playery);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 3)
				{
					if (skill1Active)
					{
						if (playerx - 1 >= 0)
						{
							skill1Active = false;
							skill1hero3.HitCard(playerx - 1, playery);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 4)
				{
					if (skill1Active)
					{
						if (playerx - 1 >= 0)
						{
							skill1Active = false;
							skill1hero4.HitCard(playerx - 1, playery);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 2f;
							if(values.hero4CurAxe == 2)
							{
								skill1Count = 2.6f;
							}
							DestroySelectFX();
						}
						return;
					}
					if (skill2Active)
					{
						if (playerx - 1 >= 0)
						{
							skill2Active = false;
							skill2hero4.HitCard(playerx - 1, playery);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 5)
				{
					if (skill1Active)
					{
						if (playerx - 1 >= 0)
						{
							skill1Active = false;
							skill1hero5.HitCard(playerx - 1, playery);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				// The player moves only when no skill branch returned, meaning no relevant skill
				// was armed for this hero.
				SwipeUp();
			}
			else if (MyInputManager.Instance.swipeDown && canMove)
			{
				needtapcalk = false;
				longtapcount = 0f;
				taptype = 0;
				if(currentHero == 1)
				{
					if (skill1Active)
					{
						// A downward target is x+1, so it must not exceed num. For example, when
						// num is 2, a player at x=2 cannot aim down.
						if (playerx + 1 <= num)
						{
							skill1Active = false;
							skill1hero1.HitCard(playerx + 1, playery);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
					if (skill2Active)
					{
						if (playerx + 1 <= num)
						{
							skill2Active = false;
							skill2hero1.HitCard(playerx + 1, playery);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 2)
				{
					if (skill2Active)
					{
						if (playerx + 1 <= num)
						{
							skill2Active = false;
							skill2hero2.HitCard(playerx + 1, playery);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 3)
				{
					if (skill1Active)
					{
						if (playerx + 1 <= num)
						{
							skill1Active = false;
							skill1hero3.HitCard(playerx + 1, playery);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 4)
				{
					if (skill1Active)
					{
						if (playerx + 1 <= num)
						{
							skill1Active = false;
							skill1hero4.HitCard(playerx + 1, playery);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 2f;
							if(values.hero4CurAxe == 2)
							{
								skill1Count = 2.6f;
							}
							DestroySelectFX();
						}
						return;
					}
					if (skill2Active)
					{
						if (playerx + 1 <= num)
						{
							skill2Active = false;
							skill2hero4.HitCard(playerx + 1, playery);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 5)
				{
					if (skill1Active)
					{
						if (playerx + 1 <= num)
						{
							skill1Active = false;
							skill1hero5.HitCard(playerx + 1, playery);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				SwipeDown();
			}
			else if (MyInputManager.Instance.swipeRight && canMove)
			{
				needtapcalk = false;
				longtapcount = 0f;
				taptype = 0;
				if(currentHero == 1)
				{
					if (skill1Active)
					{
						// A rightward target is y+1, checked against num2, the largest y index.
						if (playery + 1 <= num2)
						{
							skill1Active = false;
							skill1hero1.HitCard(playerx, playery + 1);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
					if (skill2Active)
					{
						if (playery + 1 <= num2)
						{
							skill2Active = false;
							skill2hero1.HitCard(playerx, playery + 1);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 2)
				{
					if (skill2Active)
					{
						if (playery + 1 <= num2)
						{
							skill2Active = false;
							skill2hero2.HitCard(playerx, playery + 1);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 3)
				{
					if (skill1Active)
					{
						if (playery + 1 <= num2)
						{
							skill1Active = false;
							skill1hero3.HitCard(playerx, playery + 1);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 4)
				{
					if (skill1Active)
					{
						if (playery + 1 <= num2)
						{
							skill1Active = false;
							skill1hero4.HitCard(playerx, playery + 1);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 2f;
							if(values.hero4CurAxe == 2)
							{
								skill1Count = 2.6f;
							}
							DestroySelectFX();
						}
						return;
					}
					if (skill2Active)
					{
						if (playery + 1 <= num2)
						{
							skill2Active = false;
							skill2hero4.HitCard(playerx, playery + 1);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 5)
				{
					if (skill1Active)
					{
						if (playery + 1 <= num2)
						{
							skill1Active = false;
							skill1hero5.HitCard(playerx, playery + 1);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				SwipeRight();
			}
			else if (MyInputManager.Instance.swipeLeft && canMove)
			{
				needtapcalk = false;
				longtapcount = 0f;
				taptype = 0;
				if(currentHero == 1)
				{
					if (skill1Active)
					{
						// A leftward target is y-1, so y must stay at or above 0.
						if (playery - 1 >= 0)
						{
							skill1Active = false;
							skill1hero1.HitCard(playerx, playery - 1);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
					if (skill2Active)
					{
						if (playery - 1 >= 0)
						{
							skill2Active = false;
							skill2hero1.HitCard(playerx, playery - 1);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 2)
				{
					if (skill2Active)
					{
						if (playery - 1 >= 0)
						{
							skill2Active = false;
							skill2hero2.HitCard(playerx, playery - 1);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 3)
				{
					if (skill1Active)
					{
						if (playery - 1 >= 0)
						{
							skill1Active = false;
							skill1hero3.HitCard(playerx, playery - 1);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 4)
				{
					if (skill1Active)
					{
						if (playery - 1 >= 0)
						{
							skill1Active = false;
							skill1hero4.HitCard(playerx, playery - 1);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 2f;
							if(values.hero4CurAxe == 2)
							{
								skill1Count = 2.6f;
							}
							DestroySelectFX();
						}
						return;
					}
					if (skill2Active)
					{
						if (playery - 1 >= 0)
						{
							skill2Active = false;
							skill2hero4.HitCard(playerx, playery - 1);
							skill2Pressed = true;
							canMove = false;
							skill2Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				else if(currentHero == 5)
				{
					if (skill1Active)
					{
						if (playery - 1 >= 0)
						{
							skill1Active = false;
							skill1hero5.HitCard(playerx, playery - 1);
							skill1Pressed = true;
							canMove = false;
							skill1Count = 1f;
							DestroySelectFX();
						}
						return;
					}
				}
				// With no armed skill for this hero, the left swipe becomes a normal move.
				SwipeLeft();
			}
	}

	/// <summary>
	/// Puts a selectFX instance as a child of each existing neighbour of the player's cell. The
	/// instances are kept in four fields so that DestroySelectFX can remove them when a skill is
	/// used.
	/// </summary>
	public void CreateSelectFX()
	{
		// These use the same 2 or 3 index bounds as the input checks, so the highlighted cells
		// match the ones a skill can target.
		int num = (gameMode == 1) ? 2 : 3;
		int num2 = (gameMode == 1) ? 2 : 3;
		// Each bounds test comes before the array access, and && short-circuits, so edge cells
		// never index outside cards. Empty slots get no highlight.
		if (playerx - 1 >= 0 && cards[playerx - 1, playery] != null)
		{
			// Creating the highlight as a child of the card's transform makes it follow that card.
			selectFXup = Instantiate(selectFX, cards[playerx - 1, playery].transform);
		}
		if (playerx + 1 <= num && cards[playerx + 1, playery] != null)
		{
			selectFXdown = Instantiate(selectFX, cards[playerx + 1, playery].transform);
		}
		if (playery - 1 >= 0 && cards[playerx, playery - 1] != null)
		{
			selectFXLeft = Instantiate(selectFX, cards[playerx, playery - 1].transform);
		}
		if (playery + 1 <= num2 && cards[playerx, playery + 1] != null)
		{
			selectFXRight = Instantiate(selectFX, cards[playerx, playery + 1].transform);
		}
	}

	/// <summary>
	/// Destroys whichever of the four highlights exist. The fields are not set to null, but Unity's
	/// == null check is true for objects already destroyed, so calls in later frames skip them.
	/// </summary>
	public void DestroySelectFX()
	{
		if (selectFXup != null)
		{
			Destroy(selectFXup);
		}
		if (selectFXdown != null)
		{
			Destroy(selectFXdown);
		}
		if (selectFXLeft != null)
		{
			Destroy(selectFXLeft);
		}
		if (selectFXRight != null)
		{
			Destroy(selectFXRight);
		}
	}

}
