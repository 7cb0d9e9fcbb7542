using System;
using System.Collections.Generic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The option screen's links: a page of the string table, and signing out of the platform account.</summary>
	public class PlatformLinkTests : ServerScreenFixture
	{
		[Fact]
		public void HelpOpensTheTablesUrl_AndAGuestSignedInToThePlatform_SignsOut_AndRestartsAtTheLauncher()
		{
			RepoSpecForBoth();
			SignIn("linked");
			LoadConnectInfo();
			// What the launcher and the guest sign-in did: the SDK started, the guest signed in.
			CommonModuleDelegate.Initialize();
			Assert.True(EngineLoop.RunUntil(() => CommonModuleDelegate.isInitilized, 100));
			CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk = true;
			CorgiUserInfo.Instance.isGuset = true;
			MainScene();
			GamePhaseManager.Instance.GetGNB().OnClickOptionButton();
			Flush();
			GameObject help = UnityEngine.Object.FindObjectOfType<ClickHelp>().gameObject;
			GameObject logInOut = UnityEngine.Object.FindObjectOfType<ClickHiveLogInOut>().gameObject;

			List<string> log = new List<string>();
			Application.LogCallback record = (message, stack, type) => log.Add(message);
			Application.logMessageReceived += record;
			try
			{
				UICamera.SimulateClick(help);
			}
			finally
			{
				Application.logMessageReceived -= record;
			}
			Assert.Contains("[Application.OpenURL] http://127.0.0.1/help", log);

			// A guest signs in to the platform account first; then the button signs out.
			UICamera.SimulateClick(logInOut);
			EngineLoop.RunFrames(2);
			Assert.False(CorgiUserInfo.Instance.isGuset);
			UICamera.SimulateClick(logInOut);
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			Assert.Equal("Sign out of this account?", dialog.MessageLabel.text);

			// The restarted launcher asks the stand-in server, as the host points it.
			string cds = Environment.GetEnvironmentVariable("CORGI_CDS_URL"), cdn = Environment.GetEnvironmentVariable("CORGI_CDN_URL");
			Environment.SetEnvironmentVariable("CORGI_CDS_URL", Server.BaseUrl.TrimEnd('/'));
			Environment.SetEnvironmentVariable("CORGI_CDN_URL", Server.BaseUrl.TrimEnd('/'));
			try
			{
				dialog.OnClickButton(0);
				EngineLoop.RunFrames(5);
			}
			finally
			{
				Environment.SetEnvironmentVariable("CORGI_CDS_URL", cds);
				Environment.SetEnvironmentVariable("CORGI_CDN_URL", cdn);
			}

			Assert.False(CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<GameLauncher>());
		}

		[Fact]
		public void ACouponFromTheDeepLink_IsRedeemedOnce_ThenRefused_AndTheBackKeyClosesTheAnswer()
		{
			RepoSpecForBoth();
			SignIn("coupon", u => u.Vid = "vid_coupon");
			Server.State.AddCoupon("WELCOME001 gem 100");
			CommonModuleDelegate.isLogined = true;
			CommonModuleDelegate.vid = "vid_coupon";
			MainScene();
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			string couponUrl = Environment.GetEnvironmentVariable("CORGI_COUPON_URL");
			Environment.SetEnvironmentVariable("CORGI_COUPON_URL", Server.BaseUrl.TrimEnd('/'));
			try
			{
				// The OS's message reaches the launcher's receiver by its name; the next phase's
				// start-up queue sends the coupon and says the answer.
				GameObject.Find("DeepLink").SendMessage("OnCallbackDeepLink", "WELCOME-001");
				GamePhaseManager.Instance.GamePhase = EGamePhase.WorldMap;
				Flush();
				Assert.Equal("Coupon WELCOME001 is redeemed.", dialog.MessageLabel.text);

				GameObject.Find("DeepLink").SendMessage("OnCallbackDeepLink", "WELCOME-001");
				GamePhaseManager.Instance.GamePhase = EGamePhase.MainMenu;
				Flush();
				Assert.Equal("Coupon WELCOME001 was already used. (202)", dialog.MessageLabel.text);
				Assert.True(dialog.IsOpen);

				// The back key closes the answer, the popup on top.
				EngineLoop.PressKey(KeyCode.Escape);
				Flush();
				Assert.False(dialog.IsOpen);
			}
			finally
			{
				Environment.SetEnvironmentVariable("CORGI_COUPON_URL", couponUrl);
			}
		}
	}
}
