using UnityEngine;

public class ArtefactsSmall : MonoBehaviour {

	public GameObject[] icons;

	GameValues values;

	void Start() {
		UpdateArtefacts();
	}

	/// <summary>
	/// Public so the icons can be refreshed later. values is fetched on first use, so this also
	/// works before Start has run.
	/// </summary>
	public void UpdateArtefacts() {
		if(values == null) {
			values = SceneController.Instance.GetComponent<GameValues>();
		}
		bool[] held = {
			values.artefact1, values.artefact2, values.artefact3, values.artefact4,
			values.artefact5, values.artefact6, values.artefact7, values.artefact8,
			values.artefact9, values.artefact10, values.artefact11, values.artefact12,
			values.artefact13, values.artefact14, values.artefact15, values.artefact16
		};
		// Bounded by both lengths. Icons past the 16 artefacts are left untouched, and a shorter
		// icon array skips the rest.
		for(int i = 0; i < icons.Length && i < held.Length; i++) {
			icons[i].SetActive(held[i]);
		}
	}
}
