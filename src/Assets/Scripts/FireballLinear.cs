using UnityEngine;

public class FireballLinear : MonoBehaviour {

	public Vector3 targetDirection;
	public int targetX;
	public int targetY;

	const float FLY_TIME = 0.3f;
	const int DAMAGE = 2;
	Vector3 startPos;
	float flyCount = 0f;
	bool hasHit = false;

	void Start() {
		startPos = transform.position;
	}

	void Update() {
		if(hasHit) {
			return;
		}
		flyCount += Time.deltaTime;
		// Lerp clamps t to 1, so a flyCount past FLY_TIME still ends exactly at targetDirection.
		transform.position = Vector3.Lerp(startPos, targetDirection, flyCount / FLY_TIME);
		if(flyCount >= FLY_TIME) {
			hasHit = true;
			HitCard();
			CardManager.Instance.waitFireArt = false;
			Destroy(gameObject);
		}
	}

	void HitCard() {
		CardManager cardManager = CardManager.Instance;
		// Skips empty slots and slots whose card has not settled.
		if(cardManager.cards[targetX, targetY] == null || !cardManager.slotsState[targetX, targetY]) {
			return;
		}
		BaseCard card = cardManager.cards[targetX, targetY].GetComponent<BaseCard>();
		if(card == null || card.type == CardManager.HERO_ID) {
			return;
		}
		AudioManager.instance.PlaySound("Fire");
		// ReceiveDamage takes the resulting value, not the damage, so a card at 5 gets 3.
		card.ReceiveDamage(card.value - DAMAGE, targetX, targetY);
	}
}
