using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' lobby area: the achievement, ranking, option and time-table screens, the system-message banner, the tutorial popups and guide balloons, the deep-link receiver.</summary>
	public static partial class SceneTable
	{
		private static void MainLobby(GameObject unified)
		{
		}

		private static void LauncherLobby()
		{
		}
	}
}
