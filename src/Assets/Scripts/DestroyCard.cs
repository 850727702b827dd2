using UnityEngine;

public class DestroyCard : MonoBehaviour {

	public int targetX;
	public int targetY;
	public int targetType;
	public bool isFire;

	float dissolveCount = 0.5f;

	// the card burnt or struck at (targetX, targetY) dissolves; then its replacement comes in
	void Update() {
		if(dissolveCount > 0) {
			dissolveCount -= Time.deltaTime;
			return;
		}
		CardManager.Instance.AddCardToList(targetX, targetY, targetType, false);
		if(isFire) {
			isFire = false;
			CardManager.Instance.fballsLeft -= 1;
		}
		Destroy(gameObject);
		enabled = false;
	}
}
