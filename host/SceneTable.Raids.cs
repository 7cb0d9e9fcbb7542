using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' raids area: the raid, guild raid and abyss screens and the expedition popup; their parts of the combat scene.</summary>
	public static partial class SceneTable
	{
		private static void MainRaids(GameObject unified)
		{
		}

		private static void CombatRaids(GameObject combat)
		{
		}
	}
}
