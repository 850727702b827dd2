// The game's four scenes, laid out in code as the scripts expect them (engine scene files are not written):
// each has a "MainCamera" camera and a MyInputManager; "Menu" also makes the persistent SceneController object.
using Spine.Unity;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The sounds and music the scripts play by name (placeholder clips).</summary>
		static readonly string[] SoundNames = {
			"Click", "Cash", "Magic", "Popup", "Throw", "Hit", "Coins", "Whoosh", "StrongHit", "Potion", "Wolf", "Rush",
			"Electric", "valkSound", "Puff", "Fire", "Explosion", "Berserker", "Armor", "Sword", "Smash", "Shuffle", "Open",
			"Locked", "Key", "Howl", "Goat", "Eating", "Crack", "Card", "MenuTheme", "GameTheme", "GameTheme2" };

		public static void Register()
		{
			Engine.RegisterScene("Menu", () => { Common(0, 0); Persistent(); Menu(); });
			Engine.RegisterScene("SelectMenu", () => { Common(0, 0); SelectMenu(); });
			Engine.RegisterScene("Game3x3", () => { var camera = Common(0, 0); Game(1, camera); });
			Engine.RegisterScene("Game4x4", () => { var camera = Common(0, 0); Game(2, camera); });
		}

		static Camera Common(float x, float y)
		{
			Layout.Obj("MyInputManager", 0, 0).Add<MyInputManager>();
			var camera = Layout.Obj("Main Camera", x, y).Add<Camera>();
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(x, y, -10);
			return camera;
		}

		static void Persistent()
		{
			var g = Layout.Obj("SceneController", 0, 0);
			g.Add<SceneController>();
			g.Add<CanvasGroup>().alpha = 0f;
			g.Add<GameValues>();
			g.Add<PlayFabLogin>();
			g.Add<FPSDisplay>();
			var audio = g.Add<AudioManager>();
			audio.sounds = new Sound[SoundNames.Length];
			for (int i = 0; i < SoundNames.Length; i++)
				audio.sounds[i] = new Sound { name = SoundNames[i], clip = new AudioClip(SoundNames[i]), loop = SoundNames[i].Contains("Theme") };
		}
	}
}
