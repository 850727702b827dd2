/*
 * Persistent singleton that fades a CanvasGroup to opaque, loads the scene chosen by a numeric
 * code, then fades back to transparent. TransitionToScene restarts the fade-in coroutine;
 * TransitionWithAlpha eases alpha with SmoothDamp and, on reaching 1, starts LoadScene, which
 * waits until the new scene is active before fading out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
	public static SceneController Instance;

	private string targetScene;
	private CanvasGroup canvasGroup;
	public float transitionSmoothTime = 0.1f;
	private string gameMode1 = "Game3x3";
	private string gameMode2 = "Game4x4";
	private string mainMenu = "Menu";
	private string selectMenu = "SelectMenu";

	private void Awake()
	{
		Application.targetFrameRate = 60;

		// The first instance survives scene loads, and any later copy destroys itself.
		if (Instance == null)
		{
			Instance = this;

			DontDestroyOnLoad(gameObject);

			canvasGroup = GetComponent<CanvasGroup>();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Codes other than 1 to 4 are ignored.
	/// </summary>
	public void ChangeScene(int t)
	{
		if (t == 1) {
			TransitionToScene(gameMode1);
		} else if (t == 2) {
			TransitionToScene(gameMode2);
		} else if (t == 3) {
			TransitionToScene(mainMenu);
		} else if (t == 4) {
			TransitionToScene(selectMenu);
		}
	}

	private void TransitionToScene(string _sceneName)
	{
		// Requesting the scene that is already active starts no fade.
		if (SceneManager.GetActiveScene().name == _sceneName)
			return;

		targetScene = _sceneName;

		// Starting by string is needed for StopCoroutine by name to find and halt a fade already
		// running.
		StopCoroutine("TransitionWithAlpha");
		StartCoroutine("TransitionWithAlpha", 1f);
	}

	private IEnumerator TransitionWithAlpha (float _targetAlpha)
	{
		float diff = Mathf.Abs(canvasGroup.alpha - _targetAlpha);
		float transitionRate = 0f;

		// Easing stops within 0.025 of the target, and alpha is then snapped to it exactly.
		while (diff > 0.025f)
		{
			canvasGroup.alpha = Mathf.SmoothDamp(canvasGroup.alpha, _targetAlpha, ref transitionRate, transitionSmoothTime);
			diff = Mathf.Abs(canvasGroup.alpha - _targetAlpha);
			yield return new WaitForSeconds(Time.deltaTime);
		}

		canvasGroup.alpha = _targetAlpha;

		if (_targetAlpha == 1f)
			StartCoroutine("LoadScene");
	}

	private IEnumerator LoadScene()
	{
		SceneManager.LoadScene(targetScene);
		string activeScene = SceneManager.GetActiveScene().name;
		while (activeScene != targetScene)
		{
			activeScene = SceneManager.GetActiveScene().name;
			yield return new WaitForSeconds(Time.deltaTime);
		}

		StartCoroutine("TransitionWithAlpha", 0f);
	}
}
