using Corgi;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Misc
{
	/// <summary>Labels take their text once the design data is in, and the font of the language.</summary>
	[Collection("engine")]
	public class LocalizeTests : MiscFixture
	{
		public override void Dispose()
		{
			DefaultLanguage.Lang = LangType.ko;
			StaticDataManager.Destory();
			base.Dispose();
		}

		[Fact]
		public void ALabelWaitsForTheDataThenShowsItsText_InTheFontAndSizeOfTheLanguage()
		{
			DefaultLanguage.Lang = LangType.ja;
			CorgiStaticStringData.Destory();
			StaticDataManager.Destory();
			Sheet("lang_system_ja", "[{\"k\": \"BtnOk\", \"t\": \"はい\"}]");

			GameObject go = new GameObject("ok_label");
			go.SetActive(false);
			UILabel label = go.AddComponent<UILabel>();
			label.trueTypeFont = new Font();
			label.fontSize = 20;
			label.text = "OK";
			UILabelLocalize localize = go.AddComponent<UILabelLocalize>();
			localize.isDisable = false;
			localize.stringType = LangStringType.system;
			localize.key = "BtnOk";
			go.SetActive(true);

			EngineLoop.RunFrames(3);
			Assert.Equal("OK", label.text);
			Assert.Equal("UDTypos515", label.trueTypeFont.name);
			Assert.Equal(18, label.fontSize);

			// The data check answered, with nothing to download: the data counts as loaded.
			StaticCoroutine.DoCoroutine(StaticDataManager.Instance.AsyncLoadBinaryData());
			Assert.True(EngineLoop.RunUntil(() => StaticDataManager.Instance.IsLoadCompleted, 50));
			EngineLoop.RunFrames(3);
			Assert.Equal("はい", label.text);
		}
	}
}
