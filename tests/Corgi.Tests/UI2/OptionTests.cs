using System.IO;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J14 options and J15 the player's saved UI state.</summary>
	[Collection("engine")]
	public class OptionTests : Ui2Fixture
	{
		[Fact]
		public void Options_SetInTheDialog_AreWrittenToTheFile_AndSentToTheServerWithTheUserData()
		{
			RepoSpecForBoth();
			GameServer.User user = SignIn("options");
			LoadConnectInfo();
			Singleton<UserDataManager>.Instance.Init(null);
			MainScene();

			GamePhaseManager.Instance.GetGNB().OnClickOptionButton();
			OptionDialog dialog = GamePhaseManager.Instance.GetOptionDialog();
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
	}
}
