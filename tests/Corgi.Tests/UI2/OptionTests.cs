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
			GameServer.User user = SignIn("options");
			LoadConnectInfo();
			Singleton<UserDataManager>.Instance.Init(null);
			Scene(() =>
			{
				new GameObject("GNB", typeof(GlobalNavigationManager));
				OptionDialog options = new GameObject("Options", typeof(OptionDialog)).GetComponent<OptionDialog>();
				for (int i = 0; i < 3; i++)
					options.graphicQulityButtons.Add(new GameObject("Quality" + i, typeof(UIToggle)).GetComponent<UIToggle>());
				for (int i = 0; i < 2; i++)
					options.frameRateButtons.Add(new GameObject("FrameRate" + i, typeof(UIToggle)).GetComponent<UIToggle>());
				new GameObject("Dialog", typeof(Dialog));
				// The prefab wires the slider's change to the dialog.
				options.bgmSlider = new GameObject("Bgm", typeof(UISlider)).GetComponent<UISlider>();
				options.bgmSlider.onChange.Add(new EventDelegate(options.OnChangeBGM));
			});
			EngineLoop.RunFrames(2);

			Find<GlobalNavigationManager>("GNB").OnClickOptionButton();
			OptionDialog dialog = GamePhaseManager.Instance.GetOptionDialog();
			Assert.True(dialog.IsOpen);
			Assert.Equal(1f, dialog.bgmSlider.value);

			dialog.bgmSlider.value = 0.25f;
			dialog.Apply();
			Flush();
			EngineLoop.RunFrames(10);

			Assert.False(dialog.IsOpen);
			Assert.Contains("0.25", File.ReadAllText(Path.Combine(Application.persistentDataPath, "OptionConfig.json")));
			Singleton<OptionManager>.Destory();
			Singleton<OptionManager>.Instance.Load();
			Assert.Equal(0.25f, Singleton<OptionManager>.Instance.OptionValues.bgmVolume);

			// The next sign-in hands the record back, and every section of it is read.
			Assert.NotNull(user.GameData["option"]);
			Assert.NotNull(user.GameData["tutorial"]);
			Singleton<UserDataManager>.Destory();
			Assert.True(Singleton<UserDataManager>.Instance.Init(new JSONObject(GameServer.Server.Json(user.GameData))));
		}
	}
}
