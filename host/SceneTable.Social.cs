using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' social area: the guild home, the social popup (friends, mail), the chat popup, the comment board.</summary>
	public static partial class SceneTable
	{
		private static void MainSocial(GameObject unified)
		{
		}
	}
}
