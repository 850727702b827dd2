// Stand-in for the Spine runtime (Spine, Spine.Unity): animation tracks that advance with the engine's time, reach
// their end and fire events, read from placeholder skeleton data (skeleton.txt). Spine draws skeletons; nothing is
// drawn here. Written for this project from its callers, not Spine's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Spine
{
	public class EventData
	{
		public string Name { get; private set; }
		public float Time { get; private set; }
		public EventData(string name, float time) { Name = name; Time = time; }
	}

	public class Event
	{
		public EventData Data { get; private set; }
		public Event(EventData data) { Data = data; }
	}

	public class Animation
	{
		public string Name { get; private set; }
		public float Duration { get; private set; }
		public readonly List<EventData> Events = new List<EventData>();
		public Animation(string name, float duration) { Name = name; Duration = duration; }
	}

	/// <summary>Placeholder skeleton data: each animation's length in seconds and its events, one line each in skeleton.txt
	/// ("name seconds [event@seconds ...]"); the line named "*" gives the length of any other animation.</summary>
	public class SkeletonData
	{
		readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();
		float defaultDuration = 1f;
		static SkeletonData placeholder;

		public static SkeletonData Placeholder
		{
			get { return placeholder ?? (placeholder = Load(Path.Combine(AppContext.BaseDirectory, "skeleton.txt"))); }
		}

		public static SkeletonData Load(string path)
		{
			var data = new SkeletonData();
			foreach (var raw in File.ReadAllLines(path))
			{
				var line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				var name = line.StartsWith("\"") ? line.Substring(1, line.IndexOf('"', 1) - 1) : line.Split(' ')[0];
				var rest = line.Substring(line.StartsWith("\"") ? name.Length + 2 : name.Length).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				var seconds = float.Parse(rest[0], CultureInfo.InvariantCulture);
				if (name == "*") { data.defaultDuration = seconds; continue; }
				var animation = new Animation(name, seconds);
				for (int i = 1; i < rest.Length; i++)
				{
					var e = rest[i].Split('@');
					animation.Events.Add(new EventData(e[0], float.Parse(e[1], CultureInfo.InvariantCulture)));
				}
				data.animations[name] = animation;
			}
			return data;
		}

		public Animation FindAnimation(string name)
		{
			Animation a;
			return animations.TryGetValue(name, out a) ? a : new Animation(name, defaultDuration);
		}
	}

	public class TrackEntry
	{
		internal float lastTime = -1f;
		public Animation Animation { get; internal set; }
		public int TrackIndex { get; internal set; }
		public bool Loop { get; set; }
		public float TrackTime { get; set; }
		public float TimeScale { get; set; } = 1f;
		public float AnimationStart { get; set; }
		public float AnimationEnd { get; set; }

		public float AnimationTime
		{
			get
			{
				float duration = AnimationEnd - AnimationStart;
				if (Loop) return duration <= 0 ? AnimationStart : AnimationStart + TrackTime % duration;
				return Math.Min(TrackTime + AnimationStart, AnimationEnd);
			}
		}
	}

	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);
		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
		public event TrackEntryDelegate Complete;
		public event TrackEntryEventDelegate Event;

		readonly SkeletonData data;
		readonly SortedDictionary<int, TrackEntry> tracks = new SortedDictionary<int, TrackEntry>();

		public AnimationState(SkeletonData data) { this.data = data; }

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var animation = data.FindAnimation(animationName);
			var entry = new TrackEntry { Animation = animation, TrackIndex = trackIndex, Loop = loop, AnimationEnd = animation.Duration };
			tracks[trackIndex] = entry;
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			TrackEntry entry;
			return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
		}

		public void ClearTrack(int trackIndex) { tracks.Remove(trackIndex); }

		/// <summary>Advances every track; fires the events its time passes, then Complete at each end it reaches.
		/// A held entry (TimeScale 0) keeps the frame set on it and fires nothing.</summary>
		public void Update(float delta)
		{
			foreach (var entry in new List<TrackEntry>(tracks.Values))
			{
				if (GetCurrent(entry.TrackIndex) != entry) continue;
				float last = entry.lastTime;
				if (entry.TimeScale == 0f) { entry.lastTime = entry.TrackTime; continue; }
				if (last < 0f) last = entry.TrackTime - 1e-6f;
				entry.TrackTime += delta * entry.TimeScale;
				float now = entry.TrackTime;
				entry.lastTime = now;
				float duration = entry.AnimationEnd - entry.AnimationStart;
				FireEvents(entry, last, now, duration);
				if (duration <= 0f) { if (last < 0.0001f) Raise(entry); continue; }
				if (entry.Loop ? Math.Floor(now / duration) > Math.Floor(Math.Max(last, 0f) / duration) : last < duration && now >= duration)
					Raise(entry);
			}
		}

		void FireEvents(TrackEntry entry, float last, float now, float duration)
		{
			foreach (var e in entry.Animation.Events)
			{
				float t = e.Time - entry.AnimationStart;
				if (t < 0f || t > duration) continue;
				bool passed = entry.Loop && duration > 0f
					? Math.Floor((now - t) / duration) > Math.Floor((last - t) / duration)
					: last < t && now >= t;
				if (passed && Event != null && GetCurrent(entry.TrackIndex) == entry) Event(entry, new Event(e));
			}
		}

		void Raise(TrackEntry entry)
		{
			if (Complete != null && GetCurrent(entry.TrackIndex) == entry) Complete(entry);
		}
	}
}

namespace Spine.Unity
{
	using UnityEngine;

	public class SkeletonAnimation : MonoBehaviour
	{
		/// <summary>Advance by the unscaled step (the lock mini-game plays while Time.timeScale is 0).</summary>
		public bool unscaledTime;
		[NonSerialized] AnimationState state;

		public AnimationState AnimationState
		{
			get { return state ?? (state = new AnimationState(SkeletonData.Placeholder)); }
		}

		void Update()
		{
			AnimationState.Update(unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
		}
	}
}
