using System.Linq;
using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>
	/// The world map's special list: a periodic and a term event dungeon fought from their
	/// slots to the result, and the side story fought with its preset heroes.
	/// </summary>
	[Collection("engine")]
	public class EventDungeonTests : ServerScreenFixture
	{
		/// <summary>The shown slots of the world map's dungeon list (the special list, a group's dungeons), in the order they were made.</summary>
		private static SlotItemDungeon[] Slots()
		{
			return GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>().dugeonListPanel.GetComponentsInChildren<SlotItemDungeon>();
		}

		/// <summary>
		/// The special list opened on the world map; the group's slot opens its dungeon list, whose
		/// dungeon's slot opens the party popup; two heroes fight it to the result, which shows the
		/// gold the server paid.
		/// </summary>
		private void FightFromTheSpecialList(GameServer.User me, string groupTable, long groupCode)
		{
			NewWorldmapSceneManager worldmap = CombatTests.Worldmap();
			worldmap.OnClickSpecialDungeonButton();
			Flush();
			Slots().Single(s => s.DungeonCode == groupCode).OnClickDungeonButton();
			Flush();
			long dungeonCode = CorgiStaticData.Instance.GetData<SpecDungeonGroupInfo>(groupTable, groupCode).dungeonCodeList[0];
			Slots().Single(s => s.DungeonCode == dungeonCode).OnClickDungeonButton();
			Flush();
			NewPartySelectPopup party = GamePhaseManager.Instance.GetPartySelectDialog();
			Assert.True(party.IsOpen);
			foreach (SlotItemSubCharacter hero in CombatTests.Heroes().Take(2))
				hero.OnClickAddPartyButton();

			int gold = (int)me.Doc["gold"];
			party.OnClickStartButton();
			Assert.True(Play(() => GamePhaseManager.Instance.GamePhase == EGamePhase.Combat && DungeonManager.Instance.State == DungeonState.PlayerAction));
			Assert.Equal(dungeonCode, DungeonManager.Instance.GetCurDungeon().Code);
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			Assert.True(Play(() => !combat.IsRunning));
			Assert.True(combat.combatResultDialog.IsOpen);
			int reward = CorgiLogicHelper.GetSpecDungeonInfo(dungeonCode).rewardGold2;
			Assert.Equal(reward.ToString(), combat.combatResultDialog.goldLabel.text);
			Assert.Equal(gold + reward, (int)me.Doc["gold"]);
		}

		[Fact]
		public void ThePeriodicDungeonOpenNow_IsEnteredFromTheSpecialList_AndFoughtToItsReward()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("hunter");
			MainScene();
			long now = CorgiTime.serverTimestamp;
			PeriodicDungeonInfo open = Player.Instance.GetPeriodicDungeonList().First(p => p.startTimestamp <= now && now <= p.endTimestamp);
			FightFromTheSpecialList(me, "periodicDungeonGroup", open.dungeonGroupCode);
		}

		[Fact]
		public void TheTermDungeon_IsEnteredFromTheSpecialList_AndFoughtToItsReward()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("festival");
			MainScene();
			FightFromTheSpecialList(me, "termDungeonGroupInfo", 801);
		}

		/// <summary>The special list's side story slot (after the abyss) opens its dialog; its hero's slot lists the episodes.</summary>
		private static SlotItemDungeon[] SideStoryEpisodes()
		{
			CombatTests.Worldmap().OnClickSpecialDungeonButton();
			Flush();
			Slots()[1].OnClickDungeonButton();
			UISubStoryDialog story = GamePhaseManager.Instance.GetSubStoryDialog();
			Assert.True(story.IsOpen);
			story.charSubSlotList[0].Select();
			// The rows of an earlier showing go at the frame's end.
			EngineLoop.RunFrames(1);
			return story.grid.GetComponentsInChildren<SlotItemDungeon>();
		}

		[Fact]
		public void TheSideStory_AfterDungeon13_FightsItsFirstEpisodeWithThePresetHeroes_AndOpensTheSecondOnlyThen()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("storyteller", u => u.ClearedDungeons.Add(13));
			MainScene();
			SlotItemDungeon[] episodes = SideStoryEpisodes();
			Assert.Equal(2, episodes.Length);
			// The second episode's button takes no touch until the first is cleared.
			Assert.False(episodes[1].buttonEnterDungeon.isEnabled);

			// The first episode's party: the preset heroes, locked in their places.
			episodes[0].OnClickDungeonButton();
			UISubStoryPartyPopup party = GamePhaseManager.Instance.GetSubStoryPartyDialog();
			Assert.True(party.IsOpen);
			Assert.Equal(new long[] { 1, 1 }, party.partySlotSubCharList.Where(s => s.gameObject.activeSelf).Select(s => s.CachedCharacter.Code));
			Assert.True(party.LockIcon[1].activeSelf);
			Assert.False(party.LockIcon[2].activeSelf);

			int gold = (int)me.Doc["gold"];
			party.OnClickBattleStartButton();
			Assert.True(Play(() => GamePhaseManager.Instance.GamePhase == EGamePhase.Combat && DungeonManager.Instance.State == DungeonState.PlayerAction));
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			Assert.True(Play(() => !combat.IsRunning));
			Assert.True(combat.combatResultDialog.IsOpen);
			Assert.True((int)me.Doc["gold"] > gold);
			Assert.Equal(((int)me.Doc["gold"] - gold).ToString(), combat.combatResultDialog.goldLabel.text);

			// Back on the world map, the second episode can be entered.
			combat.combatResultDialog.OnClickOKButton();
			Assert.True(Play(() => GamePhaseManager.Instance.GamePhase == EGamePhase.MainMenu && combat == null && !GlobalUI.instance.uiLoadingDoor.IsClose));
			Flush();
			episodes = SideStoryEpisodes();
			Assert.True(episodes[1].buttonEnterDungeon.isEnabled);
		}
	}
}
