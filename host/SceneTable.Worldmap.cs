using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' worldmap area: the world map view, the party popup, the combat scene as its prefab holds it, the loading door's clips.</summary>
	public static partial class SceneTable
	{
		private static void MainWorldmap(GameObject unified)
		{
		}

		private static void CombatScene(GameObject combat)
		{
		}
	}
}
