using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>Logging in: a new player's Hive login, nickname, sign-up and sign-in, then the lobby.</summary>
	[Collection("engine")]
	public class LoginTests : ServerScreenFixture
	{
		[Fact]
		public void NewPlayer_ChoosesANickname_IsSignedUpAndIn_AndTheMainSceneOpens()
		{
			AllRepoSheets();
			StartServer();
			// What the launcher did before: the Hive SDK initialized.
			CommonModuleDelegate.Reset();
			CommonModuleDelegate.Initialize();
			Assert.True(EngineLoop.RunUntil(() => CommonModuleDelegate.isInitilized, 100));
			// The host's login scene over the launcher's kept objects, as the title loads it.
			LauncherServices();
			UnityEngine.SceneManagement.SceneManager.LoadScene(CorgiSceneName.LOGIN, UnityEngine.SceneManagement.LoadSceneMode.Additive);
			EngineLoop.RunFrames(2);
			LoginPopup popup = GamePhaseManager.Instance.GetLoginPopup();

			// The Hive login button: the account is new to the game server, so the nickname
			// popup asks for a name.
			popup.OnClickHiveLoginButton();
			Flush();
			Assert.True(popup.nicknamePopup.IsOpen);
			popup.nicknamePopup.nicknameInput.value = "newbie";
			popup.nicknamePopup.OnCheckNicknameButton();
			Flush();
			Assert.True(EngineLoop.RunUntil(() => GamePhaseManager.Instance.GamePhase == EGamePhase.MainMenu, 600));

			GameServer.User user = Server.State.FindByNickname("newbie");
			Assert.NotNull(user);
			Assert.Equal(CommonModuleDelegate.vid, user.Vid);
			Assert.True(Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk);
			Assert.Equal(user.UserId, Player.Instance.Id);
			Assert.Equal("newbie", Player.Instance.Nickname);
			Assert.NotNull(Object.FindObjectOfType<UnifiedSceneManager>());
			Assert.Equal(EGamePhase.MainMenu, GamePhaseManager.Instance.GamePhase);
		}

		/// <summary>The version check of the start against the CDN's version.xml: a build of three parts below the minimum must be updated.</summary>
		[Fact]
		public void ABuildOfThreePartsBelowTheCdnMinimum_NeedsTheUpdate()
		{
			StartServer();
			Server.ReleaseVersion = "1.1.0";
			ResourceHelper.CDN_ROOT = Server.BaseUrl.TrimEnd('/');
			System.IO.Directory.CreateDirectory(Application.dataPath + "/Resources");
			System.IO.File.WriteAllText(Application.dataPath + "/Resources/build_version.txt", "1.0.5");

			StaticCoroutine.DoCoroutine(CorgiVersion.CrtLoadVersionInfo());
			Assert.True(EngineLoop.RunUntil(() => { System.Threading.Thread.Sleep(1); return CorgiVersion.GetVersionType() == CorgiVersion.eVersionType.E_RELEASE; }, 3000));
			Assert.True(CorgiVersion.NeedApplicationUpdate());
		}

		/// <summary>The launcher's country check (mcc) against a CDS address that answers an error: the start stops there with the error shown.</summary>
		[Fact]
		public void ACountryCheckAnsweringAnError_StopsTheStart_WithTheErrorShown()
		{
			StartServer();
			string cds = System.Environment.GetEnvironmentVariable("CORGI_CDS_URL");
			System.Environment.SetEnvironmentVariable("CORGI_CDS_URL", Server.BaseUrl + "missing");
			try
			{
				Host.SceneTable.Register();
				EngineLoop.LoadFirstScene(CorgiSceneName.LAUNCHER);
				GameLauncher launcher = Object.FindObjectOfType<GameLauncher>();
				UILoading loading = (UILoading)FieldOf(launcher, "m_uiLoading").GetValue(launcher);
				UILabel desc = (UILabel)FieldOf(loading, "m_uiLoadingProgressDesc").GetValue(loading);
				Assert.True(EngineLoop.RunUntil(() => { System.Threading.Thread.Sleep(1); return desc.text.StartsWith("[OnCrtCheckMcc]404"); }, 3000));
				EngineLoop.RunFrames(30);

				// Still the error, and the start went no further: the Hive SDK was not started.
				Assert.StartsWith("[OnCrtCheckMcc]404", desc.text);
				Assert.False(CommonModuleDelegate.isInitilized);
			}
			finally
			{
				System.Environment.SetEnvironmentVariable("CORGI_CDS_URL", cds);
			}
		}
	}
}
