// The "Game3x3" and "Game4x4" scenes: CardManager, its UI objects, the card prefabs and the run's menus.
using Spine.Unity;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void Game(int gameMode, Camera camera)
		{
		}
	}
}
