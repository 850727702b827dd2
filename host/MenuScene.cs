// The "Menu" scene's objects: MainMenu (tagged "MainMenu") with IAPManager, its buttons, panels and texts.
// Buttons start where MainMenu's intro slides them in from; panels start hidden until MainMenu shows them.
using Spine.Unity;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Every UI object is created under the MainMenu object, which carries MainMenu, IAPManager
		/// and ManageScreen, and Fill at the end creates objects for whatever MainMenu fields
		/// remain unset.
		/// </summary>
		static void Menu()
		{
			var g = Layout.Obj("MainMenu", 0, 0);
			g.tag = "MainMenu";
			var m = g.Add<MainMenu>();
			g.Add<IAPManager>();
			g.Add<ManageScreen>();
			var t = g.transform;
			Layout.Skeleton("skull", 0, 1.5f, t).Add<SkullAnim>();

			// Makes a tappable button and returns its SkeletonAnimation, for the MainMenu fields
			// typed as skeletons.
			SkeletonAnimation Sk(string name, float x, float y, Transform parent) { return Layout.Button(name, x, y, parent).GetComponent<SkeletonAnimation>(); }
			GameObject Hidden(string name, float x, float y, Transform parent = null)
			{
				// Hidden panels default to children of MainMenu and are deactivated right after
				// creation.
				var h = Layout.Obj(name, x, y, parent ?? t);
				h.SetActive(false);
				return h;
			}

			// the main buttons, at their intro start positions (off screen)
			m.startBtn = Sk("start btn", 0, -7.25f, t);
			m.adsBtn = Sk("ads btn", -5.67f, -5.17f, t);
			m.scoreBtn = Sk("score btn", 5.67f, -5.17f, t);
			m.fbBtn = Sk("fb btn", 5.43f, 5.448f, t);
			m.fbBtn.gameObject.Add<AnalyticsTracker>().eventName = "community_link";
			m.creditsBtn = Sk("credits btn", 5.43f, 4.333f, t);
			m.dailyBtn = Layout.Button("daily btn", 5.43f, 3.237f, t);
			m.rateUsBtn = Layout.Button("rate us btn", 5.43f, 2.13f, t);
			m.backnotitle = Hidden("backnotitle", 0, 0);

			// credits and the no-ads offer
			m.creditsInfo = Layout.Skeleton("creditsInfo", 0, 0, t).GetComponent<SkeletonAnimation>();
			m.creditsInfo.gameObject.SetActive(false);
			m.creditsXbtn = Sk("credits x btn", 2.8f, 5f, t);
			m.creditsXbtn.gameObject.SetActive(false);
			m.adsInfo = Layout.Skeleton("adsInfo", 0, 0.5f, t).GetComponent<SkeletonAnimation>();
			// The restore button is a child of adsInfo, so deactivating adsInfo on the next line
			// hides it too.
			m.restoreBtn = Layout.Button("restore btn", 0, -4f, m.adsInfo.transform);
			m.adsInfo.gameObject.SetActive(false);
			m.adsXbtn = Sk("ads x btn", 2.8f, 4.2f, t);
			m.adsXbtn.gameObject.SetActive(false);
			m.adsBuyBtn = Sk("ads buy btn", 0, -2.5f, t);
			m.adsBuyBtn.gameObject.SetActive(false);

			// daily reward
			m.dailyMenu = Hidden("dailyMenu", 0, 0);
			m.daily_sk = Layout.Skeleton("daily", 0, 1f, m.dailyMenu.transform).GetComponent<SkeletonAnimation>();
			m.description_txt = Layout.Text("description", 0, -1.1f, m.dailyMenu.transform);
			// The daily close button is stored in no field and is found by its name,
			// "close_daily".
			Layout.Button("close_daily", 0, -3.5f, m.dailyMenu.transform);

			// leaderboards: the score buttons at their start positions, 15 rows, page arrows
			m.l_scores = Hidden("l_scores", 0, 0);
			var s = m.l_scores.transform;
			m.scoreback = Layout.Obj("scoreback", 0, 0, s);
			m.nameback = Layout.Obj("nameback", 0, -4.3f, s);
			m.scoredark = Layout.Obj("scoredark", 0, 0, s);
			m.txt_username = Layout.Text("username", 0, -4.3f, s);
			m.changeNameBtn = Layout.Button("changeName", -1.8f, -7.2f, s);
			m.findMeBtn = Layout.Button("findMe", 0.2f, -7.2f, s);
			m.scoreCloseBtn = Layout.Button("score x btn", 2f, -7.2f, s);
			m.leftModeBtn = Layout.Button("mode_left", -5.5f, 4.6f, s);
			m.rightModeBtn = Layout.Button("mode_right", 5.5f, 4.6f, s);
			m.modesBtn = Layout.Skeleton("modes", 0, 7.4f, s);
			m.scoremode = Layout.Skeleton("scoremode", 0, 7.4f, m.modesBtn.transform).GetComponent<SkeletonAnimation>();
			m.l_scoreleft = Layout.Button("score_left", -3f, -3.6f, s);
			m.l_scoreright = Layout.Button("score_right", 3f, -3.6f, s);
			m.l_scoreleft.SetActive(false);
			m.l_scoreright.SetActive(false);
			// Fifteen leaderboard rows, each with a number, a name and a score text, step down
			// 0.48 from y = 3.8, so row 15 sits at y = -2.92.
			m.playerNumbs = new Text[15];
			m.playerName = new Text[15];
			m.playerScore = new Text[15];
			for (int i = 0; i < 15; i++)
			{
				float y = 3.8f - i * 0.48f;
				m.playerNumbs[i] = Layout.Text("number" + i, -3f, y, s);
				m.playerName[i] = Layout.Text("name" + i, -2f, y, s);
				m.playerScore[i] = Layout.Text("score" + i, 2.5f, y, s);
			}

			// the name keyboard: letters in three rows, "abc" (letters/signs), "backsp", "close_keyboard"
			m.k_keyboardMenu = Hidden("keyboard", 0, 0);
			var k = m.k_keyboardMenu.transform;
			m.keyboard_sk = Layout.Skeleton("keys", 0, -2f, k).GetComponent<SkeletonAnimation>();
			m.username_input = Layout.Text("username_input", 0, 1.5f, k);
			m.closeKeyboard = Layout.Button("close_keyboard", 2.8f, 3f, k);
			string[] rows = { "qwertyuiop", "asdfghjkl", "zxcvbnm" };
			for (int r = 0; r < rows.Length; r++)
				for (int i = 0; i < rows[r].Length; i++)
					Layout.Button(rows[r][i].ToString(), (i - (rows[r].Length - 1) / 2f) * 0.7f, -1f - r * 0.8f, k, 0.6f, 0.7f);
			Layout.Button("abc", -3f, -3.4f, k, 0.6f, 0.7f);
			Layout.Button("backsp", 3f, -3.4f, k, 0.6f, 0.7f);

			// Runs last, so it fills only MainMenu fields left unset above.
			Layout.Fill(m, t);
		}
	}
}
