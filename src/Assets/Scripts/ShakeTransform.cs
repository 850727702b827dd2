/*
 * Shakes an object around a rest position: each added shake fades linearly to nothing over its
 * duration, and every frame all live shakes are summed into one offset. The rest position is taken
 * only when no shake is running, so overlapping shakes settle back where the first began.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShakeTransformEventData {
	public float amplitude = 0.15f;
	public float frequency = 25f;
	public float duration = 0.3f;
}

public class ShakeTransform : MonoBehaviour {

	class ShakeEvent {
		public ShakeTransformEventData data;
		public float timeLeft;
	}

	List<ShakeEvent> shakeEvents = new List<ShakeEvent>();
	Vector3 restPosition;

	public void AddShakeEvent(ShakeTransformEventData data) {
		if(shakeEvents.Count == 0) {
			restPosition = transform.localPosition;
		}
		shakeEvents.Add(new ShakeEvent { data = data, timeLeft = data.duration });
	}

	void Update() {
		if(shakeEvents.Count == 0) {
			return;
		}
		Vector3 offset = Vector3.zero;
		// Walks backwards so that RemoveAt does not skip the next shake.
		for(int i = shakeEvents.Count - 1; i >= 0; i--) {
			ShakeEvent se = shakeEvents[i];
			se.timeLeft -= Time.deltaTime;
			if(se.timeLeft <= 0) {
				shakeEvents.RemoveAt(i);
				continue;
			}
			float fade = se.timeLeft / se.data.duration;
			float phase = (se.data.duration - se.timeLeft) * se.data.frequency;
			offset += new Vector3((float)Math.Sin(phase * 2.1f), (float)Math.Cos(phase * 1.7f), 0f) * (se.data.amplitude * fade);
		}
		transform.localPosition = restPosition + offset;
	}
}
