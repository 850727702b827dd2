/*
 * Shows the end-of-run popup: on start it plays a sound, freezes two Spine tracks whose poses are
 * chosen only by their TrackTime, fills the stats from CardManager and localizes the labels. Each
 * frame, Update raycasts a tap. The exit button may show an interstitial ad on every fourth close,
 * then destroys the popup and changes the scene. The x2 button either grants the bonus directly
 * under NO_ADS or shows a rewarded ad that reports back through HandleShowResult. canClose and
 * canBonus let each button act at most once per popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Spine.Unity;
using Spine;

public class EndGameMenu : MonoBehaviour {

	[SerializeField]
	public GameObject background;

	[SerializeField]
	public Font enFont;
	[SerializeField]
	public Font ruFont;

	[SerializeField]
	public Text labels;
	[SerializeField]
	public Text labels2;

	[SerializeField]
	public Text level;
	[SerializeField]
	public Text score;
	[SerializeField]
	public Text bossesKilled;
	[SerializeField]
	public Text goldEarned;
	[SerializeField]
	public Text crystalsEarned;

	/// <summary>
	/// Fetched from SceneController in Start; SetLang, Update and HandleShowResult all read or
	/// write it, so none of them may run before Start.
	/// </summary>
	GameValues values;

	SkeletonAnimation skanim;

	/// <summary>
	/// Both tracks never advance, so the pose they show is picked only by where TrackTime is set.
	/// </summary>
	TrackEntry btnLabelTrack;
	TrackEntry btnStateTrack;

	/// <summary>
	/// Cleared on the first accepted tap so repeated taps on the same button do nothing.
	/// </summary>
	bool canClose=true;
	bool canBonus=true;


	void Start() {
		AudioManager.instance.PlaySound("Popup");
		values = SceneController.Instance.GetComponent<GameValues>();

		skanim = GetComponent<SkeletonAnimation>();
		// Tracks 1 and 2 are set with TimeScale 0, so the animations stay on the pose at the given
		// TrackTime instead of playing.
		btnLabelTrack = skanim.AnimationState.SetAnimation(1, "btn_label", false);
		btnLabelTrack.TimeScale = 0;
		btnStateTrack = skanim.AnimationState.SetAnimation(2, "btn_state", false);
		btnStateTrack.TimeScale = 0;
		btnStateTrack.TrackTime = 0;

		// With no rewarded ad ready, the bonus is disabled up front, and the state track is moved
		// to the same time that a used bonus gets in Update, so both cases look alike.
		if(!Advertisement.IsReady("rewardedVideo")) {
			canBonus = false;
			btnStateTrack.TrackTime = 1.6f / 30f;
		}

		// Must come after btnLabelTrack is created, because SetLang writes its TrackTime.
		SetLang();
		level.text = CardManager.Instance.currentLevel.ToString();
		score.text = CardManager.Instance.cur_score.ToString();
		bossesKilled.text = CardManager.Instance.bosses_killed.ToString();
		goldEarned.text = CardManager.Instance.curCoins.ToString();
		crystalsEarned.text = CardManager.Instance.curCrystals.ToString();
	}

	/// <summary>
	/// Compares cur_lang exactly; an unlisted code leaves the fonts and texts as set in the scene
	/// and the label track at time 0. Only "en" uses enFont.
	/// </summary>
	void SetLang() {
		if(values.cur_lang == "en") {
			labels.font = enFont;
			labels2.font = enFont;

			labels.text = "Level:\nScore:\nBosses:";
			labels2.text = "Gold:\nCrystals:";

			btnLabelTrack.TrackTime = 0;
		}
		else if(values.cur_lang == "ua") {
			labels.font = ruFont;
			labels2.font = ruFont;

			labels.text = "Рівень:\nОчки:\nБоси:";
			labels2.text = "Золото:\nКристали:";

			// The label track time is 1.6/30 for "ua", 2.6/30 for "ru" and 0 for every other
			// listed language.
			btnLabelTrack.TrackTime = 1.6f / 30f;
		}
		else if(values.cur_lang == "ru") {
			labels.font = ruFont;
			labels2.font = ruFont;

			labels.text = "Уровень:\nОчки:\nБоссы:";
			labels2.text = "Золото:\nКристаллы:";

			btnLabelTrack.TrackTime = 2.6f / 30f;
		}
		else if(values.cur_lang == "pl") {
			labels.font = ruFont;
			labels2.font = ruFont;

			labels.text = "Poziom:\nWynik:\nBossowie:";
			labels2.text = "Złoto:\nKryształy:";

			btnLabelTrack.TrackTime = 0;
		}
		else if(values.cur_lang == "sp") {
			labels.font = ruFont;
			labels2.font = ruFont;

			labels.text = "Nivel:\nPuntuación:\nJefes:";
			labels2.text = "Oro:\nCristales:";

			btnLabelTrack.TrackTime = 0;
		}
		else if(values.cur_lang == "sb") {
			labels.font = ruFont;
			labels2.font = ruFont;

			labels.text = "Xиво:\nPекорд:\nКраљица:";
			labels2.text = "Злато:\nКристали:";

			btnLabelTrack.TrackTime = 0;
		}
		else if(values.cur_lang == "fn") {
			labels.font = ruFont;
			labels2.font = ruFont;

			labels.text = "Niveau:\nScore:\nBoss:";
			labels2.text = "Or:\nCristaux:";

			btnLabelTrack.TrackTime = 0;
		}
		else if(values.cur_lang == "pt") {
			labels.font = ruFont;
			labels2.font = ruFont;

			labels.text = "Nível:\nPontuação:\nChefões:";
			labels2.text = "Ouro:\nCristais:";

			btnLabelTrack.TrackTime = 0;
		}
		else if(values.cur_lang == "ro") {
			labels.font = ruFont;
			labels2.font = ruFont;

			labels.text = "Level:\nScor:\nBoși:";
			labels2.text = "Bani:\nCristale:";

			btnLabelTrack.TrackTime = 0;
		}
		else if(values.cur_lang == "it") {
			labels.font = ruFont;
			labels2.font = ruFont;

			labels.text = "Livello:\nPunteggio:\nBoss:";
			labels2.text = "Oro:\nCristalli:";

			btnLabelTrack.TrackTime = 0;
		}
	}

	void Update() {
		if(MyInputManager.Instance.tap2) {
			Vector3 test = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
			Vector2 tapPoint = new Vector2(test.x, test.y);
			RaycastHit2D hit = Physics2D.Raycast(tapPoint, Camera.main.transform.forward);
			if(hit.collider != null) {
				if(hit.transform.name == "exit_button" && canClose) {
					AudioManager.instance.PlaySound("Click");
					canClose = false;
					background.SetActive(false);
					// The counter only moves when a video is ready and ads are on. For example,
					// countToAd 1 drops to 0, is reset to 4 and an ad is shown, so later ads come
					// every fourth close.
					if(Advertisement.IsReady("video")) {
						if(values.NO_ADS == false) {
							values.countToAd--;
							if(values.countToAd <= 0) {
								values.countToAd = 4;
								Advertisement.Show("video");
							}
						}
					}
					// Unity destroys the object at the end of the frame, so the scene change below
					// still runs.
					Destroy(gameObject);
					SceneController.Instance.ChangeScene(4);
				}
				else if(hit.transform.name == "x2_button" && canBonus) {
					AudioManager.instance.PlaySound("Click");
					canBonus = false;
					// The button is disabled before any ad result arrives, so a skipped or failed
					// ad still uses up the bonus.
					btnStateTrack.TrackTime = 1.6f / 30f;
					if(values.NO_ADS == true) {
						// Calls the handler directly with Finished, so players without ads get the
						// same reward synchronously.
						HandleShowResult(ShowResult.Finished);
					}
					else {
						ShowOptions options = new ShowOptions();
						options.resultCallback = HandleShowResult;
						Advertisement.Show("rewardedVideo", options);
					}
				}
			}
		}
	}

	/// <summary>
	/// Only Finished pays out. The run's coins and crystals are added to the totals once more and
	/// shown doubled, e.g. 50 coins adds 50 to values.curCoins and the label reads 100.
	/// </summary>
	void HandleShowResult(ShowResult obj) {
		if(obj == ShowResult.Finished) {
			values.curCoins += CardManager.Instance.curCoins;
			values.curCrystals += CardManager.Instance.curCrystals;
			goldEarned.text = (CardManager.Instance.curCoins * 2).ToString();
			crystalsEarned.text = (CardManager.Instance.curCrystals * 2).ToString();
		}
	}
}
