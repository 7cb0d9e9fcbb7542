using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>Options and the player's saved UI state.</summary>
	[Collection("engine")]
	public class OptionTests : ServerScreenFixture
	{
		[Fact]
		public void Options_SetInTheDialog_AreWrittenToTheFile_AndSentToTheServerWithTheUserData()
		{
			GameServer.User user = MainSceneOf("options");
			OptionDialog dialog = Options();
			Assert.True(dialog.IsOpen);
			Assert.Equal(1f, dialog.bgmSlider.value);

			// The slider reports its change to the dialog; the graphic quality changes too, which
			// the dialog says needs a word.
			dialog.bgmSlider.value = 0.25f;
			dialog.OnClickGraphicOption(1);
			dialog.Apply();
			Flush();
			EngineLoop.RunFrames(10);

			Assert.False(dialog.IsOpen);
			Assert.Equal("The graphic quality applies from the next start.", GamePhaseManager.Instance.GetDialogUI().MessageLabel.text);
			Assert.Contains("0.25", File.ReadAllText(Path.Combine(Application.persistentDataPath, "OptionConfig.json")));
			Singleton<OptionManager>.Destory();
			Singleton<OptionManager>.Instance.Load();
			Assert.Equal(0.25f, Singleton<OptionManager>.Instance.OptionValues.bgmVolume);
			Assert.Equal(1, Singleton<OptionManager>.Instance.OptionValues.graphicQuality);

			// The next sign-in hands the record back, and every section of it is read.
			Assert.Equal(1, (int)user.GameData["option"]["graphicQuality"]);
			Assert.NotNull(user.GameData["tutorial"]);
			Singleton<UserDataManager>.Destory();
			Assert.True(Singleton<UserDataManager>.Instance.Init(new JSONObject(GameServer.Server.Json(user.GameData))));
		}

		/// <summary>A signed-in account (its user data loaded) in the host's main scene.</summary>
		private GameServer.User MainSceneOf(string nickname)
		{
			RepoSpecForBoth();
			GameServer.User user = SignIn(nickname);
			LoadConnectInfo();
			Singleton<UserDataManager>.Instance.Init(null);
			MainScene();
			return user;
		}

		/// <summary>The option dialog of the host's main scene, opened from the navigation bar.</summary>
		private static OptionDialog Options()
		{
			GamePhaseManager.Instance.GetGNB().OnClickOptionButton();
			Flush();
			return GamePhaseManager.Instance.GetOptionDialog();
		}

		private static T Control<T>(OptionDialog dialog, string name) where T : Component
		{
			return dialog.GetComponentsInChildren<T>().Single(c => c.name == name);
		}

		[Fact]
		public void ThePushSwitchAndTheChatPreview_FlippedAndApplied_ReachTheFile_TheUserDataSent_AndThePushSdk()
		{
			GameServer.User user = MainSceneOf("switches");
			// Signed in through the SDK (the guest sign-in): it takes the push settings.
			CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk = true;
			OptionDialog dialog = Options();

			List<string> log = new List<string>();
			Application.LogCallback record = (message, stack, type) => log.Add(message);
			Application.logMessageReceived += record;
			UICamera.SimulateClick(Control<UIOnOff>(dialog, "m_uiAlimPushOn").gameObject);
			UICamera.SimulateClick(Control<UIOnOff>(dialog, "m_uiDisplayChatingPreview").gameObject);
			dialog.Apply();
			Flush();
			Application.logMessageReceived -= record;

			string file = File.ReadAllText(Path.Combine(Application.persistentDataPath, "OptionConfig.json"));
			Assert.Contains("\"alim_push_on\":false", file);
			Assert.Contains("\"display_chating_preview_name\":false", file);
			Assert.False((bool)user.GameData["option"]["alim_push_on"]);
			Assert.False((bool)user.GameData["option"]["display_chating_preview_name"]);
			Assert.Contains(log, line => line.StartsWith("[VelraRia stand-in] push settings:") && line.Contains("usePush False, useNotice False"));
		}

		/// <summary>The dialog's answer that restarts the game, with the restarted launcher pointed at the stand-in server.</summary>
		private void Restart(Dialog box)
		{
			Environment.SetEnvironmentVariable("CORGI_CDS_URL", Server.BaseUrl.TrimEnd('/'));
			Environment.SetEnvironmentVariable("CORGI_CDN_URL", Server.BaseUrl.TrimEnd('/'));
			box.OnClickButton(0);
			EngineLoop.RunFrames(5);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<GameLauncher>());
		}

		[Fact]
		public void ALanguageChosen_IsAskedToRestart_AndTheRestartedGameSpeaksIt()
		{
			MainSceneOf("linguist");
			OptionDialog dialog = Options();

			// The list's item chosen, as the list sets it.
			Control<UIPopupList>(dialog, "m_uiLaguage").value = "Korean";
			dialog.Apply();
			Dialog box = GamePhaseManager.Instance.GetDialogUI();
			Assert.Equal("The game restarts to change the language.", box.MessageLabel.text);
			Restart(box);

			// The restarted launcher loads the options.
			Assert.True(EngineLoop.RunUntil(() => DefaultLanguage.Lang == LangType.ko, 300));
			Assert.Equal("로그인", GameDataString.GetString("Login"));
		}

		[Fact]
		public void AServerChosen_AGuestIsToldToSignIn_TheCurrentOneAgainDoesNothing_AnAccountsYesRestartsOnIt()
		{
			MainSceneOf("traveller");
			CorgiUserInfo.Instance.isGuset = true;
			UIPopupList servers = Control<UIPopupList>(Options(), "m_uiConnectingServer");
			Dialog box = GamePhaseManager.Instance.GetDialogUI();
			Assert.Equal(new[] { "LOCAL", "LOCAL2" }, servers.items);

			servers.value = "LOCAL2";
			Assert.Equal("Sign in to an account to change the server.", box.MessageLabel.text);
			box.OnClickButton(0);
			EngineLoop.RunFrames(10);
			servers.value = "LOCAL";
			Assert.False(box.IsOpen);

			CorgiUserInfo.Instance.isGuset = false;
			servers.value = "LOCAL2";
			Assert.Equal("The game restarts on the chosen server. Change the server?", box.MessageLabel.text);
			Restart(box);
			// What the next start reads back.
			Assert.Equal(1, Singleton<CorgiClient>.Instance.GetServerIndexFromCurrentServerFile());
		}
	}
}
