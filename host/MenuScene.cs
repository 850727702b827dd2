// The "Menu" scene's objects: MainMenu (tagged "MainMenu") with IAPManager, its buttons, panels and texts.
using Spine.Unity;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void Menu()
		{
		}
	}
}
