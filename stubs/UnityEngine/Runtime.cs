// Stand-in for Unity's Time, Input, Screen, Application, Camera, Physics2D and colliders:
// written for this project, not Unity's code. The host feeds the input and steps the time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Touch[] touches { get { return current; } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		/// <summary>The host's touch for the next frame (screen pixels).</summary>
		public static void SetTouch(Vector2 position, TouchPhase phase) { current = new[] { new Touch { position = position, phase = phase } }; }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		internal static void Reset()
		{
			current = new Touch[0];
			keysDown.Clear();
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			if (current.Length > 0 && current[0].phase == TouchPhase.Ended) current = new Touch[0];
		}
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string persistentDataPath
		{
			get
			{
				var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cardgame");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static void OpenURL(string url) { Engine.Report("open url: " + url); }
		public static void Quit() { Engine.QuitRequested = true; Engine.Report("quit"); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 6.4f;
		public static Camera main
		{
			get
			{
				foreach (var g in Engine.LiveObjects())
					if (g.tag == "MainCamera" && g.activeInHierarchy) { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3(((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width, ((w.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}
	}

	public class Collider2D : Behaviour
	{
		internal virtual bool Contains(Vector2 p) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		internal override bool Contains(Vector2 p)
		{
			var s = transform.localScale;
			var c = (Vector2)transform.position + offset;
			return Math.Abs(p.x - c.x) <= size.x * Math.Abs(s.x) / 2f && Math.Abs(p.y - c.y) <= size.y * Math.Abs(s.y) / 2f;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>The active collider under the point: nearest the camera (lowest z), then the latest made.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			Collider2D best = null;
			foreach (var g in Engine.LiveObjects())
			{
				if (!g.activeInHierarchy) continue;
				foreach (var c in g.components.OfType<Collider2D>())
				{
					if (!c.enabled || !c.Contains(origin)) continue;
					if (best == null || c.transform.position.z < best.transform.position.z
						|| c.transform.position.z == best.transform.position.z && c.instanceId > best.instanceId) best = c;
				}
			}
			return new RaycastHit2D { collider = best };
		}
	}
}

namespace UnityEngine
{
	public static class SystemInfo
	{
		/// <summary>This device's id: the machine and user it runs as.</summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
	}
}
