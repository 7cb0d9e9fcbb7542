using System;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Social
{
	/// <summary>
	/// The social screens' tests: a fresh world first, then the engine, server and sign-in of the
	/// screens' fixture (ScreenFixture), and a way to play as another account of the same server.
	/// </summary>
	public abstract class SocialFixture : Corgi.Tests.Screens.ScreenFixture
	{
		/// <summary>
		/// Plays on as another account of the running server: the client signs in as it, and the
		/// sign-in reply is loaded as the login does.
		/// </summary>
		protected void Become(GameServer.User user)
		{
			user.AuthToken = GameServer.Server.RandomToken(20);
			Singleton<CorgiUserInfo>.Instance.userId = user.UserId;
			Singleton<CorgiUserInfo>.Instance.authToken = user.AuthToken;
			// The managers of the previous account let go of the chat's events first.
			Singleton<GuildManager>.Instance.Destroy();
			Singleton<GuildRaidManager>.Instance.Destroy();
			Singleton<Player>.Destory();
			Singleton<FriendManager>.Destory();
			Singleton<GuildManager>.Destory();
			Singleton<GuildRaidManager>.Destory();
			Singleton<RaidManager>.Destory();
			JSONObject reply = new JSONObject(GameServer.Server.Json(Server.SigninReply(user)));
			Singleton<Player>.Instance.InitObject(reply);
			Singleton<GuildManager>.Instance.Load(reply);
			Singleton<GuildRaidManager>.Instance.Load(reply);
		}

		/// <summary>
		/// The chat and the guild managers start as CorgiInitObject starts them (their Awake hooks
		/// them on the chat's events); the signed-in player's guild chat is joined on the next frames.
		/// </summary>
		protected void StartChat()
		{
			Singleton<ChatingManager>.Instance.Awake();
			Singleton<GuildManager>.Instance.Awake();
			Singleton<GuildRaidManager>.Instance.Awake();
			Singleton<GuildManager>.Instance.ConnectChaitng();
			Assert.True(RunUntil(() => Singleton<ChatingManager>.Instance.IsJoined));
		}

		/// <summary>A text table of the language the client's default options take (this machine's).</summary>
		protected void Texts(string table, params string[] keyAndText)
		{
			System.Text.StringBuilder rows = new System.Text.StringBuilder("[");
			for (int i = 0; i + 1 < keyAndText.Length; i += 2)
				rows.Append(i == 0 ? "" : ",").Append("{\"k\":\"").Append(keyAndText[i]).Append("\",\"t\":\"").Append(keyAndText[i + 1]).Append("\"}");
			// Into the text tables, as the game's spec load puts each row.
			foreach (JSONObject row in new JSONObject(rows.Append("]").ToString()).list)
				CorgiStaticStringData.Instance.AddString("lang_" + table + "_" + OptionConst.GetDefaultLanguage(Application.systemLanguage), 0, row);
		}

		/// <summary>The guild tables of the data set (data/spec), for both sides.</summary>
		protected void GuildSheets()
		{
			foreach (string sheet in new[] { "guildConfig", "guildEXP", "guildAuthority", "guildLanguage", "guildMark", "guildPolicy", "guildMissionInfo", "guildMissionStepInfo",
				"guildPersonalMissionInfo", "guildPersonalMissionStepInfo", "guildBenefit", "guildContribution", "guildAchievementInfo", "guildAchievementStepInfo", "guildShop",
				"blessingInfo", "guildBlessingInfo", "guildRaidGroup", "guildRaidDungeon", "guildRaidStageInfo", "guildRaidRewardInfo", "guildRankingRewardInfo" })
				RepoSheet(sheet);
		}

		/// <summary>The signed-in player founds a guild as the create dialog asks it (name and notice Base64).</summary>
		protected void FoundGuild(string name)
		{
			GuildManager.Instance.RequestGuildFound(Crypt.EncodeBase64(name), "11", "1", Crypt.EncodeBase64("Welcome to " + name), "en", null);
			Flush();
			Assert.True(GuildManager.Instance.HasGuild);
		}

		/// <summary>
		/// Game frames as CorgiInitObject runs them: the network's turn (send, answer) and the chat
		/// manager's (the socket pumped), until the condition holds (false when it never does).
		/// </summary>
		protected static bool RunUntil(Func<bool> condition, int maxFrames = 600)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
					return true;
				Singleton<CorgiClient>.Instance.Tick();
				CorgiRequest done = Singleton<CorgiClient>.Instance.Response();
				if (done != null)
					done.ProcessResponse();
				Singleton<ChatingManager>.Instance.Update();
				EngineLoop.Step();
				System.Threading.Thread.Sleep(2);
			}
			return condition();
		}

		public override void Dispose()
		{
			// The chat manager's socket and its handlers on the socket's static events go with it.
			Singleton<ChatingManager>.Instance.Destroy();
			Singleton<GuildManager>.Instance.Destroy();
			Singleton<GuildRaidManager>.Instance.Destroy();
			base.Dispose();
		}

		protected static T Find<T>(string name) where T : Component
		{
			return GameObject.Find(name).GetComponent<T>();
		}
	}
}
