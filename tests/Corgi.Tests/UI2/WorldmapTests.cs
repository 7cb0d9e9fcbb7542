using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J3 the world map: a dungeon button, the party popup, entering the dungeon.</summary>
	[Collection("engine")]
	public class WorldmapTests : Ui2Fixture
	{
		[Fact]
		public void TestDungeon_IsEnteredFromThePartyPopup_WithoutAServerRequest_AndCombatBegins()
		{
			AllRepoSheets();
			GameServer.User me = SignIn("hero", u => Server.AddCharacter(u, 1));
			Scene(() =>
			{
				new GameObject("GlobalUI", typeof(GlobalUI));
				new GameObject("WorldmapBuilder", typeof(WorldmapBuilder));
				NewWorldmapSceneManager worldmap = new GameObject("Worldmap", typeof(NewWorldmapSceneManager)).GetComponent<NewWorldmapSceneManager>();
				NewPartySelectPopup party = new GameObject("Party", typeof(NewPartySelectPopup)).GetComponent<NewPartySelectPopup>();
				party.worldSceneManager = worldmap;
				// What the scene holds: the render target's texture with its material, the two maps.
				worldmap.UIworldmapRT = new GameObject("WorldmapRT", typeof(UITexture)).GetComponent<UITexture>();
				worldmap.UIworldmapRT.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				worldmap.worldmapNormal = new NewWorldmapSceneManager.WorldmapAssetGroup();
				worldmap.worldmapHeroic = new NewWorldmapSceneManager.WorldmapAssetGroup();
				for (int i = 0; i < 2; i++)
				{
					SlotItemPartyMember member = new GameObject("Member" + i, typeof(SlotItemPartyMember)).GetComponent<SlotItemPartyMember>();
					member.owner = party;
					party.slotPartyMemberList.Add(member);
				}
				party.slotPartyFriend = new GameObject("FriendSlot", typeof(SlotItemPartyFriend)).GetComponent<SlotItemPartyFriend>();
				party.slotPartyFriend.owner = party;
				party.friendScrollList = new GameObject("Partners", typeof(PartySelectFriendScrollList)).GetComponent<PartySelectFriendScrollList>();
				party.friendScrollList.owner = party;
				new GameObject("Dialog", typeof(Dialog));
			});
			EngineLoop.RunFrames(2);
			NewWorldmapSceneManager map = Find<NewWorldmapSceneManager>("Worldmap");
			// What the main scene's UnifiedSceneManager listens with: a phase change ends the view.
			int ended = 0;
			GamePhaseManager.Instance.SetEndPhaseHandler(() => ended++);

			// The dungeon button asks for the partners, then opens the party popup with the heroes.
			map.OnClickDungeonButton(11);
			Flush();
			NewPartySelectPopup popup = GamePhaseManager.Instance.GetPartySelectDialog();
			Assert.True(popup.IsOpen);
			EngineLoop.RunFrames(5);
			SlotItemSubCharacter hero = Object.FindObjectsOfType<SlotItemSubCharacter>().Single(s => s.CachedCharacter != null);
			hero.OnClickAddPartyButton();
			Assert.Equal((string)me.Characters[0]["characterId"], popup.GetPartyMemeberList()[0]);

			// Dungeon 11 is entered with a reply made on the spot: no server is needed.
			Server.Stop();
			Server = null;
			popup.OnClickStartButton();
			Flush();

			Assert.Equal(11, DungeonManager.Instance.GetCurDungeon().Code);
			Assert.Equal(EGamePhase.Combat, GamePhaseManager.Instance.GamePhase);
			Assert.Equal(1, ended);
			Assert.Equal(CorgiSceneName.COMBAT, GamePhaseManager.Instance.NextSceneName);
		}
	}
}
