using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' heroes area: the heroes view, the inventory popup and its panels, the shop view and its tabs, the skill, smelt, relic and grade dialogs.</summary>
	public static partial class SceneTable
	{
		private static void MainHeroes(GameObject unified)
		{
		}
	}
}
