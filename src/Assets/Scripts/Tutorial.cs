/*
 * Steps a Spine-animated tutorial forward on each new touch. Each step replays a "start" animation
 * on track 0 and jumps a frozen "labels" track to the caption time for that step and language.
 * Start needs the SceneController, MyInputManager, CardManager and AudioManager instances to
 * exist, since Start and Update read them. After the sixth step the object destroys itself and
 * tells CardManager to hide the tutorial.
 */
using UnityEngine;
using Spine.Unity;

public class Tutorial : MonoBehaviour {
	public GameObject arrows;
	private SkeletonAnimation skanim;
	private GameValues values;

	/// <summary>
	/// Current step, from 1 to 6; each touch handled in Update advances it by one.
	/// </summary>
	private int cur_state = 1;

	private float l_frame1;
	private float l_frame2;
	private float l_frame3;
	private float l_frame4;
	private float l_frame5;
	private float l_frame6;

	private Spine.TrackEntry labelsTrack;

	/// <summary>
	/// Picks five caption times on the labels track for the language in GameValues. A language that
	/// matches none of them leaves the five times at 0, and the sixth time is the same for every
	/// language.
	/// </summary>
	private void SetLang () {
		if (values.cur_lang == "en") {
			//en
			l_frame1 = 0;
			l_frame2 = 0.053333335f;
			l_frame3 = 0.086666666f;
			l_frame4 = 0.12f;
			l_frame5 = 0.15333334f;
		}
		else if (values.cur_lang == "ua") {
			//ua
			l_frame1 = 0.18666667f;
			l_frame2 = 0.22f;
			l_frame3 = 0.25333333f;
			l_frame4 = 0.2866667f;
			l_frame5 = 0.32000002f;
		}
		else if (values.cur_lang == "ru") {
			//ru
			l_frame1 = 0.35333335f;
			l_frame2 = 0.3866667f;
			l_frame3 = 0.42000002f;
			l_frame4 = 0.45333335f;
			l_frame5 = 0.48666668f;
		}
		else if (values.cur_lang == "pl") {
			//pl
			l_frame1 = 0.52000004f;
			l_frame2 = 0.55333334f;
			l_frame3 = 0.5866667f;
			l_frame4 = 0.62f;
			l_frame5 = 0.65333337f;
		}
		else if (values.cur_lang == "sp") {
			//sp
			l_frame1 = 0.68666667f;
			l_frame2 = 0.72f;
			l_frame3 = 0.75333333f;
			l_frame4 = 0.7866667f;
			l_frame5 = 0.82f;
		}
		else if (values.cur_lang == "sb") {
			//sb
			l_frame1 = 0.85333335f;
			l_frame2 = 0.88666666f;
			l_frame3 = 0.92f;
			l_frame4 = 0.9533333f;
			l_frame5 = 0.9866667f;
		}
		else if (values.cur_lang == "fn") {
			//fn
			l_frame1 = 1.02f;
			l_frame2 = 1.0533334f;
			l_frame3 = 1.0866666f;
			l_frame4 = 1.12f;
			l_frame5 = 1.1533333f;
		}
		else if (values.cur_lang == "pt") {
			//pt
			l_frame1 = 1.1866666f;
			l_frame2 = 1.2199999f;
			l_frame3 = 1.2533333f;
			l_frame4 = 1.2866666f;
			l_frame5 = 1.3199999f;
		}
		else if (values.cur_lang == "ro") {
			//ro
			l_frame1 = 1.3533332f;
			l_frame2 = 1.3866667f;
			l_frame3 = 1.42f;
			l_frame4 = 1.4533333f;
			l_frame5 = 1.4866666f;
		}
		else if (values.cur_lang == "it") {
			//it
			l_frame1 = 1.52f;
			l_frame2 = 1.5533333f;
			l_frame3 = 1.5866666f;
			l_frame4 = 1.62f;
			l_frame5 = 1.6533333f;
		}
		l_frame6 = 1.6866666f;
	}

	void Start () {
		skanim = GetComponent<SkeletonAnimation> ();
		values = SceneController.Instance.GetComponent <GameValues> ();
		SetLang ();
		// A TimeScale of 0 keeps the labels track still, so setting TrackTime alone selects which
		// caption is shown.
		labelsTrack = skanim.AnimationState.SetAnimation (1, "labels", false);
		labelsTrack.TimeScale = 0;
		labelsTrack.TrackTime = l_frame1;
	}

	void Update () {
		if (MyInputManager.Instance.tap2) {
			AudioManager.instance.PlaySound ("Click");
			if (cur_state == 1) {
				cur_state++;
				skanim.AnimationState.SetAnimation (0, "start", false);
				labelsTrack.TrackTime = l_frame2;
				if (CardManager.Instance.gameMode == 2) {
					// In game mode 2 the arrows move to another position before being shown.
					arrows.transform.localPosition = new Vector3 (-0.83f, -3.59f, 0f);
				}
				arrows.SetActive (true);
			} //--1
			else if (cur_state == 2) {
				cur_state++;
				skanim.AnimationState.SetAnimation (0, "start", false);
				labelsTrack.TrackTime = l_frame3;
				arrows.SetActive (false);
			} //--2
			else if (cur_state == 3) {
				cur_state++;
				skanim.AnimationState.SetAnimation (0, "start", false);
				labelsTrack.TrackTime = l_frame4;
			} //--3
			else if (cur_state == 4) {
				cur_state++;
				skanim.AnimationState.SetAnimation (0, "start", false);
				// Step 4 shows the shared sixth caption time, and step 5 shows the language's
				// fifth one.
				labelsTrack.TrackTime = l_frame6;
			} //--4
			else if (cur_state == 5) {
				cur_state++;
				skanim.AnimationState.SetAnimation (0, "start", false);
				labelsTrack.TrackTime = l_frame5;
			} //--5
			else if (cur_state == 6) {
				// Unity defers destruction until the end of the frame, so HideTutorial below still
				// runs.
				Destroy (this.gameObject);
				CardManager.Instance.HideTutorial ();
			} //--6
		}
	}
}
