// Does Unity's part for the game: steps frames of 1/60 s, turns typed commands into touches and keys, and prints
// the visible objects of the active scene from the stand-ins' state (names, texts, Spine tracks).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Runs the game from typed commands at a fixed frame step. Start resets Engine, registers the
	/// scenes, loads "Menu" and runs 30 frames. Each input method sets a touch phase or key through
	/// Input and then calls Frame, so Began, Stationary, Moved and Ended each land in a frame of
	/// their own. Run parses one command line and hands it to Tap, Hold, Swipe, Key, Wait or Show;
	/// Tap and Hold find their target with Find and touch the screen point of its collider's
	/// centre. Show lists the active, visible, in-view objects through Describe, by row and then by
	/// column.
	/// </summary>
	public class Driver
	{
		/// <summary>
		/// A frame lasts 1/60 s, so Wait(1) runs 60 frames, and Hold counts its Stationary frames
		/// in these steps.
		/// </summary>
		public const float Step = 1f / 60f;

		/// <summary>Starts the game as the player does: the "Menu" scene, then its first frames.</summary>
		public static Driver Start()
		{
			Engine.Reset();
			Scenes.Register();
			Engine.LoadSceneNow("Menu");
			var driver = new Driver();
			driver.Wait(0.5f);
			return driver;
		}

		public void Frame() { Engine.Step(Step); }

		public void Wait(float seconds)
		{
			// The frame count is seconds/Step rounded, with at least 1: Wait(0.5) runs 30 frames,
			// and Wait(0) or a negative time runs 1. The loop stops as soon as
			// Engine.QuitRequested is set.
			for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / Step)); i < n && !Engine.QuitRequested; i++) Frame();
		}

		/// <summary>The active object with that name that a touch can hit (else any active one with that name); a touch reaches it only on screen.</summary>
		public GameObject Find(string name)
		{
			// Names must match exactly among active objects. Of several matches, one with a
			// Collider2D is preferred so a touch can land on it, and ties go to the first in
			// LiveObjects order.
			var all = Engine.LiveObjects().Where(g => g.name == name && g.activeInHierarchy).ToList();
			return all.FirstOrDefault(g => g.GetComponent<Collider2D>() != null) ?? all.FirstOrDefault();
		}

		Vector2 ScreenPoint(Vector3 world) { return (Vector2)Camera.main.WorldToScreenPoint(world); }

		public void TapAt(Vector3 world) { Touch(ScreenPoint(world), 0f); }

		public bool Tap(string name) { return Hold(name, 0f); }

		public bool Hold(string name, float seconds)
		{
			var g = Find(name);
			// Returns false and sends no touch when no object matches or when its pivot lies
			// outside the main camera's view as InView measures it.
			if (g == null || !InView(Camera.main, g.transform.position)) return false;
			var collider = g.GetComponent<BoxCollider2D>();
			// Aims at the box collider's centre, which is the position plus the collider offset;
			// an object without a BoxCollider2D is touched at its pivot.
			Touch(ScreenPoint(g.transform.position + (Vector3)(collider != null ? collider.offset : Vector2.zero)), seconds);
			return true;
		}

		/// <summary>
		/// Sends Began, then one Stationary frame per Step while the summed time stays below
		/// seconds, then Ended. A hold of 0 gives exactly 2 frames; 0.5 s gives about 32, and float
		/// summing can add one more.
		/// </summary>
		void Touch(Vector2 p, float seconds)
		{
			Input.SetTouch(p, TouchPhase.Began);
			Frame();
			for (float t = 0; t < seconds; t += Step)
			{
				Input.SetTouch(p, TouchPhase.Stationary);
				Frame();
			}
			Input.SetTouch(p, TouchPhase.Ended);
			Frame();
		}

		public void Swipe(string direction)
		{
			// Drags from the screen centre by 30% of the screen width, e.g. 324 pixels on a
			// 1080-wide screen. Any direction other than up, down or left goes right.
			var from = new Vector2(Screen.width / 2f, Screen.height / 2f);
			float d = Screen.width * 0.3f;
			var to = from + (direction == "up" ? new Vector2(0, d) : direction == "down" ? new Vector2(0, -d) : direction == "left" ? new Vector2(-d, 0) : new Vector2(d, 0));
			// Three frames: Began at the centre, Moved at the end point, then Ended at the same
			// point.
			Input.SetTouch(from, TouchPhase.Began);
			Frame();
			Input.SetTouch(to, TouchPhase.Moved);
			Frame();
			Input.SetTouch(to, TouchPhase.Ended);
			Frame();
		}

		public void Key(KeyCode key)
		{
			Input.PressKey(key);
			Frame();
		}

		/// <summary>Runs one typed command; returns what went wrong, or null.</summary>
		public string Run(string line)
		{
			// The line must start with its first word and hold at least one word, because rest is
			// cut by that word's length; Program trims each line and skips empty ones before
			// calling Run.
			var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			var rest = line.Substring(words[0].Length).Trim();
			float number;
			switch (words[0])
			{
				case "tap":
					// Two numeric words tap that world point, e.g. "tap 1.5 -2" taps (1.5, -2, 0).
					// Anything else is taken whole as a name, so names may contain spaces.
					if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
						&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var y)) { TapAt(new Vector3(x, y, 0)); return null; }
					return Tap(Unquote(rest)) ? null : "no active object named " + rest;
				case "hold":
					// The last space splits off the seconds, so "hold score btn 1.5" holds "score
					// btn" for 1.5 s.
					int cut = rest.LastIndexOf(' ');
					if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return "usage: hold NAME SECONDS";
					return Hold(Unquote(rest.Substring(0, cut).Trim()), number) ? null : "no active object named " + rest.Substring(0, cut);
				case "swipe":
					// Only the exact words up, down, left or right pass this check.
					if (!new[] { "up", "down", "left", "right" }.Contains(rest)) return "usage: swipe up|down|left|right";
					Swipe(rest);
					return null;
				case "key":
					if (rest != "escape") return "unknown key " + rest;
					Key(KeyCode.Escape);
					return null;
				case "wait":
					if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return "usage: wait SECONDS";
					Wait(number);
					return null;
				case "show":
					Console.Write(Show());
					return null;
				default:
					return "unknown command " + words[0];
			}
		}

		/// <summary>
		/// Strips one pair of enclosing double quotes, so tap "start btn" and tap start btn reach
		/// the same object; a lone quote character is left as it is.
		/// </summary>
		static string Unquote(string s) { return s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s; }

		/// <summary>The screen: the scene, then each visible object top to bottom, left to right, with its texts and tracks.</summary>
		public string Show()
		{
			var sb = new StringBuilder();
			var camera = Camera.main;
			var c = camera.transform.position;
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "scene {0}, camera ({1:0.##}, {2:0.##})", Engine.ActiveScene, c.x, c.y));
			// Y is rounded to one decimal, so objects within about 0.05 of each other share a row.
			// Rows are listed top first, and each row runs left to right.
			var shown = Engine.LiveObjects().Where(g => g.activeInHierarchy && Visible(g) && InView(camera, g.transform.position))
				.OrderByDescending(g => Math.Round(g.transform.position.y, 1)).ThenBy(g => g.transform.position.x);
			foreach (var g in shown) sb.AppendLine(Describe(g));
			// GUI labels follow the objects, in the order GUI.labels holds them.
			foreach (var label in GUI.labels) sb.AppendLine("  gui \"" + label + "\"");
			return sb.ToString();
		}

		static bool InView(Camera camera, Vector3 p)
		{
			var c = camera.transform.position;
			// Only the pivot is tested, against half the view width (orthographicSize × aspect)
			// and half its height, each widened by 0.1. With size 5 and aspect 0.5, a point counts
			// when |dx| ≤ 2.6 and |dy| ≤ 5.1.
			return Math.Abs(p.x - c.x) <= camera.orthographicSize * camera.aspect + 0.1f && Math.Abs(p.y - c.y) <= camera.orthographicSize + 0.1f;
		}

		static bool Visible(GameObject g)
		{
			var text = g.GetComponent<Text>();
			var renderer = g.GetComponent<UnityEngine.Renderer>();
			// An object counts as visible if it has an enabled non-empty Text, any TextMesh, any
			// Collider2D, or a SkeletonAnimation whose renderer is missing or enabled.
			return (text != null && text.enabled && text.text.Length > 0) || g.GetComponent<TextMesh>() != null
				|| g.GetComponent<Collider2D>() != null || (g.GetComponent<SkeletonAnimation>() != null && (renderer == null || renderer.enabled));
		}

		public static string Describe(GameObject g)
		{
			var p = g.transform.position;
			var sb = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:0.##}, {2:0.##})", g.name, p.x, p.y));
			var text = g.GetComponent<Text>();
			if (text != null && text.enabled && text.text.Length > 0) sb.Append(" text \"" + text.text + "\"");
			var mesh = g.GetComponent<TextMesh>();
			// TextMesh text is printed even when empty, whereas a Text must be enabled and
			// non-empty to be printed.
			if (mesh != null) sb.Append(" text \"" + mesh.text + "\"");
			var sk = g.GetComponent<SkeletonAnimation>();
			if (sk != null)
				for (int track = 0; track < 32; track++)
				{
					var e = sk.AnimationState.GetCurrent(track);
					if (e != null) sb.Append(string.Format(CultureInfo.InvariantCulture, " [{0}:{1}@{2:0}]", track, e.Animation.Name, Math.Floor(e.AnimationTime * 30f)));
				}
			return sb.ToString();
		}
	}
}
