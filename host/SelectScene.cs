// The "SelectMenu" scene: SelectManager, its buttons, heroes, shop items, dungeon button and menu prefabs.
using Spine.Unity;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void SelectMenu()
		{
		}
	}
}
