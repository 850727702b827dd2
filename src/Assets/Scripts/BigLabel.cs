using UnityEngine;

public class BigLabel : MonoBehaviour {

	public int value;
	public bool isDamage;
	public bool isArmor;

	// the Labels beside it shows the number with its frames; then the label goes
	void Start() {
		Labels label = GetComponent<Labels>();
		label.needNumbers = true;
		label.numbers = value;
		label.isDamage = isDamage;
		label.isArmor = isArmor;
		// The object is removed after one second, whatever the Labels component is still showing.
		Destroy(gameObject, 1f);
	}
}
