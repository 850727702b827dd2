/*
 * Plays the game's music and sound effects by name from one instance that persists across scenes,
 * giving each configured Sound its own AudioSource when it wakes. PlaySound, PlayMusic and
 * UnpauseMusic do nothing while the GameValues on the scene controller has sounds or music
 * switched off. Starting and stopping music also records whether the theme or a game song is
 * playing.
 */
using System;
using UnityEngine;

[Serializable]
public class Sound {
	public string name;
	public AudioClip clip;
	public bool loop;
	[HideInInspector]
	public AudioSource source;
}

public class AudioManager : MonoBehaviour {

	public static AudioManager instance;

	public Sound[] sounds;

	public bool isThemePlaying = false;
	public bool isThemePaused = false;
	public bool isGamePlaying = false;
	public bool isGamePaused = false;
	public string curGameSong = string.Empty;

	void Awake() {
		// Only the first instance survives; any later copy destroys its GameObject and returns
		// before making AudioSources.
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
			return;
		}

		foreach(Sound s in sounds) {
			s.source = gameObject.AddComponent<AudioSource>();
			s.source.clip = s.clip;
			s.source.loop = s.loop;
		}
	}

	Sound Find(string _name) {
		Sound s = Array.Find(sounds, sound => sound.name == _name);
		if(s == null) {
			Debug.Log("Sound: " + _name + " not found!");
		}
		return s;
	}

	GameValues Values() {
		return SceneController.Instance.GetComponent<GameValues>();
	}

	public void PlaySound(string _name) {
		Sound s = Find(_name);
		if(s == null || !Values().isSounds) {
			return;
		}
		s.source.PlayOneShot(s.clip);
	}

	public void PlayMusic(string _name) {
		Sound s = Find(_name);
		if(s == null || !Values().isMusic) {
			return;
		}
		s.source.Play();
		SetPlaying(_name, true);
	}

	public void StopMusic(string _name) {
		Sound s = Find(_name);
		if(s == null) {
			return;
		}
		s.source.Stop();
		SetPlaying(_name, false);
	}

	public void PauseMusic(string _name) {
		Sound s = Find(_name);
		if(s != null) {
			s.source.Pause();
		}
	}

	public void UnpauseMusic(string _name) {
		Sound s = Find(_name);
		if(s != null && Values().isMusic) {
			s.source.UnPause();
		}
	}

	/// <summary>
	/// Only the exact name MenuTheme sets the theme flag; any other name sets the game flag.
	/// </summary>
	void SetPlaying(string _name, bool _playing) {
		if(_name == "MenuTheme") {
			isThemePlaying = _playing;
		} else {
			isGamePlaying = _playing;
		}
	}
}
