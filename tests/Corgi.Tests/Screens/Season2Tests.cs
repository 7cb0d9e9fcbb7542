using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The world map's heroic side and season 2 on the host's world map view: the portals, a season 2 group's dungeons, expedition and tier dungeons.</summary>
	[Collection("engine")]
	public class Season2Tests : Corgi.Tests.Raids.RaidFixture
	{
		/// <summary>The world map of a player who cleared dungeon 13 (and what prepare adds), its maps built as the loader ends.</summary>
		private NewWorldmapSceneManager Cleared13(out GameServer.User me, params long[] more)
		{
			RepoSpecForBoth();
			CorgiStaticData.Instance.FinishProcessNew(null);
			me = SignIn("traveller", u => { u.ClearedDungeons.Add(13); u.ClearedDungeons.AddRange(more); });
			return Worldmap();
		}

		/// <summary>The season 2 portal asked and answered Yes: the season 2 map with its group buttons.</summary>
		private static void GotoS2(NewWorldmapSceneManager worldmap)
		{
			worldmap.OnClickGotoS2();
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			Assert.Equal(CorgiStaticStringData.Instance.GetLabelString("ConfirmGotoS2"), dialog.Message);
			dialog.OnClickButton(0);
			// The door closes over the change of maps and opens on the season 2 map.
			Assert.True(Play(() => GlobalUI.instance.uiLoadingDoor.IsClose, 600));
			Assert.True(Play(() => !GlobalUI.instance.uiLoadingDoor.IsClose, 600));
			Assert.Equal(SeasonType.Season2, GamePhaseManager.Instance.ActiveSeasonType);
			Flush();
		}

		/// <summary>The dungeon started from the party popup, fought to its result, which is returned.</summary>
		private static CombatResultDialog Fought()
		{
			Assert.True(Play(() => GamePhaseManager.Instance.GamePhase == EGamePhase.Combat && DungeonManager.Instance.State == DungeonState.PlayerAction));
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			Assert.True(Play(() => !combat.IsRunning && combat.combatResultDialog.IsOpen));
			Flush();
			return combat.combatResultDialog;
		}

		/// <summary>The navigation bar's world map button, once its door has opened (the button waits for it).</summary>
		private static void WorldmapButton()
		{
			Assert.True(Play(() => !((GNBDoor)GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GNBDoor)).gameObject.activeSelf, 600));
			GamePhaseManager.Instance.GetGNB().OnClickWorldmapButton();
		}

		/// <summary>A screen's serialized part.</summary>
		private static T Field<T>(object screen, string name)
		{
			return (T)FieldOf(screen, name).GetValue(screen);
		}

		[Fact]
		public void TheSeason2Portal_OpensTheSeason2Map_ADungeonOfItsGroupIsFought_AndTheOtherPortalGoesBack()
		{
			NewWorldmapSceneManager worldmap = Cleared13(out GameServer.User me);
			GameObject[] portals = Field<GameObject[]>(worldmap, "m_S2Portal");
			Assert.True(portals[0].activeInHierarchy);
			Assert.False(portals[1].activeInHierarchy);
			GotoS2(worldmap);
			Assert.False(portals[0].activeInHierarchy);
			Assert.True(portals[1].activeInHierarchy);

			// Group 4001 of map 4: its list shows dungeons 41 and 42; 41 is fought to its result.
			worldmap.OnClickDungeonGroupButton(4, 4001);
			Assert.True(Play(() => worldmap.dugeonListPanelS2.IsOpen, 300));
			Assert.Equal("Frozen Pass", GamePhaseManager.Instance.GetGNB().Title);
			SlotItemDungeon[] rows = Field<SlotItemDungeon[]>(worldmap.dugeonListPanelS2, "m_aSlotDungeons");
			Assert.Contains("Frozen Gate", rows[0].labelDungeonName.text);
			rows[0].OnClickDungeonButton();
			Flush();
			AddHeroes(3);
			GamePhaseManager.Instance.GetPartySelectDialog().OnClickStartButton();
			CombatResultDialog result = Fought();
			Assert.Contains(41L, me.ClearedDungeons);
			result.OnClickOKButton();
			Assert.True(Play(() => GamePhaseManager.Instance.GamePhase == EGamePhase.MainMenu && !GlobalUI.instance.uiLoadingDoor.IsClose));

			// The world map comes back as the season 2 map; its portal back asks and Yes opens season 1.
			worldmap = Worldmap();
			Assert.True(Play(() => portals[1].activeInHierarchy, 600));
			worldmap.OnClickGotoS1();
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			Assert.Equal(CorgiStaticStringData.Instance.GetLabelString("ConfirmGotoS1"), dialog.Message);
			dialog.OnClickButton(0);
			Assert.True(Play(() => GlobalUI.instance.uiLoadingDoor.IsClose, 600));
			Assert.True(Play(() => !GlobalUI.instance.uiLoadingDoor.IsClose, 600));
			Assert.Equal(SeasonType.Season1, GamePhaseManager.Instance.ActiveSeasonType);
			Assert.True(portals[0].activeInHierarchy);
			Assert.True(WorldmapBuilder.instance.isLoadedWorldmapNormal());
		}

		[Fact]
		public void ASeason2Expedition_IsChosenInItsGroup_RefusedWithNoHero_ThenStartedFinishedAndRewarded()
		{
			NewWorldmapSceneManager worldmap = Cleared13(out GameServer.User me, 41, 42);
			GotoS2(worldmap);
			// Its dungeons cleared, the group opens on its tier dungeons; back goes to its list.
			worldmap.OnClickDungeonGroupButton(4, 4001);
			TierDungeonGroupPanel tier = GamePhaseManager.Instance.GetTierDungeonGroupPanel();
			Assert.True(Play(() => tier.IsOpen, 300));
			tier.OnClickEscape();
			Assert.True(Play(() => worldmap.dugeonListPanelS2.IsOpen, 300));

			// The group's expedition row opens the choice; its row (expedition 302) the party popup.
			Field<SlotItemDungeon>(worldmap.dugeonListPanelS2, "m_slotExplore").OnClickDungeonButton();
			ExploreSelectDialog choice = GamePhaseManager.Instance.GetExploreSelectDialog();
			Assert.True(choice.IsOpen);
			SlotItemDungeon row = Field<SlotItemDungeon[]>(choice, "m_aSlots")[0];
			Assert.Equal("Scout the Frozen Pass", row.labelDungeonName.text);
			row.OnClickDungeonButton();
			ExplorePartySelectPopupS2 party = GamePhaseManager.Instance.GetExplorePartySelectDialogS2();
			Assert.True(party.IsOpen);

			// No hero: the popup's own check refuses it and sends nothing.
			party.OnClickExploreStartButton();
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			Assert.Equal(GameDataString.GetString("ExploreNotSelectParty"), dialog.Message);
			dialog.OnClickButton(0);
			Assert.Empty(me.Explores);

			// Three heroes sent: the info popup shows the expedition; finished now with gems, its reward is taken.
			AddHeroes(3);
			party.OnClickExploreStartButton();
			Flush();
			Assert.Equal(302L, (long)me.Explores.Values.Single()["exploreCode"]);
			ExploreInfoPopupS2 info = GamePhaseManager.Instance.GetExploreInfoDialogS2();
			Assert.True(info.IsOpen);
			info.OnClickExploreFastDoneButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();
			int gold = (int)me.Doc["gold"];
			info.OnClickExploreRewardButton();
			Flush();
			Assert.Equal(gold + 90, (int)me.Doc["gold"]);
			Assert.Equal(gold + 90, Player.Instance.Gold);
			Assert.Empty(me.Explores);
			Assert.All(Player.Instance.CharList, c => Assert.Null(c.ExploreId));
		}

		[Fact]
		public void ASeason2ExpeditionsPartyPopup_WithAVipTimeDiscount_ShowsTheExpeditionsShortenedTime()
		{
			// A VIP rank (4) that takes a fifth off an expedition's time: expedition 302's 600 s are 480.
			RepoSpecForBoth();
			SignIn("traveller", u =>
			{
				Sheet("vipBonusInfo", TestWorld.RepoTableWith("vipBonusInfo", 3, "[{\"code\": 4, \"vipRank\": 4, \"needVipPoint\": 5000, \"exploreTimeDiscount\": 20}]"));
				u.Doc["vip"] = 5000;
			});
			Worldmap().OnClickExploreS2Button(302, 4001);
			ExplorePartySelectPopupS2 party = GamePhaseManager.Instance.GetExplorePartySelectDialogS2();
			Assert.True(party.groupVipTag.activeSelf);
			Assert.Contains(": 8 min 0 s with VIP", party.labelDungeonName.text);
		}

		[Fact]
		public void ANewAccountsWorldmap_IsTheNormalMap_AndStaysSoUntilDungeon13IsCleared()
		{
			RepoSpecForBoth();
			SignIn("newcomer");
			Worldmap();
			GamePhaseManager phases = GamePhaseManager.Instance;
			Assert.Equal(WorldmapType.Normal, phases.ActiveWorldmapType);
			Assert.Equal(GameDataString.GetString("WorldmapNormalTitle"), phases.GetGNB().Title);

			// The world map button on the world map turns nothing heroic; a heroic choice kept from before reads normal.
			WorldmapButton();
			Assert.True(Play(() => !GlobalUI.instance.uiLoadingDoor.IsClose && !UICamera.InputStopping, 300));
			Assert.Equal(WorldmapType.Normal, phases.ActiveWorldmapType);
			phases.ActiveWorldmapType = WorldmapType.Heroic;
			Assert.Equal(WorldmapType.Normal, phases.ActiveWorldmapType);
		}

		[Fact]
		public void AfterDungeon13_TheWorldmapButtonTurnsTheMapHeroic_AHeroicDungeonIsFought_AndTheButtonTurnsItBack()
		{
			NewWorldmapSceneManager worldmap = Cleared13(out GameServer.User me);
			GamePhaseManager phases = GamePhaseManager.Instance;
			WorldmapButton();
			Assert.True(Play(() => phases.ActiveWorldmapType == WorldmapType.Heroic && WorldmapBuilder.instance.isLoadedWorldmapHeroic() && !UICamera.InputStopping, 600));
			Assert.Equal(GameDataString.GetString("WorldmapHeroicTitle"), phases.GetGNB().Title);

			// Heroic dungeon 31 of group 1001, fought to its result.
			worldmap.OnClickDungeonButton(31);
			Flush();
			AddHeroes(3);
			phases.GetPartySelectDialog().OnClickStartButton();
			CombatResultDialog result = Fought();
			Assert.True(Player.Instance.IsClearHeroicDungeon(31));
			result.OnClickOKButton();
			Assert.True(Play(() => phases.GamePhase == EGamePhase.MainMenu && !GlobalUI.instance.uiLoadingDoor.IsClose));

			// The world map comes back heroic; the button turns it normal.
			worldmap = Worldmap();
			Assert.Equal(WorldmapType.Heroic, phases.ActiveWorldmapType);
			WorldmapButton();
			Assert.True(Play(() => phases.ActiveWorldmapType == WorldmapType.Normal && !UICamera.InputStopping, 600));
			Assert.Equal(GameDataString.GetString("WorldmapNormalTitle"), phases.GetGNB().Title);
		}

		[Fact]
		public void ATierDungeon_OpensWithItsGroupOnceDungeon41IsCleared_AndIsFought()
		{
			NewWorldmapSceneManager worldmap = Cleared13(out GameServer.User me, 41);
			GotoS2(worldmap);
			worldmap.OnClickDungeonGroupButton(4, 4001);
			TierDungeonGroupPanel tier = GamePhaseManager.Instance.GetTierDungeonGroupPanel();
			Assert.True(Play(() => tier.IsOpen, 300));
			// The normal grade's tab lists tier dungeon 51.
			tier.OnClickTab((int)DungeonGrade.Normal);
			SlotItemDungeon row = Field<SlotItemDungeon[]>(tier, "m_aSlotItemDungeon")[0];
			Assert.True(row.gameObject.activeInHierarchy);
			Assert.Equal("Frozen Pass: Tier 1", row.labelDungeonName.text);
			row.OnClickDungeonButton();
			Flush();
			AddHeroes(3);
			GamePhaseManager.Instance.GetPartySelectDialog().OnClickStartButton();
			Fought();
			Assert.True(Player.Instance.IsClearTierDungeon(51));
		}
	}
}
