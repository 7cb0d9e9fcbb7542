using System.Collections.Generic;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Guide
{
	/// <summary>The in-game guides: the shipped world-map guide after the first dungeon is cleared.</summary>
	public class GuideTests : GuideFixture
	{
		[Fact]
		public void WorldmapGuide_FiresOnTheSceneChange_OnlyOnceItsDungeonIsCleared_AndIsSavedDone()
		{
			// A player past the opening chapter.
			GameServer.User me = SignIn("returner", u => u.GameData = JsonNode.Parse("{\"tutorial\":{\"enable\":true,\"chapter\":10001},\"guide\":[],\"option\":{}}"));
			LoadUserData(me);
			MainScreen();
			Flush();
			TutorialPopupManager popup = GamePhaseManager.Instance.GetInstantTutorialPopup();

			// Entering the world map (its phase begins with the navigation bar's start-up queue)
			// before dungeon 11 is cleared: nothing.
			GamePhaseManager.Instance.GamePhase = EGamePhase.WorldMap;
			Flush();
			Assert.False(popup.IsOpen);
			Assert.False(GuideManager.Instance.IsGuideDone(1));

			// What the combat screen registers when dungeon 11 is cleared with one item dropped.
			GuideManager.Instance.AddGuideCondition(GuideConditionType.DungeonClear, "11");
			Drop drop = new Drop();
			drop.Add(new List<DropItem> { new DropItem { ItemCode = 5001, Stack = 1 } });
			GuideManager.Instance.AddGuideConditionDungeonClearReward(drop);

			GamePhaseManager.Instance.GamePhase = EGamePhase.MainMenu;
			Flush();
			GamePhaseManager.Instance.GamePhase = EGamePhase.WorldMap;
			EngineLoop.RunFrames(3);
			Assert.True(popup.IsOpen);
			Assert.Equal(Text(60001), popup.messageText.text);
			Flush();
			Assert.True((bool)me.GameData["guide"][0]["done"]);

			Assert.True(UICamera.SimulateClick(popup.coverBox));
			EngineLoop.RunFrames(3);
			Assert.False(popup.IsOpen);

			// Done and not repeatable: the next visit shows nothing.
			GamePhaseManager.Instance.GamePhase = EGamePhase.MainMenu;
			Flush();
			GamePhaseManager.Instance.GamePhase = EGamePhase.WorldMap;
			Flush();
			Assert.False(popup.IsOpen);
		}

		[Fact]
		public void HoldingAGuidedWidget_ShowsItsBalloon_AndLettingGoHidesIt()
		{
			SignIn("holder");
			MainScene();
			// The rank list's reward tiers, as the rank list opens them: its guide holds the reward text's key.
			RankRewardDialog rewards = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.RankRewardDialog) as RankRewardDialog;
			rewards.SetWeeklyRankingReward(CorgiLogicHelper.GetSpecRankingInfo(102).rankingReward);
			rewards.Open();
			BalloonGuideOwner owner = rewards.ballonGuide;
			owner.OwnerLabelList.Add(new GameObject("GuideLabel", typeof(UILabel)).GetComponent<UILabel>());
			EngineLoop.RunFrames(2);
			BalloonGuidePopup balloon = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.BalloonGuidePopup) as BalloonGuidePopup;
			UILabel label = owner.OwnerLabelList[0];
			label.color = Color.white;

			// What NGUI sends when a touch goes down on the widget and stays.
			owner.gameObject.SendMessage("OnPress", true);
			EngineLoop.RunFrames(2);
			Assert.True(balloon.IsOpen);
			Assert.Equal(CorgiStaticStringData.Instance.GetString(LangStringType.system, "OtherRankRewardTextKST"), balloon.guideMessage.text);
			Assert.Equal(Corgi.Art.CorgiColorInst.COLOR_BALLOON_TARGET, label.color);

			owner.gameObject.SendMessage("OnPress", false);
			EngineLoop.RunFrames(2);
			Assert.False(balloon.IsOpen);
			Assert.Equal(Color.white, label.color);
		}
	}
}
