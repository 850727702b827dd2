using UnityEngine;

public class Subemit : MonoBehaviour {

	public int value;
	public int targetX;
	public int targetY;
	public int prevX;
	public int prevY;

	float strikeCount = 0.2f;
	bool hasStruck = false;

	/// <summary>
	/// Waits 0.2 s, strikes exactly once, then is destroyed 0.3 s later.
	/// </summary>
	void Update() {
		if(hasStruck) {
			return;
		}
		if(strikeCount > 0) {
			strikeCount -= Time.deltaTime;
			return;
		}
		hasStruck = true;
		Strike();
		Destroy(gameObject, 0.3f);
	}

	bool HasCard(int _x, int _y) {
		CardManager cardManager = CardManager.Instance;
		if(_x < 0 || _y < 0 || _x >= cardManager.maxi || _y >= cardManager.maxj) {
			return false;
		}
		if(_x == cardManager.playerx && _y == cardManager.playery) {
			return false;
		}
		// Off-grid cells and the player's cell never count; a card needs both an object and a set
		// slot.
		return cardManager.cards[_x, _y] != null && cardManager.slotsState[_x, _y];
	}

	// each strike counts one of lightsLeft off; while some are left, the lightning jumps on from the struck card
	void Strike() {
		CardManager cardManager = CardManager.Instance;
		cardManager.lightsLeft -= 1;
		if(HasCard(targetX, targetY)) {
			BaseCard card = cardManager.cards[targetX, targetY].GetComponent<BaseCard>();
			card.ReceiveLightning(card.value - value);
		}
		// With no neighbour to jump to, lightsLeft is zeroed so the chain stops.
		if(cardManager.lightsLeft > 0 && !ChainLightning()) {
			cardManager.lightsLeft = 0;
		}
	}

	bool ChainLightning() {
		CardManager cardManager = CardManager.Instance;
		int[] dx = { -1, 1, 0, 0 };
		int[] dy = { 0, 0, -1, 1 };
		GameObject[] prefabs = { cardManager.lightningUp, cardManager.lightningDown, cardManager.lightningLeft, cardManager.lightningRight };
		// The first direction is random, then all four are tried in turn; only the cell just left
		// is skipped, so a chain may revisit earlier cards.
		int start = Random.Range(0, 4);
		for(int i = 0; i < 4; i++) {
			int d = (start + i) % 4;
			int nx = targetX + dx[d];
			int ny = targetY + dy[d];
			if((nx == prevX && ny == prevY) || !HasCard(nx, ny)) {
				continue;
			}
			AudioManager.instance.PlaySound("Electric");
			GameObject light = Instantiate(prefabs[d]);
			light.transform.position += cardManager.cardPositions[targetX, targetY];
			Subemit subemit = light.GetComponent<Subemit>();
			subemit.value = value;
			subemit.targetX = nx;
			subemit.targetY = ny;
			subemit.prevX = targetX;
			subemit.prevY = targetY;
			return true;
		}
		return false;
	}
}
