using UnityEngine;

/// <summary>
/// Flies from its spawn point to board cell (targetX, targetY) over FLY_TIME seconds, then resolves
/// exactly one hit and destroys itself.
/// </summary>
public class PSFollowPath : MonoBehaviour {

	public int direction;
	public int value;
	public int targetX;
	public int targetY;

	const float FLY_TIME = 0.3f;
	Vector3 startPos;
	Vector3 targetPos;
	float flyCount = 0f;
	bool hasHit = false;

	void Start() {
		startPos = transform.position;
		targetPos = startPos;
		// An off-board target keeps targetPos at startPos, so the ball stays where it is and later
		// counts itself off in HitCard.
		if(InBoard()) {
			targetPos = CardManager.Instance.cardPositions[targetX, targetY];
		}
	}

	bool InBoard() {
		return targetX >= 0 && targetY >= 0 && targetX < CardManager.Instance.maxi && targetY < CardManager.Instance.maxj;
	}

	void Update() {
		if(hasHit) {
			return;
		}
		flyCount += Time.deltaTime;
		transform.position = Vector3.Lerp(startPos, targetPos, flyCount / FLY_TIME);
		if(flyCount >= FLY_TIME) {
			hasHit = true;
			HitCard();
			Destroy(gameObject);
		}
	}

	// a card that takes the fireball counts fballsLeft down itself (at once, or through DestroyCard when it burns);
	// when no card can take it, the ball counts itself off so isOnFire can clear
	void HitCard() {
		CardManager cardManager = CardManager.Instance;
		BaseCard card = null;
		// InBoard is tested first so the array reads never go out of range.
		if(InBoard() && cardManager.cards[targetX, targetY] != null && cardManager.slotsState[targetX, targetY]) {
			card = cardManager.cards[targetX, targetY].GetComponent<BaseCard>();
		}
		if(card == null || card.type == CardManager.HERO_ID) {
			cardManager.fballsLeft -= 1;
			return;
		}
		card.ReceiveFireball(card.value - value);
	}
}
