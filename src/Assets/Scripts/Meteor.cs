using UnityEngine;
using System.Collections.Generic;

public class Meteor : MonoBehaviour {

	/// <summary>
	/// Seconds for the drop from the start offset onto the target cell.
	/// </summary>
	const float FALL_TIME = 0.5f;
	/// <summary>
	/// Start offset from the target cell: 2 units right and 6 up.
	/// </summary>
	readonly Vector3 fallFrom = new Vector3(2f, 6f, 0f);
	BaseCard target;
	Vector3 targetPos;
	float fallCount = 0f;
	bool hasHit = false;

	// "Calls down a meteor at random enemy"
	void Start() {
		// With no resting enemy, target stays null and the first Update ends the meteor at once
		// without damage.
		target = PickTarget();
		if(target != null) {
			targetPos = CardManager.Instance.cardPositions[target.curx, target.cury];
			transform.position = targetPos + fallFrom;
		}
	}

	BaseCard PickTarget() {
		CardManager cardManager = CardManager.Instance;
		List<BaseCard> enemies = new List<BaseCard>();
		for(int x = 0; x < cardManager.maxi; x++) {
			for(int y = 0; y < cardManager.maxj; y++) {
				BaseCard card = cardManager.cards[x, y] != null ? cardManager.cards[x, y].GetComponent<BaseCard>() : null;
				if(Rests(card)) {
					enemies.Add(card);
				}
			}
		}
		// Random.Range with ints excludes the upper bound, so every index in the list can be
		// picked.
		return enemies.Count > 0 ? enemies[Random.Range(0, enemies.Count)] : null;
	}

	// a live enemy that rests in its own cell, not one still sliding in
	bool Rests(BaseCard card) {
		CardManager cardManager = CardManager.Instance;
		return card != null && IsEnemy(card.type) && card.value > 0 && !card.needMove
			&& cardManager.cards[card.curx, card.cury] == card.gameObject && cardManager.slotsState[card.curx, card.cury];
	}

	bool IsEnemy(int _type) {
		return _type == CardManager.BOSS1_ID || _type == CardManager.BOSS2_ID || _type == CardManager.BOSS3_ID || _type == CardManager.BOSS4_ID || _type == CardManager.EGGS_ID
			|| _type == CardManager.ICE_ENEMY_ID || _type == CardManager.MONSTER_EYE_ID || _type == CardManager.BOSS_GOBLIN_ID || _type == CardManager.PUDGE_ENEMY_ID
			|| _type == CardManager.SHAMAN_ENEMY_ID || _type == CardManager.SKELETON1_ID || _type == CardManager.SKELETON2_ID || _type == CardManager.SPIDER_ID || _type == CardManager.BEE_NEST
			|| _type == CardManager.GOBLIN1_ID || _type == CardManager.BOSS5_ID || _type == CardManager.IMP_ENEMY_ID || _type == CardManager.CRYSTAL_ENEMY_ID;
	}

	void Update() {
		if(hasHit) {
			return;
		}
		if(target != null) {
			fallCount += Time.deltaTime;
			// Lerp clamps its fraction to 1, so once FALL_TIME has passed the meteor sits exactly
			// on the cell; at 0.25 s it is halfway down.
			transform.position = Vector3.Lerp(targetPos + fallFrom, targetPos, fallCount / FALL_TIME);
			if(fallCount < FALL_TIME) {
				return;
			}
			// the target may have started sliding while the meteor fell
			if(!Rests(target)) {
				target = PickTarget();
			}
		}
		if(target != null) {
			AudioManager.instance.PlaySound("Explosion");
			// ReceiveDamage takes the resulting value, not the amount: value 5 with meteor damage
			// 3 passes 2, and anything at or below 0 kills.
			target.ReceiveDamage(target.value - CardManager.Instance.l_meteorDamage, target.curx, target.cury);
		}
		// Set before the delayed Destroy so the remaining 0.3 s of frames cannot hit again.
		hasHit = true;
		CardManager.Instance.canMeteorOff = true;
		Destroy(gameObject, 0.3f);
	}
}
