using System.Collections.Generic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J17: the option screen's links: a page of the string table, and signing out of the platform account.</summary>
	public class PlatformLinkTests : Ui1Fixture
	{
		[Fact]
		public void HelpOpensTheTablesUrl_AndSignOutConfirmed_EndsTheSession_AndRestartsAtTheLauncher()
		{
			LoadRepoSpec();
			Sheet("lang_gameDataString_" + CorgiStaticStringData.Instance.Lang, "[{\"k\":\"ConfigUrlHelp\",\"t\":\"https://help.example/faq\"},{\"k\":\"DialogTextHiveLogOut\",\"t\":\"Sign out?\"}]");
			SignIn("linked");
			Scene(() =>
			{
				new GameObject("Dialog", typeof(Dialog));
				new GameObject("IosQuickAction", typeof(IosQuickAction));
				new GameObject("Help", typeof(ClickHelp));
				new GameObject("LogInOut", typeof(ClickHiveLogInOut));
			});
			EngineLoop.RegisterScene("scene0_launcher", () => new GameObject("Launcher"));
			// What the launcher and the sign-in did: the SDK started, a platform account signed in.
			CommonModuleDelegate.Initialize();
			CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk = true;
			CorgiUserInfo.Instance.isGuset = false;
			EngineLoop.RunFrames(2);

			List<string> log = new List<string>();
			Application.LogCallback record = (message, stack, type) => log.Add(message);
			Application.logMessageReceived += record;
			try
			{
				UICamera.SimulateClick(GameObject.Find("Help"));
			}
			finally
			{
				Application.logMessageReceived -= record;
			}
			Assert.Contains("[Application.OpenURL] https://help.example/faq", log);

			UICamera.SimulateClick(GameObject.Find("LogInOut"));
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			Assert.Equal("Sign out?", dialog.MessageLabel.text);
			dialog.OnClickButton(0);
			EngineLoop.RunFrames(5);

			Assert.False(CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk);
			Assert.NotNull(GameObject.Find("Launcher"));
		}
	}
}
