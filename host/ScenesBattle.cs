// The host's battle scenes (GamePlayScreen and TutorialScene) and the prefabs they use, built as the menu scenes are.
using System;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void RegisterAssets ()
		{
		}

		static void Battle (bool tutorial)
		{
			throw new NotImplementedException ();
		}
	}
}
