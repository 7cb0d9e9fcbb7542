using System;
using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Raids
{
	/// <summary>
	/// The raid variants on the combat screen: the social screens' fixture (a fresh world, a server,
	/// a signed-in player, guilds), the combat scene as its prefab holds it (with the raid's info panel), the
	/// frames that play it, and requests sent as another account of the same server.
	/// </summary>
	public abstract class RaidFixture : Corgi.Tests.Social.SocialFixture
	{
		private static T Child<T>(Component parent, string name) where T : Component
		{
			GameObject go = new GameObject(name, typeof(T));
			go.transform.parent = parent.transform;
			return go.GetComponent<T>();
		}

		/// <summary>The combat scene: four hero places, five monster places, six skill slots, the result dialog, the raid panel and talk line.</summary>
		private static void CombatScene()
		{
			new GameObject("Dialog", typeof(Dialog));
			CombatSceneManager combat = new GameObject("CombatSceneManager", typeof(CombatSceneManager)).GetComponent<CombatSceneManager>();
			combat.CharacterCombatComponentList = new CharacterCombatComponent[4];
			for (int i = 0; i < 4; i++)
				combat.CharacterCombatComponentList[i] = new CharacterCombatComponent(Child<Corgi.UI.Character>(combat, "Hero" + i), Child<UIButtonIDEx>(combat, "HeroButton" + i), Child<UnitTouchIndicator>(combat, "HeroTouch" + i));
			combat.MonsterCombatComponentList = new MonsterCombatComponent[5];
			for (int i = 0; i < 5; i++)
				combat.MonsterCombatComponentList[i] = new MonsterCombatComponent(Child<Transform>(combat, "MonsterModel" + i).gameObject, Child<Corgi.UI.Monster>(combat, "Monster" + i), Child<UIButtonIDEx>(combat, "MonsterButton" + i), Child<UnitTouchIndicator>(combat, "MonsterTouch" + i));
			combat.skillSlots = Child<CombatSkillSlotList>(combat, "SkillSlots");
			combat.skillSlots.Slots = new BaseSlot[6];
			for (int i = 0; i < 6; i++)
				combat.skillSlots.Slots[i] = Child<CombatSkillSlot>(combat.skillSlots, "Slot" + i);
			combat.raidInfoPanel = Child<RaidCombatInfoPanel>(combat, "RaidInfo");
			new GameObject("RaidTalkLine", typeof(RaidTalkLine));
		}

		/// <summary>
		/// The first scene (the screens of the window the raid is entered from, built by
		/// <paramref name="screens"/>, with the game's global parts), and the scenes a phase
		/// change loads; the phase manager steps as CorgiInitObject steps it.
		/// </summary>
		protected GamePhaseManager RaidWorld(Action screens)
		{
			Scene(() =>
			{
				new GameObject("GlobalUI", typeof(GlobalUI));
				new GameObject("PreloadManager", typeof(PreloadManager));
				new GameObject("PhaseDriver", typeof(Corgi.Tests.UI1.CombatTests.PhaseDriver));
				screens();
			});
			EngineLoop.RegisterScene("scene_loading_plain", () => new GameObject("GameSceneLoader", typeof(GameSceneLoader)));
			EngineLoop.RegisterScene("scene_blank", () => { });
			EngineLoop.RegisterScene("scene3_combat", CombatScene);
			EngineLoop.RegisterScene("scene0_main", () => { });
			GamePhaseManager phases = GamePhaseManager.Instance;
			phases.SetBeginPhaseHandler(() => { });
			phases.SetEndPhaseHandler(() => { });
			return phases;
		}

		/// <summary>The combat screen's frames (Ui1Fixture.Play), with room for a raid's longer fights.</summary>
		protected static new bool Play(Func<bool> until, int maxFrames = 6000)
		{
			return Corgi.Tests.UI1.Ui1Fixture.Play(until, maxFrames);
		}

		/// <summary>A party popup of four places, in the world map's scene (the party goes to the world map, which enters the combat).</summary>
		protected static T PartyPopup<T>(UIWidgetType type) where T : NewPartySelectPopup
		{
			NewWorldmapSceneManager worldmap = new GameObject("Worldmap", typeof(NewWorldmapSceneManager)).GetComponent<NewWorldmapSceneManager>();
			worldmap.UIworldmapRT = new GameObject("WorldmapRT", typeof(UITexture)).GetComponent<UITexture>();
			worldmap.UIworldmapRT.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			T party = new GameObject("Party").AddComponent<T>();
			if (type != UIWidgetType.Undefined)
				party.CorgiWidgetType = type;
			party.worldSceneManager = worldmap;
			for (int i = 0; i < 4; i++)
			{
				SlotItemPartyMember member = new GameObject("Member" + i, typeof(SlotItemPartyMember)).GetComponent<SlotItemPartyMember>();
				member.owner = party;
				party.slotPartyMemberList.Add(member);
			}
			return party;
		}

		/// <summary>The player puts each of its heroes listed in the open party popup into the party.</summary>
		protected static void AddHeroes(int count)
		{
			Assert.True(Play(() => UnityEngine.Object.FindObjectsOfType<SlotItemSubCharacter>().Count(s => s.CachedCharacter != null) == count, 30));
			foreach (SlotItemSubCharacter hero in UnityEngine.Object.FindObjectsOfType<SlotItemSubCharacter>().Where(s => s.CachedCharacter != null))
				hero.OnClickAddPartyButton();
		}

		/// <summary>Requests sent by <paramref name="send"/> go as another account of the server (answered before this returns).</summary>
		protected void As(GameServer.User user, Action send)
		{
			string userId = Singleton<CorgiUserInfo>.Instance.userId, token = Singleton<CorgiUserInfo>.Instance.authToken;
			user.AuthToken = GameServer.Server.RandomToken(20);
			Singleton<CorgiUserInfo>.Instance.userId = user.UserId;
			Singleton<CorgiUserInfo>.Instance.authToken = user.AuthToken;
			send();
			Flush();
			Singleton<CorgiUserInfo>.Instance.userId = userId;
			Singleton<CorgiUserInfo>.Instance.authToken = token;
		}
	}
}
