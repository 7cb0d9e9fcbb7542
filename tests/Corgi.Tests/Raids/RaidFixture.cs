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
	/// The raids from the host's main scene: the social screens' fixture (a fresh world, a server,
	/// a signed-in player, guilds), the world map reached from the navigation bar, the frames that
	/// play a combat, and requests sent as another account of the same server.
	/// </summary>
	public abstract class RaidFixture : Corgi.Tests.Social.SocialFixture
	{
		/// <summary>The host's main scene (after SignIn), then the world map view from the navigation bar.</summary>
		protected static NewWorldmapSceneManager Worldmap()
		{
			MainScene();
			GamePhaseManager.Instance.GetGNB().OnClickWorldmapButton();
			Assert.True(EngineLoop.RunUntil(() => GamePhaseManager.Instance.GamePhase == EGamePhase.WorldMap, 600));
			return GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();
		}

		/// <summary>The combat screen's frames (ScreenFixture.Play), with room for a raid's longer fights.</summary>
		protected static new bool Play(Func<bool> until, int maxFrames = 6000)
		{
			return Corgi.Tests.Screens.ScreenFixture.Play(until, maxFrames);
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
